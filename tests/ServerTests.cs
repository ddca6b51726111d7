/*
 * Runs the scripts that talk to the game server against a real GameServer on a free loopback port.
 * One ServerStandIn is shared by every test in the class, so players and logs from earlier tests
 * stay on the server, and each test signs up its own name. Fetch reads the server's JSON directly
 * to check what the scripts sent, while Play's log and error writers show what they printed.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

// The game server stand-in on a free loopback port, for the tests of the jobs that go through it.
public sealed class ServerStandIn : IDisposable
{
    /// <summary>
    /// Port 0 lets the system choose a free port; the real address is read from app.Urls only after
    /// StartAsync.
    /// </summary>
    readonly WebApplication app = GameServer.Create(new[] { "--urls", "http://127.0.0.1:0" });
    public readonly HttpClient client = new HttpClient();

    public ServerStandIn()
    {
        app.StartAsync().Wait();
        client.BaseAddress = new Uri(app.Urls.First() + "/api/games/game/");
    }

    public void Dispose()
    {
        app.StopAsync().Wait();
    }
}

public class ServerTests : Play, IClassFixture<ServerStandIn>
{
    readonly HttpClient server;

    public ServerTests(ServerStandIn standIn)
    {
        server = standIn.client;
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseAddress.GetLeftPart(UriPartial.Authority));
    }

    JsonNode Fetch(string path)
    {
        HttpResponseMessage reply = server.GetAsync(path).Result;
        // Any failure status gives null, which the deletion test uses to show the player is gone.
        return reply.IsSuccessStatusCode ? JsonNode.Parse(reply.Content.ReadAsStringAsync().Result) : null;
    }

    static void SignUp(string name)
    {
        Host.Boot("Login");
        Run("type UsernameInput " + name, "click 1 loadp");
    }

    [Fact]
    public void SignUpSendsTheNewPlayerAndStoresItsName()
    {
        SignUp("ann");
        // A new player starts on the server with 42 nektar and 100 money.
        Assert.Equal(42, (int)Fetch("players/ann/")["resources"]["nektar"]);
        Assert.Equal(100, (int)Fetch("players/ann/")["resources"]["money"]);
        Assert.Equal("ann", PlayerPrefs.GetString("username_"));
        Assert.Equal(new Vector3(3000, 0, 0), Position("Tekster"));
    }

    [Fact]
    public void SignUpWithATakenNameShowsTheErrorOnScreen()
    {
        SignUp("ben");
        PlayerPrefs.DeleteAll();
        // The second sign-up finds ben taken; clearing the preferences first shows that the
        // failure stores no name.
        SignUp("ben");
        Assert.False(PlayerPrefs.HasKey("username_"));
        Assert.StartsWith("Произошла ошибка", Text("Tekster"));
        Assert.Equal(new Vector3(1093, 789, 0), Position("Tekster"));
    }

    [Fact]
    public void LogInWithAStoredNameLoadsTheGame()
    {
        SignUp("cat");
        Run("click 1 TryLogin");
        Assert.NotNull(GameObject.Find("Bear"));
    }

    [Fact]
    public void LogInWithANameTheServerDoesNotKnowLogsTheErrorAndStays()
    {
        PlayerPrefs.SetString("username_", "ghost");
        Host.Boot("Login");
        Run("wait", "click 1 TryLogin");
        Assert.Contains("HTTP/1.1 404 Not Found", errors.ToString());
        Assert.NotNull(GameObject.Find("Tekster"));
    }

    [Fact]
    public void DeleteProfileForgetsEveryPreferenceAndThePlayer()
    {
        SignUp("dan");
        PlayerPrefs.SetFloat("money_", 5);
        Run("click 1 StartDeleteProfile");
        Assert.False(PlayerPrefs.HasKey("username_") || PlayerPrefs.HasKey("money_"));
        Assert.Null(Fetch("players/dan/"));
    }

    [Fact]
    public void TryLoginAfterADeletedProfileWaitsForTheSettingsPanelToClose()
    {
        SignUp("eve");
        Run("click 1 StartDeleteProfile", "click 9 ShowPanel", "click 1 TryLogin");
        Assert.NotNull(GameObject.Find("Tekster"));
        Run("click 9 HidePanel", "click 1 TryLogin");
        Assert.NotNull(GameObject.Find("Bear"));
        Assert.Equal("eve", PlayerPrefs.GetString("username_"));
    }

    [Fact]
    public async Task ServerChecksAtStartListThePlayersTwiceAndPutPlayerOne()
    {
        await server.PostAsync("players/", new StringContent("{\"name\":\"player_one\"}"));
        PlayerPrefs.SetString("username_", "fay");
        Host.Boot("Login");
        Run("wait");
        // Counts the occurrences of ":Received: [" in the output: Split gives one more piece than
        // there are separators.
        Assert.Equal(2, log.ToString().Split(":Received: [").Length - 1);
        Assert.Contains("Upload complete!", log.ToString());
        Assert.Equal("fay", (string)Fetch("players/player_one/")["name"]);
    }

    [Fact]
    public void SaveProgressPutsThePlayersResources()
    {
        SignUp("gus");
        PlayerPrefs.SetFloat("nektar_", 12.6f);
        PlayerPrefs.SetFloat("money_", 5);
        Host.Boot("Game");
        Run("wait");
        Assert.Contains("Received: {\"name\":\"gus\"", log.ToString());
        Run("click Base SaveProgress");
        // The 12.6 stored locally is read back from the server as 13.
        Assert.Equal(13, (int)Fetch("players/gus/")["resources"]["nektar"]);
        Assert.Equal(5, (int)Fetch("players/gus/")["resources"]["money"]);
    }

    [Fact]
    public void FractionalMoneyIsSavedUnderACommaDecimalLocale()
    {
        SignUp("ida");
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        CultureInfo.CurrentCulture = comma;
        PlayerPrefs.SetFloat("money_", 5.5f);
        Host.Boot("Game");
        Run("click Base SaveProgress");
        JsonNode saved = Fetch("players/ida/")["resources"]["money"];
        PlayerPrefs.SetFloat("money_", 60.5f);
        Host.Boot("Shop");
        float price = Get<Byer>("ShopItem(Clone)").cena;
        Run("click ShopItem(Clone) BuyNectar");
        // The culture is put back before any assert, so a failure cannot leave the comma separator
        // set for later tests.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Assert.Equal(5.5, (double)saved);
        Assert.Equal(60.5 - price, (double)Fetch("players/ida/")["resources"]["money"]);
    }

    [Fact]
    public void DepositAndSaleLogTheAmountsTheScriptsComputed()
    {
        PlayerPrefs.SetString("username_", "hal");
        PlayerPrefs.SetFloat("knektar_", 45);
        Host.Boot("Game");
        Run("touch Bear Trigger_Mioda", "press E", "release E", "wait 460", "part Bear Trigger_Mioda");
        PlayerPrefs.SetFloat("shopmiod_", 40);
        Host.Boot("Shop");
        Run("click Operator derni");
        // Logs are filtered to hal because the shared server keeps those of earlier tests; the
        // deposit shows +45 and the sale of 40 honey +80.
        JsonNode[] logs = Fetch("logs/").AsArray().Where(l => (string)l["player_name"] == "hal").ToArray();
        Assert.Equal("Add nektar in Base", (string)logs[0]["comment"]);
        Assert.Equal("+45", (string)logs[0]["resources_changed"]["added_nektar_in_base"]);
        Assert.Equal("+80", (string)logs[1]["resources_changed"]["Add_of_money"]);
    }
}
