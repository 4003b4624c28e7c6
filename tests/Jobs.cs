using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's start with its typed commands and gives back what it printed.
/// </summary>
static class Game
{
    public static string Run(string scene, params string[] commands)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // "loading 1280" splits into the scene and the screen width; a scene name alone gives the
        // default width of 1280.
        Program.Start(scene.Split(' '));
        foreach (string command in commands)
        {
            // Unlike Main, nothing catches here, so a command that throws fails the test; a tap on
            // a hidden or off-screen object only prints "NAME is not on screen" and runs no
            // frames.
            Program.Do(command);
        }
        return output.ToString();
    }

    public static bool Shown(string name)
    {
        // Find returns only objects active in the hierarchy, so a child of a hidden parent counts
        // as not shown.
        return GameObject.Find(name) != null;
    }

    public static string Text(string name)
    {
        // Throws if the object is not shown, since Find then gives null.
        return GameObject.Find(name).GetComponent<TextMesh>().text;
    }

    public static float Y(string name)
    {
        // World y, parent included; the dialogs start at -12, and the tests expect -1 once one has
        // been brought up.
        return GameObject.Find(name).transform.position.y;
    }
}

public class PauseMenuTests
{
    [Fact]
    public void PauseStopsTimeShowsTheDialogAndAsksForThePauseAd()
    {
        // Runs the tap's seven frames; with timeScale at 0 after the pause, Time.time stops
        // advancing from then on.
        string output = Game.Run("run", "tap pause");
        Assert.True(Game.Shown("pausedialog"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("pausemenu"));
        Assert.Equal(1, PlayerPrefs.GetInt("pausemenu1"));
        Assert.Contains("AdMediator: interstitial shown", output);
        Assert.Contains("activity.UShowInterstitialAd(2001)", output);
    }

    [Fact]
    public void ResumeHidesTheDialogAndRestoresTime()
    {
        string output = Game.Run("run", "tap pause", "tap resume-01");
        Assert.False(Game.Shown("pausedialog"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, PlayerPrefs.GetInt("pausemenu"));
        Assert.EndsWith("activity.UShowInterstitialAd(1001)", output.Trim());
    }

    [Fact]
    public void RestartLoadsTheRunAgain()
    {
        // The prefs are set before the pause, so the restart is expected to reset scenee and
        // gameshouldover and to set Vehicle to 1.
        Game.Run("run", "pref scenee 4", "pref gameshouldover 1", "tap pause", "tap restart-01");
        Assert.Equal("run", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("gameshouldover"));
        Assert.False(Game.Shown("pausedialog"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle"));
        Assert.Equal(0, PlayerPrefs.GetInt("scenee"));
    }

    [Fact]
    public void MainMenuLoadsItsLevelWithTimeRunning()
    {
        Game.Run("run", "tap pause", "tap menu-01");
        // Only the start's own scene is in Player.levels, so loading "Main Menu" leaves an empty
        // scene apart from kept objects; that is why the pause button is gone.
        Assert.Equal("Main Menu", Application.loadedLevelName);
        Assert.False(Game.Shown("pause"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle"));
        Assert.Equal(0, PlayerPrefs.GetInt("pausemenu"));
        Assert.Equal(0, PlayerPrefs.GetInt("pausemenu1"));
    }

    [Fact]
    public void CameraViewCyclesOnlyWhenNotPausedAndInRange()
    {
        Game.Run("run", "tap cam");
        Assert.Equal(1, PlayerPrefs.GetInt("cam"));
        // Continues the same run: the cam pref is expected to cycle 1, 2, 0, to stay put while
        // paused, and to stay at 5 when the stored value is out of range.
        Program.Do("tap cam");
        Assert.Equal(2, PlayerPrefs.GetInt("cam"));
        Program.Do("tap cam");
        Assert.Equal(0, PlayerPrefs.GetInt("cam"));
        Program.Do("tap pause");
        Program.Do("tap cam");
        Assert.Equal(0, PlayerPrefs.GetInt("cam"));
        Game.Run("run", "pref cam 5", "tap cam");
        Assert.Equal(5, PlayerPrefs.GetInt("cam"));
    }

    [Fact]
    public void HudShowsTheRunTimeAndFollowsTheVolume()
    {
        Game.Run("run", "pref mytime 42", "pref volume 1");
        Assert.Equal(" 42 秒", Game.Text("score"));
        Assert.Equal(1, GameObject.Find("PauseMenu").GetComponent<AudioSource>().volume);
        // The pref command also runs one frame, which is when the script is expected to pick up
        // the new volume.
        Program.Do("pref volume 0");
        Assert.Equal(0, GameObject.Find("PauseMenu").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void RegainedFocusOnAndroidShowsAnInterstitialAndLostFocusNone()
    {
        // Program.Start set the platform to Android; "focus" sends OnApplicationFocus(true) to
        // every live script and then runs one frame.
        Assert.Contains("AdMediator: interstitial shown", Game.Run("run", "focus"));
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // Sent directly, with no frame run, so only the focus handler itself can print anything
        // here.
        Player.Focus(false);
        Assert.DoesNotContain("AdMediator", output.ToString());
    }
}

public class VehicleSelectionTests
{
    [Fact]
    public void BrowsingShowsOneVehicleAndOnlyTheInwardArrowAtEachEnd()
    {
        // Three taps on the right arrow go from vehicle1 to vehicle4, leaving limit at 3 and the
        // right arrow hidden.
        Game.Run("vehicles", "tap right", "tap right", "tap right");
        Assert.True(Game.Shown("vehicle4"));
        Assert.False(Game.Shown("vehicle3"));
        Assert.False(Game.Shown("right"));
        Assert.True(Game.Shown("left"));
        Assert.Equal(3, PlayerPrefs.GetInt("limit"));
        VehicleSelection shop = GameObject.Find("VehicleSelection").GetComponent<VehicleSelection>();
        // Called directly with no frame between, so the visibility asserts that follow hold only
        // if the method itself switches the objects.
        shop.fun_left_button();
        Assert.True(Game.Shown("vehicle3"));
        Assert.True(Game.Shown("right"));
        shop.fun_left_button();
        shop.fun_left_button();
        Assert.True(Game.Shown("vehicle1"));
        Assert.False(Game.Shown("left"));
        shop.fun_right_button();
        Assert.True(Game.Shown("vehicle2"));
    }

    [Fact]
    public void EachLockedVehicleShowsItsOwnPrice()
    {
        Game.Run("vehicles");
        // The first vehicle is owned from the start, so the lock image and its price stay hidden.
        Assert.False(Game.Shown("locked"));
        Program.Do("tap right");
        Assert.Equal("1500", Game.Text("price"));
        Program.Do("tap right");
        Assert.Equal("2000", Game.Text("price"));
        Program.Do("tap right");
        Assert.Equal("2500", Game.Text("price"));
    }

    [Fact]
    public void SelectingAnOwnedVehicleLoadsTheNextLevel()
    {
        // "Vehicle Selection 1" is not among the known levels, so the scene empties once it loads.
        string output = Game.Run("vehicles", "tap select");
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle"));
        Assert.Equal("Vehicle Selection 1", Application.loadedLevelName);
        Assert.Contains("activity.UShowInterstitialAd(1001)", output);
    }

    [Fact]
    public void BuyingTakesThePriceAndRefusingBuysNothing()
    {
        Game.Run("vehicles", "pref TotalEarning 2600", "tap right", "tap right", "tap select");
        Assert.Equal(-1, Game.Y("unlock-dialog"));
        Program.Do("tap unlock-yes");
        Assert.Equal(-12, Game.Y("unlock-dialog"));
        Assert.Equal(600, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle3"));
        Assert.False(Game.Shown("locked"));
        // A second run that refuses the second vehicle is expected to leave both the coins and
        // Vehicle2 untouched.
        Game.Run("vehicles", "pref TotalEarning 2600", "tap right", "tap select", "tap unlock-no");
        Assert.Equal(-12, Game.Y("unlock-dialog"));
        Assert.Equal(2600, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal(0, PlayerPrefs.GetInt("Vehicle2"));
    }

    [Fact]
    public void TooFewCoinsBringsTheCashDialogAndItsButtonFreesTheHud()
    {
        // With exactly the price the coins are too few.
        Game.Run("vehicles", "pref TotalEarning 1500", "tap right", "tap select");
        Assert.Equal(-1, Game.Y("cash-dialog"));
        Assert.Equal(-12, Game.Y("unlock-dialog"));
        // The cash dialog is expected to block browsing: limit stays at 1 until its button is
        // tapped.
        Program.Do("tap right");
        Assert.Equal(1, PlayerPrefs.GetInt("limit"));
        Program.Do("tap cash-ok");
        Assert.Equal(-12, Game.Y("cash-dialog"));
        Program.Do("tap right");
        Assert.Equal(2, PlayerPrefs.GetInt("limit"));
    }

    [Fact]
    public void FreeCoinsAreGrantedOnceForTheRewardAdsClick()
    {
        // The "send" command calls the named method on the SDKManager object; the two clicks are
        // expected to add 500 coins only once.
        string output = Game.Run("vehicles", "pref TotalEarning 1200", "tap freecoin", "send onAdClick x", "send onAdClick x");
        Assert.Contains("activity.UShowReward(3001)", output);
        Assert.Equal(1700, PlayerPrefs.GetInt("TotalEarning"));
        // Once the reward ad has closed, a click on another ad grants nothing.
        Game.Run("vehicles", "pref TotalEarning 1200", "tap freecoin", "send onAdClose x", "send onAdClick x");
        Assert.Equal(1200, PlayerPrefs.GetInt("TotalEarning"));
    }

    [Fact]
    public void BackLoadsTheMainMenu()
    {
        Game.Run("vehicles", "tap back");
        Assert.Equal("Main Menu", Application.loadedLevelName);
    }

    [Fact]
    public void CoinsShowTheCurrentTotal()
    {
        Game.Run("vehicles", "pref TotalEarning 900");
        // Three leading spaces are part of the expected text.
        Assert.Equal("   900", Game.Text("total"));
    }
}

public class SDKManagerTests
{
    [Fact]
    public void OneInstanceIsKeptAcrossSceneLoads()
    {
        string output = Game.Run("run", "tap pause", "tap restart-01");
        // The restart builds a second SDKManager, yet only one is expected to remain, and its
        // reward setup is expected to be printed once over both loads.
        Assert.Single(Player.objects, o => o.name == "SDKManager");
        Assert.True(GameObject.Find("SDKManager").GetComponent<SDKManager>() == SDKManager.GetInstance());
        Assert.Single(output.Split('\n'), line => line.StartsWith("activity.UInitReward"));
    }

    [Fact]
    public void AdsAreSetUpAtStartOnAndroid()
    {
        string output = Game.Run("loading 1280");
        Assert.Contains("activity.UInitInterstitialAd(activity, YOUR_XIAOMI_INTERSTITIAL_AD_ID_1, 2928, 1001, 2)\n"
            + "activity.UInitInterstitialAd(activity, YOUR_XIAOMI_INTERSTITIAL_AD_ID_2, 2929, 2001, 2)\n"
            + "activity.UInitReward(activity, YOUR_XIAOMI_REWARD_AD_ID, 2930, 3001, 2)\n", output);
    }

    [Fact]
    public void ShowRequestsPickTheActivityMethodByType()
    {
        Game.Run("loading 1280");
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // Eight request types are expected to give seven activity calls, so one of the types
        // reaches the activity not at all.
        for (ushort type = 1; type <= 8; type++)
        {
            SDKManager.GetInstance().AdShowRequest_Unity(type, 9);
        }
        string[] calls = Array.FindAll(output.ToString().Split('\n'), line => line.StartsWith("activity."));
        Assert.Equal(new string[] { "activity.UShowBanner()", "activity.UCloseBanner()", "activity.UShowInterstitialAd(9)",
            "activity.UShowInterstitialAd2(9)", "activity.UShowReward(9)", "activity.UShowNativeInterstitialAd(9)",
            "activity.UShowInterstitialAd(9)" }, calls);
        // Off Android, a request is expected to print only its log line and to call nothing on the
        // activity.
        Application.platform = RuntimePlatform.WindowsEditor;
        output.GetStringBuilder().Clear();
        SDKManager.GetInstance().AdShowRequest_Unity(3, 9);
        Assert.Equal("调用广告了     3   9", output.ToString().Trim());
    }

    [Fact]
    public void BackKeyQuitsTheGame()
    {
        // "back" holds Escape for one frame, in which the vehicles scene is expected to ask the
        // activity to quit.
        Assert.Contains("activity.UQuitGame(activity)", Game.Run("vehicles", "back"));
    }

    [Fact]
    public void ToastReachesTheActivity()
    {
        Assert.Contains("activity.showToast(hello)", Game.Run("run", "toast hello"));
    }

    [Fact]
    public void AdCallbacksReachTheObjectByName()
    {
        string[] callbacks = { "onAdReady", "onAdClose", "onAdShow", "onAdFailed", "onAdClick" };
        foreach (string callback in callbacks)
        {
            // Each ad callback is expected to log its own name together with the message it was
            // sent.
            Assert.Contains("WD_LOG--" + callback + "--obj:x", Game.Run("run", "send " + callback + " x"));
        }
    }
}

public class ScreenFreeTests
{
    [Theory]
    [InlineData(2340, 1.5f)]
    [InlineData(1980, 1f)]
    [InlineData(2400, 1f)]
    public void OnlyWidthsUpTo2340AndOver1980StretchTheBackground(int width, float scale)
    {
        // Expected to stretch both images to 1.5 only for widths over 1980 and up to 2340, and to
        // print the width on a line of its own.
        string output = Game.Run("loading " + width);
        Assert.Equal(scale, GameObject.Find("BG").transform.localScale.x);
        Assert.Equal(scale, GameObject.Find("load").transform.localScale.x);
        Assert.Contains(width + "\n", output);
    }
}
