/*
 * Boots the Game scene through Host, drives it with text commands such as press, release, wait,
 * touch, part and click, and checks positions, sprites, component fields and saved preferences.
 * Each test starts from the empty preferences Play gives it, so any value needed at start is
 * stored before Host.Boot, and a second Boot in the same test shows what the scene reads back from
 * what was saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    /// <summary>
    /// Looked up again on each use, so after a later Host.Boot it gives the hive of the new scene.
    /// </summary>
    static Miod Hive => Get<Miod>("Trigger_Mioda");

    [Fact]
    public void KeysMoveAndTurnTheBearAndAJumpKeyLiftsItWhileItTouches()
    {
        Host.Boot("Game");
        Run("press D", "wait 9");
        // Nine waits with D held put the bear at x 10; four more with LeftArrow bring it back to 5
        // and flip the sprite.
        Assert.Equal(10, Position("Bear").x, 3);
        Assert.False(Get<SpriteRenderer>("BearSprite").flipX);
        Run("release D", "press LeftArrow", "wait 4");
        Assert.Equal(5, Position("Bear").x, 3);
        Assert.True(Get<SpriteRenderer>("BearSprite").flipX);
        Run("release LeftArrow", "press Space");
        Assert.Equal(0, Position("Bear").y);
        Run("touch Bear Flower", "wait");
        Assert.True(Position("Bear").y > 0);
    }

    [Fact]
    public void NothingMovesTheBearWhileControlIsOff()
    {
        Host.Boot("Game");
        Run("click Resetter0 undo", "press D", "wait 9");
        Assert.Equal(0, Get<Player_Control>("Bear").controlEnabled);
        Assert.Equal(0, Position("Bear").x);
    }

    [Fact]
    public void SaveProgressStoresTheGameAndTheNextGameStartsWhereItWasSaved()
    {
        PlayerPrefs.SetFloat("knektar_", 12);
        Host.Boot("Game");
        Run("press D", "wait 9", "release D", "click Base SaveProgress");
        Assert.Equal(10, PlayerPrefs.GetFloat("playerX_"), 3);
        Assert.Equal(12, PlayerPrefs.GetFloat("knektar_"));
        Assert.True(PlayerPrefs.HasKey("nektar_") && PlayerPrefs.HasKey("money_") && PlayerPrefs.HasKey("shopmiod_"));
        // A new Boot reads the saved playerX_ back and starts the bear at 10; after
        // ClearSavedPosition the next Boot starts it at 0 again.
        Host.Boot("Game");
        Assert.Equal(10, Position("Bear").x, 3);
        Run("click Base ClearSavedPosition");
        Host.Boot("Game");
        Assert.Equal(0, Position("Bear").x);
    }

    [Fact]
    public void GatheringSwitchesTheSpriteAndFillsTheBearUpToItsLimit()
    {
        Host.Boot("Game");
        Run("touch Bear Flower", "press E", "release E", "wait 300");
        Assert.Equal("BearWithNectar", Get<SpriteRenderer>("BearSprite").sprite.name);
        // After 300 waits the bear holds about 30; 200 more reach its limit of 45 exactly.
        Assert.InRange(Get<Dobicha>("Bear").nektar, 29, 31);
        Run("wait 200");
        Assert.Equal(45, Get<Dobicha>("Bear").nektar);
    }

    [Fact]
    public void DepositMovesTheBearsNektarIntoTheHiveUpToItsLimitAndPartingSaves()
    {
        PlayerPrefs.SetFloat("knektar_", 45);
        Host.Boot("Game");
        Run("touch Bear Trigger_Mioda", "press E", "release E", "wait 460", "part Bear Trigger_Mioda");
        Assert.InRange(Hive.nektar, 44.8f, 45.2f);
        Assert.InRange(Get<Dobicha>("Bear").nektar, -0.2f, 0.2f);
        Assert.Equal(Hive.nektar, PlayerPrefs.GetFloat("nektar_"));

        // Hive 90 plus the bear's 45 passes the hive's limit: only about 10 moves over, so the
        // hive stops at 100 and the bear keeps about 35.
        PlayerPrefs.SetFloat("nektar_", 90);
        PlayerPrefs.SetFloat("knektar_", 45);
        Host.Boot("Game");
        Run("touch Bear Trigger_Mioda", "press E", "release E", "wait 460");
        Assert.InRange(Hive.nektar, 100, 100.2f);
        Assert.InRange(Get<Dobicha>("Bear").nektar, 34.8f, 35.2f);
    }

    [Fact]
    public void RocketSpendsFortyNektarFliesToOrbitAndComesBackWithStockForTheShop()
    {
        PlayerPrefs.SetFloat("nektar_", 45);
        Host.Boot("Game");
        // E with 45 in the hive spends 40 (45 to 5, saved at once), and five waits lift the rocket
        // above y 40.
        Run("press A", "wait 45", "release A", "press E", "wait 5");
        Assert.Equal(5, Hive.nektar, 3);
        Assert.Equal(5, PlayerPrefs.GetFloat("nektar_"), 3);
        Assert.True(Position("Rocket").y > 40);
        // Forty waits later the rocket is back at (-52, 2, 0) and the 40 spent has become 40 honey
        // for the shop, saved as shopmiod_.
        Run("release E", "wait 40");
        Assert.Equal(new Vector3(-52, 2, 0), Position("Rocket"));
        Assert.Equal(40, Hive.shopmiod);
        Assert.Equal(40, PlayerPrefs.GetFloat("shopmiod_"));
    }

    [Fact]
    public void RocketStaysWithFortyNektarOrLess()
    {
        // Exactly 40 is not enough: nothing is spent and the rocket stays put.
        PlayerPrefs.SetFloat("nektar_", 40);
        Host.Boot("Game");
        Run("press A", "wait 45", "release A", "press E", "wait 5");
        Assert.Equal("Insufficient resources", Text("RocketStatus"));
        Assert.Equal(40, Hive.nektar);
        Assert.Equal(new Vector3(-52, 2, 0), Position("Rocket"));
    }

    /// <summary>
    /// Waits up to 3000 frames for a spawned airship with State 1, checks it is docked at x 60,
    /// then walks the bear right past x 52 and presses E. The lambda keeps the ship it finds, and a
    /// missing clone counts as not yet docked.
    /// </summary>
    static Operaotrd DockedAirship()
    {
        Operaotrd ship = null;
        WaitFor(() => (ship = GameObject.Find("Dirizabl(Clone)")?.GetComponent<Operaotrd>())?.State == 1, 3000);
        Run("wait");
        Assert.Equal(60, ship.transform.position.x);
        Assert.Equal("One airship awaits refueling", Text("AirshipStatus"));
        Run("press D");
        WaitFor(() => Position("Bear").x > 52, 100);
        Run("release D", "press E", "release E");
        return ship;
    }

    [Fact]
    public void AirshipLandsIsRefuelledForMoneyFliesOffAndIsReplaced()
    {
        // With 100 nektar the refuelling goes ahead: the ship gets 50 and the hive earns 10 money,
        // checked in money_ after one more wait.
        PlayerPrefs.SetFloat("nektar_", 100);
        Host.Boot("Game");
        Operaotrd ship = DockedAirship();
        Assert.Equal(50, ship.miod);
        Assert.Equal(1, ship.InteractionState);
        Assert.Equal(10, Hive.money);
        Run("wait");
        Assert.Equal(10, PlayerPrefs.GetFloat("money_"));
        WaitFor(() => ship.gameObject == null, 300);
        WaitFor(() => GameObject.Find("Dirizabl(Clone)") != null, 2);
    }

    [Fact]
    public void AirshipIsNotRefuelledWithoutEnoughNektar()
    {
        // No nektar was seeded, so the refuelling is refused, no money changes hands, and the fuel
        // message and panel E2 show.
        Host.Boot("Game");
        Operaotrd ship = DockedAirship();
        Assert.Equal(0, ship.InteractionState);
        Assert.Equal(0, Hive.money);
        Assert.Equal("The operation is impossible due to lack of fuel", Text("FuelStatus"));
        Assert.Equal(new Vector3(1512, 441, 0), Position("E2"));
    }

    [Fact]
    public void HudShowsTheCountsAndTheBarsScaleWithNektar()
    {
        PlayerPrefs.SetFloat("nektar_", 45);
        PlayerPrefs.SetFloat("knektar_", 20);
        PlayerPrefs.SetFloat("money_", 30);
        Host.Boot("Game");
        Run("wait");
        Assert.Equal(new[] { "45", "20", "Fully ready to start", "30", "0" }, new[] { "HiveNektar", "BearNektar", "RocketStatus", "Money", "Honey" }.Select(Text));
        // The bars scale linearly: hive 45 × 0.0014 = 0.063, bear 20 × 0.0148 = 0.296, gauge 20 ×
        // 0.0185 = 0.37.
        Assert.Equal(45 * 0.0014f, GameObject.Find("HiveBar").transform.localScale.y, 5);
        Assert.Equal(20 * 0.0148f, GameObject.Find("BearBar").transform.localScale.y, 5);
        Assert.Equal(20 * 0.0185f, GameObject.Find("BearGauge").transform.localScale.y, 5);
    }

    [Fact]
    public void CameraViewsSwitchTheCameraAndMoveTheirPanels()
    {
        Host.Boot("Game");
        // ShowViewTwo leaves cameraOne on and cameraTwo off, moving rt on screen and Gs far left;
        // ShowViewOneAlt turns cameraOne off and does the same with I52 and Iss.
        Run("click Views ShowViewTwo");
        Assert.True(Get<Camera_Rendr>("Views").cameraOne.enabled);
        Assert.False(Get<Camera_Rendr>("Views").cameraTwo.enabled);
        Assert.Equal(new Vector3(963, 575, 0), Position("rt"));
        Assert.Equal(new Vector3(-2220, 0, 0), Position("Gs"));
        Run("click Views ShowViewOneAlt");
        Assert.False(Get<Camera_Rendr>("Views").cameraOne.enabled);
        Assert.Equal(new Vector3(963, 575, 0), Position("I52"));
        Assert.Equal(new Vector3(-4220, 0, 0), Position("Iss"));
    }

    [Fact]
    public void LevelResetterMovesItsPanelAndSwitchesControlAtBothStages()
    {
        Host.Boot("Game");
        // Escape moves both retry panels to x -1276 and takes control away; each later click sets
        // fixed panel positions and switches control as asserted.
        Run("press Escape");
        Assert.Equal(new Vector3(-1276, 0, 0), Position("RetryPanel0"));
        Assert.Equal(new Vector3(-1276, 0, 0), Position("RetryPanel1"));
        Assert.Equal(0, Get<Player_Control>("Bear").controlEnabled);
        Run("release Escape", "click Resetter0 retry");
        Assert.Equal(new Vector3(-2276, 0, 0), Position("RetryPanel0"));
        Assert.Equal(1, Get<Player_Control>("Bear").controlEnabled);
        Run("click Resetter1 undo");
        Assert.Equal(new Vector3(963, 535, 0), Position("RetryPanel1"));
        Assert.Equal(new Vector3(-1276, 0, 0), Position("rt"));
        Run("click Resetter1 retry");
        Assert.Equal(new Vector3(-1195, 0, 0), Position("RetryPanel1"));
        Assert.Equal(new Vector3(963, 575, 0), Position("rt"));
        Run("click Resetter0 undo");
        Assert.Equal(new Vector3(963, 575, 0), Position("RetryPanel0"));
    }

    [Fact]
    public void EscapeShowsThePauseMenuAndHideMenuTakesItAway()
    {
        Host.Boot("Game");
        Run("press Escape", "release Escape");
        Assert.Equal(new Vector3(960, 540, 0), Position("Menu"));
        Run("click Menu HideMenu", "wait");
        Assert.Equal(new Vector3(100, 100, 0), Position("Menu"));
    }

    [Fact]
    public void ABlockOpensOnlyOnceItsTargetIsOpenAndOpenBlocksAreDestroyed()
    {
        Host.Boot("Game");
        // Gate1 is opened by hand so Gate2's target counts as open; releasing Gate2 then opens it
        // and removes Padlock but leaves Block1.
        Get<Razbloc>("Gate1").state = 1;
        Run("click Gate2 ReleaseIfUnlocked", "wait 30");
        Assert.Equal(1, Get<Razbloc>("Gate2").state);
        Assert.NotNull(GameObject.Find("Block1"));
        Assert.Null(GameObject.Find("Padlock"));

        // A fresh Boot removes Block1 within 30 waits with no click, while Block2 lasts until
        // Gate2 is released.
        Host.Boot("Game");
        Run("wait 30");
        Assert.Null(GameObject.Find("Block1"));
        Assert.NotNull(GameObject.Find("Block2"));
        Run("click Gate2 ReleaseIfUnlocked", "wait 30");
        Assert.Null(GameObject.Find("Block2"));
    }

    [Fact]
    public void WasdPansTheMainCamera()
    {
        Host.Boot("Game");
        // The same counts of waits as the bear test move the camera to y 10 and then x -5.
        Run("press W", "wait 9", "release W", "press A", "wait 4");
        Assert.Equal(new Vector3(-5, 10, 0), Position("MainCamera"));
    }

    [Fact]
    public void AmbientBodiesArePushedDriftAndSpin()
    {
        Host.Boot("Game");
        Run("wait 30");
        Assert.True(Get<Rigidbody2D>("Balloon").velocity.y > 0);
        Assert.InRange(Position("Cloud").x, -2500, -2490);
        Assert.Equal(new Vector3(Position("Cloud").x, 50, 0), Position("Cloud"));
        Assert.Equal(-5, Get<Rigidbody2D>("Plane").velocity.x);
        Assert.InRange(Get<Rigidbody2D>("Comet").velocity.x, -29, -10);
        // The asteroid moves along its own right direction at speed 5, to three decimal places.
        Assert.Equal(0, Vector2.Distance(Get<Rigidbody2D>("Asteroid").velocity, GameObject.Find("Asteroid").transform.right * 5), 3);
        Assert.True(GameObject.Find("Planet").transform.right.y > 0);
    }
}
