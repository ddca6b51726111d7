/*
 * Shop scene. On start it loads the stored shop honey and money and spawns three shop items in a
 * column. derni sells all banked honey at 2 money per unit, writes the result to PlayerPrefs and
 * logs the sale to the game log service.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Opers : MonoBehaviour
{
    public float shopmiod;
    public GameObject ShopItemPrefab;
    public float money;

    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.HasKey("shopmiod_"))
        {
            shopmiod = PlayerPrefs.GetFloat("shopmiod_", shopmiod);
            print("Yes");
            print(shopmiod);
        }
        if (PlayerPrefs.HasKey("money_"))
        {
            money = PlayerPrefs.GetFloat("money_", money);
            print("Yes");
            print(money);
        }
        // The three items share one x and are spaced 120 units apart vertically.
        Instantiate(ShopItemPrefab, new Vector3(1663.685f, 432, 0), Quaternion.identity);
        Instantiate(ShopItemPrefab, new Vector3(1663.685f, 312, 0), Quaternion.identity);
        Instantiate(ShopItemPrefab, new Vector3(1663.685f, 192, 0), Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Does nothing when no honey is banked. The stored money is recomputed from PlayerPrefs, and
    /// the field is updated separately. Example: 40 honey adds 80 to both.
    /// </summary>
    public void derni()
    {
        if (shopmiod !=0f)
        {
            PlayerPrefs.SetFloat("shopmiod_", 0f);

            PlayerPrefs.SetFloat("money_", PlayerPrefs.GetFloat("money_") + shopmiod*2);

            money += shopmiod * 2;
            // StartCoroutine runs Upload3 up to its first yield straight away, which builds the
            // body while shopmiod still holds the sold amount. Clearing it before this call would
            // report +0.
            StartCoroutine(Upload3());
            shopmiod = 0;
            print("f");
        }
    }
    private static string JsonEscape(string value)
    {
        var sb = new System.Text.StringBuilder();
        foreach (char c in value ?? "")
        {
            if (c == '"' || c == '\\') sb.Append('\\').Append(c);
            else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
            else sb.Append(c);
        }
        return sb.ToString();
    }
    IEnumerator Upload3()
    {
        // The player name is read from PlayerPrefs, because this class keeps no username field.
        using (UnityWebRequest www = UnityWebRequest.Post("https://api.gamelogs.example/api/games/GAME_ID_PLACEHOLDER/logs/", "{ 'comment': 'Added some money. The sale of honey in The Orbital Shop has been completed.',  'player_name': '".Replace("'", "\"") + JsonEscape(PlayerPrefs.GetString("username_")) + "',   'resources_changed': {       'Add_of_money': '+".Replace("'", "\"") + Mathf.Round(shopmiod*2) + "'   }}".Replace("'", "\""), "application/json"))
        {
            yield return www.SendWebRequest();
            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError(www.error);
            }
            else
            {
                Debug.Log("Form upload complete!");
            }
        }
    }
}
