/*
 * Boots the Login scene and checks its splash, settings panel, dropdown sample, sound buttons,
 * scene buttons, name field and exit command through the shared text commands, reading labels and
 * component fields afterwards.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using Xunit;

public class LoginTests : Play
{
    [Fact]
    public void SplashGoesHalfASecondAfterANameIsStored()
    {
        Host.Boot("Login");
        Run("wait 3");
        PlayerPrefs.SetString("username_", "bob");
        // The splash is still there 24 waits after a name is stored and gone after the 25th.
        Run("wait 24");
        Assert.NotNull(GameObject.Find("Splash"));
        Run("wait");
        Assert.Null(GameObject.Find("Splash"));
    }

    [Fact]
    public void SettingsPanelMovesOnAndOffScreen()
    {
        Host.Boot("Login");
        Run("click 9 ShowPanel");
        Assert.Equal(new Vector3(880, 470, 0), Position("SettingsPanel"));
        Run("click 9 HidePanel");
        Assert.Equal(new Vector3(9120, 0, 0), Position("SettingsPanel"));
    }

    [Fact]
    public void DropdownSampleShowsBothIndicesOnlyOnceThePlaceholderIsLeft()
    {
        Host.Boot("Login");
        Run("click DropdownSample OnButtonClick");
        Assert.Equal("Error: Please make a selection", Text("DropdownLabel"));
        // Only once the placeholder dropdown has a pick does the label list both indices,
        // Dropdown's first.
        Run("pick Dropdown 2", "pick DropdownWithPlaceholder 0", "click DropdownSample OnButtonClick");
        Assert.Equal("Selected values:\n2 - 0", Text("DropdownLabel"));
    }

    [Fact]
    public void SoundButtonsPlayTheirClip()
    {
        Host.Boot("Login");
        Run("click Sounds PlayFirstClip");
        Assert.Equal("Click", Get<AudioSource>("Sounds").clip.name);
        Run("click Sounds PlaySecondClip");
        Assert.Equal("Chime", Get<AudioSource>("Sounds").clip.name);
        Assert.Contains("Sounds plays Click", log.ToString());
    }

    [Fact]
    public void ExitEndsTheHost()
    {
        TextReader stdin = Console.In;
        // Host.Main reads these lines from standard input; the test expects ExitButton still to
        // exist afterwards and puts the original reader back.
        Console.SetIn(new StringReader("click ExitButton exit\nclick Logo ChangeScene\n"));
        Host.Main();
        Console.SetIn(stdin);
        Assert.NotNull(GameObject.Find("ExitButton"));
    }

    [Fact]
    public void SceneButtonsLoadTheSceneTheyName()
    {
        Host.Boot("Login");
        Run("click Logo ChangeScene");
        Assert.NotNull(GameObject.Find("Bear"));
        Run("click ShopButton LoadConfiguredScene");
        Assert.NotNull(GameObject.Find("uid"));
        Run("click GameButton LoadConfiguredScene");
        Assert.NotNull(GameObject.Find("Bear"));
    }

    [Fact]
    public void AnEmptyNameFieldIsNotPassedOn()
    {
        Host.Boot("Login");
        // Typing nothing leaves perehod on object 1 at state 0 with no username; typing bob sets
        // state 1 and passes the name on.
        Run("type UsernameInput", "wait");
        Assert.Equal(0, Get<perehod>("1").state);
        Assert.Null(Get<perehod>("1").username);
        Run("type UsernameInput bob");
        Assert.Equal(1, Get<perehod>("1").state);
        Assert.Equal("bob", Get<perehod>("1").username);
    }
}
