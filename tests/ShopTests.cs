/*
 * Boots the Shop scene with seeded money and honey stock and checks selling honey, buying nectar
 * from the generated shop items and the shop's display, both in the Operator's fields and in the
 * saved preferences.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class ShopTests : Play
{
    static Opers Shop => Get<Opers>("Operator");

    [Fact]
    public void SellingHoneyPaysTwiceTheStockAndEmptiesIt()
    {
        PlayerPrefs.SetFloat("shopmiod_", 40);
        PlayerPrefs.SetFloat("money_", 10);
        Host.Boot("Shop");
        // 40 stock sells for 80, so money goes from 10 to 90 and the stock to 0.
        Run("click Operator derni");
        Assert.Equal(90, Shop.money);
        Assert.Equal(0, Shop.shopmiod);
        Assert.Equal(90, PlayerPrefs.GetFloat("money_"));
        Assert.Equal(0, PlayerPrefs.GetFloat("shopmiod_"));
    }

    [Fact]
    public void NothingIsSoldWithoutStock()
    {
        PlayerPrefs.SetFloat("money_", 10);
        Host.Boot("Shop");
        Run("click Operator derni");
        Assert.Equal(10, Shop.money);
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void BuyingNectarTakesTheItemsPriceOnce()
    {
        PlayerPrefs.SetFloat("money_", 100);
        Host.Boot("Shop");
        var items = PlayerLoop.objects.Where(o => o.name == "ShopItem(Clone)").ToList();
        Assert.Equal(3, items.Count);
        Assert.All(items, o => Assert.Equal(GameObject.Find("uid").transform, o.transform.parent));
        Assert.All(items, o => Assert.Equal(o.GetComponent<Byer>().cena.ToString(), o.transform.children[0].GetComponent<TMP_Text>().text));
        Assert.All(items, o => Assert.InRange(o.GetComponent<Byer>().cena, 10, 49));
        float price = items[0].GetComponent<Byer>().cena;
        // Two clicks charge only one price: the first item is moved to (10000, 0, 0) and 10 nectar
        // is saved.
        Run("click ShopItem(Clone) BuyNectar", "click ShopItem(Clone) BuyNectar");
        Assert.Equal(100 - price, Shop.money);
        Assert.Equal(100 - price, PlayerPrefs.GetFloat("money_"));
        Assert.Equal(10, PlayerPrefs.GetFloat("nektar_"));
        Assert.Equal(new Vector3(10000, 0, 0), items[0].transform.position);
    }

    [Fact]
    public void NectarIsNotSoldForTooLittleMoney()
    {
        // 9 is below the lowest price of 10 that the item test allows, so nothing is bought.
        PlayerPrefs.SetFloat("money_", 9);
        Host.Boot("Shop");
        Run("click ShopItem(Clone) BuyNectar");
        Assert.Equal(9, Shop.money);
        Assert.False(PlayerPrefs.HasKey("nektar_"));
    }

    [Fact]
    public void ShopHudShowsTheStockAndTheMoney()
    {
        PlayerPrefs.SetFloat("shopmiod_", 40);
        PlayerPrefs.SetFloat("money_", 7);
        Host.Boot("Shop");
        Run("wait");
        Assert.Equal("40", Text("ShopStock"));
        Assert.Equal("7", Text("ShopMoney"));
    }
}
