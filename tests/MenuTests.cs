using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashSetsSoundPulsesAndOpensTheMenuAfterFourSeconds()
    {
        var constant = Constant.instance;
        var alpha = Of<Text>("Loading").color.a;
        // 3.8 s is still short of the switch and the further 0.3 s passes it, so the menu opens
        // between 3.8 and 4.1 s after the splash loads.
        Host.Run(3.8f);
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.NotEqual(alpha, Of<Text>("Loading").color.a);
        Assert.Equal("splash", Scene);
        Host.Run(0.3f);
        Assert.Equal("menu", Scene);
        Assert.True(constant == Constant.instance && constant);
    }

    [Fact]
    public void MenuShowsTheSavedTotalKeepsOneReklamaAndFollowsTheChannel()
    {
        PlayerPrefs.SetInt("savedPeople", 7);
        Load("menu");
        Assert.Equal("拯救了7 人", Of<Text>("SavedText").text);
        Assert.Contains("changeState(1)", Host.Calls);
        Assert.False(F("kf").activeSelf || F("ys").activeSelf || F("more").activeSelf);

        Host.Answers["getChannel"] = "oppo";
        Load("menu");
        Assert.True(F("kf").activeSelf && F("ys").activeSelf && F("more").activeSelf);
        // Counting untagged Reklama objects after a second menu load checks that loading the menu
        // again leaves one of them, not two.
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "Reklama"));
    }

    [Fact]
    public void MenuButtonsReachTheModeChoiceTheGameAndTheActivity()
    {
        Host.Answers["getChannel"] = "oppo";
        Load("menu");
        Scenes.Click("Play");
        // 1.9 s after Play the scene is still the menu and 0.2 s later it is chooseMode, so the
        // change comes between 1.9 and 2.1 s.
        Host.Run(1.9f);
        Assert.Equal("menu", Scene);
        Host.Run(0.2f);
        Assert.Equal("chooseMode", Scene);

        Load("menu");
        Scenes.Click("Quit");
        Scenes.Click("ys");
        Scenes.Click("more");
        // Skip keeps only the last three calls, because loading the menu also records activity
        // calls such as changeState(1).
        Assert.Equal(new[] { "exit()", "clickYS()", "moreGame()" }, Host.Calls.Skip(Host.Calls.Count - 3));
        Scenes.Click("PlayThis");
        Host.Run(0.04f);
        Assert.Equal("transformer", Scene);
    }

    [Fact]
    public void ModeChoiceOpensFreeModeOrTheLevelPanelAndUnlocksEndlessAtLevelSix()
    {
        Load("chooseMode");
        Scenes.Click("LevelMode");
        Assert.True(F("LevelPanel").activeSelf);
        Scenes.Click("BackMode");
        Assert.False(F("LevelPanel").activeSelf);
        Scenes.Click("LockEndless");
        Assert.True(F("Tip").activeSelf);
        Scenes.Click("Free");
        Host.Run(0.02f);
        Assert.Equal("transformer", Scene);
        Assert.Equal(0, Constant.instance.mode);

        PlayerPrefs.SetInt("passLevel", 6);
        Load("chooseMode");
        Assert.False(F("LockEndless").activeSelf);
    }

    [Fact]
    public void LevelButtonsShowLocksAndStarsAndPlayTheirOwnLevel()
    {
        PlayerPrefs.SetInt("passLevel", 3);
        PlayerPrefs.SetInt("stars1", 2);
        Load("chooseMode");
        Scenes.Click("LevelMode");
        Host.Run(0.02f);
        Assert.Equal("1", Of<Text>("Label1").text);
        Assert.False(F("Lock3").activeSelf);
        Assert.True(F("Lock4").activeSelf);
        Assert.Equal(new[] { true, true, false }, new[] { "Star1_1", "Star1_2", "Star1_3" }.Select(s => F(s).activeSelf));
        Scenes.Click("2");
        Host.Run(0.04f);
        Assert.Equal("transformer", Scene);
        Assert.Equal((1, 2), (Constant.instance.mode, Constant.instance.chooseLevel));
        Assert.True(F("L2Slot0").activeSelf);
    }

    [Fact]
    public void AndroidBridgeSendsEveryCallAndTakesTheActivitysAnswers()
    {
        var c = Constant.instance;
        c.openInsert(); c.openBanner(); c.destroyBanner(); c.openVideo(1); c.pay(3); c.gameOver(); c.setScene(2);
        Assert.Equal(new[] { "openInsert()", "openBanner()", "destroyBanner()", "openVideo(1)", "pay(3)", "gameOver()", "setScene(2)" }, Host.Calls);
        Host.Answers["getStatus"] = 5;
        Host.Answers["getReward"] = false;
        Host.Answers["getChannel"] = "vivo";
        Host.Answers["getOrder"] = true;
        Assert.Equal((5, false, "vivo", true), (c.getStatus(), c.getReward(), c.getChannel(), c.getOrder()));
    }

    [Fact]
    public void ScreenshotKeyWritesTheFirstFreeNumber()
    {
        Play(0);
        File.WriteAllText("screenshot1.png", "");
        // screenshot1.png is made to exist and screenshot2.png is removed, so the key has to pass
        // over 1 and write 2; both files are deleted again at the end.
        File.Delete("screenshot2.png");
        Host.PressKey("f9");
        Host.Run(0.02f);
        Assert.True(File.Exists("screenshot2.png"));
        File.Delete("screenshot1.png");
        File.Delete("screenshot2.png");
    }
}
