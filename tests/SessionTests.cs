/*
 * These Xunit tests play game sessions through the GameTest helpers, then check scene objects,
 * PlayerPrefs and the host's call log after each step. Free mode, Play(0), keeps a running rescue
 * count across sessions. Level modes, Play(1) and Play(2), walk through fixed slots and end in a
 * win dialog whose stars depend on the fuel left. Each test sets PlayerPrefs or host answers
 * before Play so that the new session starts with them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SessionTests : GameTest
{
    [Fact]
    public void FreeModeSpawnsAtSlotZeroWithTheSavedTotal()
    {
        // A seeded total of 5 shows in the saved-count text straight after start, before any
        // rescue.
        PlayerPrefs.SetInt("savedPeople", 5);
        Play(0);
        Assert.True(F("Slot0").activeSelf);
        // Spawn positions are checked on z to two decimal places: the person at 45 and the robot
        // at 60.
        Assert.Equal(45f, F("Man").transform.position.z, 2);
        Assert.Equal(60f, F("Robot").transform.position.z, 2);
        Assert.Equal("拯救了 5 人", Of<Text>("SavedText").text);
        Assert.True(F("Teach2").activeSelf && F("FullHpBtn").activeSelf);
        Assert.False(F("Teach1").activeSelf);
        // Free mode reports state 2 to the host, a level session reports 99 and game over reports
        // 3.
        Assert.Contains("changeState(2)", Host.Calls);
    }

    [Fact]
    public void WithoutRewardTheRewardButtonStaysHidden()
    {
        // When the host answers false for getReward, the full-HP button stays hidden; the first
        // test expects it shown when no answer is set.
        Host.Answers["getReward"] = false;
        Play(0);
        Assert.False(F("FullHpBtn").activeSelf);
    }

    [Fact]
    public void FreeRescueBoardsDropsCountsAndSpawnsTheNext()
    {
        Play(0);
        var man = F("Man");
        // Boarding hides the person and reparents it under GreenPoint instead of destroying it.
        Board("Slot0");
        Assert.False(F("Arrow").activeSelf);
        Assert.True(F("Tips").activeSelf && F("Icon").activeSelf);
        Assert.False(man.activeSelf);
        Assert.Same(F("GreenPoint").transform, man.transform.parent);

        // One drop raises the count from 0 to 1 on screen and in PlayerPrefs. Two Man-tagged
        // objects mean the next person has spawned while the dropped one still exists.
        Drop();
        Assert.Equal("拯救了 1 人", Of<Text>("SavedText").text);
        Assert.Equal(1, PlayerPrefs.GetInt("savedPeople"));
        Assert.True(F("Arrow").activeSelf && F("FullHp").activeSelf);
        Assert.False(F("Icon").activeSelf);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Man").Length);
        // After 3 seconds of host time the dropped person is destroyed, and a destroyed Unity
        // object converts to false.
        Host.Run(3f);
        Assert.False(man);
    }

    [Fact]
    public void APersonStaysWhileSomeoneIsAboard()
    {
        Play(0);
        Board("Slot0");
        var game = Object.FindObjectOfType<GameController>();
        // A second person is spawned at slot 1 while the first is still aboard. Boarding there
        // must leave it active and parented to its slot.
        game.CreateHumanOnPos(1);
        var waiting = F("Slot1").transform.Find("Man");
        Board("Slot1");
        Assert.True(waiting.gameObject.activeSelf);
        Assert.Same(F("Slot1").transform, waiting.parent);
    }

    [Fact]
    public void APersonCalledByTheRobotFormWalksToTheHelicopterLater()
    {
        Play(0);
        // The robot form touches and leaves slot 0, then turns back and waits 0.72 s before flying
        // to z 40. Half a second after the helicopter enters the slot, the person has moved below
        // its spawn z of 45.
        FlyTo(80f);
        ToRobot();
        Host.Enter(F("Transformer"), F("Slot0"));
        Host.Exit(F("Transformer"), F("Slot0"));
        Scenes.Click("Transform");
        Host.Run(0.72f);
        FlyTo(40f);
        Host.Enter(F("Hel"), F("Slot0"));
        Host.Run(0.5f);
        Assert.True(F("Man").transform.position.z < 45f);
    }

    [Fact]
    public void LevelModeWalksThroughTheSlotsAndWinsWithStarsAndProgress()
    {
        // Winning level 2 with passLevel 2 raises passLevel to 3, while replaying level 1 with
        // passLevel 3 leaves it unchanged.
        PlayerPrefs.SetInt("passLevel", 2);
        Play(2);
        Assert.True(F("Teach2").activeSelf);
        // Level mode leaves the saved-count text empty and never adds to savedPeople.
        Assert.Equal("", Of<Text>("SavedText").text);
        Fuel(1f);
        Board("L2Slot0");
        Drop();
        // Each drop deactivates the current slot and activates the next one, which holds a person;
        // the win dialog waits for the last slot.
        Assert.False(F("L2Slot0").activeSelf);
        Assert.True(F("L2Slot1").activeSelf && F("L2Slot1").transform.Find("Man"));
        Assert.False(F("WinDialog").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("savedPeople"));

        Board("L2Slot1");
        Drop();
        Assert.True(F("WinDialog").activeSelf);
        // A win freezes time. Restart must bring timeScale back to 1 and load the transformer
        // scene.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(3, PlayerPrefs.GetInt("stars2"));
        Assert.Equal(3, PlayerPrefs.GetInt("passLevel"));
        Scenes.Click("Restart");
        Host.Run(0.04f);
        Assert.Equal((1f, "transformer"), (Time.timeScale, Scene));
        Scenes.Click("Pause");
        Scenes.Click("MainMenu");
        Host.Run(0.02f);
        Assert.Equal("menu", Scene);
    }

    [Theory]
    [InlineData(0.9f, 3)]
    [InlineData(0.5f, 2)]
    [InlineData(0.3f, 1)]
    public void WinStarsFollowTheFuelLeft(float fuel, int stars)
    {
        Host.Answers["getReward"] = false;
        Play(1);
        Assert.True(F("Teach1").activeSelf);
        Fuel(fuel);
        Board("L1Slot0");
        Drop();
        Assert.Equal(stars, PlayerPrefs.GetInt("stars1"));
        Assert.Equal(stars, Enumerable.Range(1, 3).Count(i => F("WinStar" + i).activeSelf));
        Scenes.Click("BackToMenu");
        Host.Run(0.02f);
        Assert.Equal((1f, "menu"), (Time.timeScale, Scene));
    }

    [Fact]
    public void ReplayingALowerLevelKeepsTheProgress()
    {
        PlayerPrefs.SetInt("passLevel", 3);
        Play(1);
        Board("L1Slot0");
        Drop();
        Assert.True(F("WinDialog").activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("passLevel"));
    }

    [Fact]
    public void LevelModeSparesTheDriveBar()
    {
        Play(1);
        FlyTo(20f);
        Scenes.Click("Transform");
        Host.Enter(F("Transformer"), F("Robot"));
        Host.Run(0.04f);
        Host.Enter(F("RightHand"), F("Transformer"));
        // In level mode the robot hand touching the transformer leaves DriveBar at its full value
        // of 1.
        Assert.Equal(1f, Of<GUIBarScript>("DriveBar").Value);
    }

    [Fact]
    public void DialogsReportStateAndChainToTheNext()
    {
        Play(1);
        Assert.Contains("changeState(99)", Host.Calls);
        // Clicking a teaching dialog closes it and opens the next one.
        Scenes.Click("Teach1");
        Assert.False(F("Teach1").activeSelf);
        Assert.True(F("Teach1b").activeSelf);
        Scenes.Click("Teach1b");
        Assert.False(F("Teach1b").activeSelf);
    }

    [Fact]
    public void GameOverRemovesTheRobotBlocksThePlayerAndShowsTheCount()
    {
        Play(0);
        // Empty fuel opens AdPanel. Giving up kills the robot, sets the helicopter's V to -3 and
        // ends with state 3 as the last host call.
        Fuel(0f);
        Assert.True(F("AdPanel").activeSelf);
        Scenes.Click("GiveUp");
        Host.Run(0.02f);
        Assert.True(Object.FindObjectOfType<GameController>().IsRobotDead());
        Assert.Equal(-3f, Of<HelicopterController>("Hel").V);
        Assert.True(F("GameOverPanel").activeSelf);
        Assert.Equal("拯救了 0 人", Of<Text>("GameOverText").text);
        Assert.Equal("changeState(3)", Host.Calls.Last());
    }

    [Fact]
    public void SoundButtonTogglesBothWaysAndSaves()
    {
        Play(0);
        Assert.Equal(("sound", false), (Of<Image>("Sound").sprite.name, AudioListener.pause));
        Scenes.Click("Sound");
        Assert.Equal(("sound off", true, 0), (Of<Image>("Sound").sprite.name, AudioListener.pause, PlayerPrefs.GetInt("sound")));
        // openSound after a button mute keeps audio paused. The direct closeSound and openSound
        // messages pause and resume it without the button.
        F("GameController").SendMessage("openSound");
        Assert.True(AudioListener.pause);
        Scenes.Click("Sound");
        Assert.Equal(("sound", false, 1), (Of<Image>("Sound").sprite.name, AudioListener.pause, PlayerPrefs.GetInt("sound")));
        F("GameController").SendMessage("closeSound");
        Assert.True(AudioListener.pause);
        F("GameController").SendMessage("openSound");
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void SavedMuteStartsPaused()
    {
        // A saved 0 starts the session muted with the sound-off sprite.
        PlayerPrefs.SetInt("sound", 0);
        Play(0);
        Assert.Equal(("sound off", true), (Of<Image>("Sound").sprite.name, AudioListener.pause));
    }
}
