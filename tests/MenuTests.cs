/*
 * Drives the main menu through Host commands and checks ad calls, scene loads, the exit panel's
 * tween and the click sound, reading the log, PlayerPrefs and engine state. PlayerPrefs start
 * empty in each test, so the ad alternation always starts from the same point. Calling menu again
 * inside a test relaunches it and keeps the stored flags.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    static float PanelY => Host.Menu.exitDialog.transform.position.y;
    /// <summary>
    /// A button click is counted as a one-shot play of the menu's adio clip.
    /// </summary>
    static int Clicks => Host.Menu.audio.oneShots.FindAll(c => c == Host.Menu.adio).Count;

    [Fact]
    public void LaunchAdAlternatesUnityVideoAndAdMob()
    {
        Host.Command("menu");
        Assert.Equal(1, Logged("Ad layer: initialised"));
        Assert.Equal(1, Logged("Unity Ads: initialised"));
        Assert.Equal(1, Logged("Chartboost: interstitial cached"));
        Assert.Equal(1, Logged("Unity Ads: video shown"));
        // The stored LevelFlagsss flag turns 1 after a Unity video, so the next launch picks AdMob
        // and sets it back to 0.
        Assert.Equal(1, PlayerPrefs.GetInt("LevelFlagsss"));

        Host.Command("menu");
        Assert.Equal(1, Logged("Unity Ads: video shown"));
        Assert.Equal(1, Logged("AdMob: interstitial shown"));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelFlagsss"));
    }

    [Fact]
    public void PlayClicksOnceAndLoadsGunSelection()
    {
        Host.Command("menu");
        Host.Command("click play");
        Assert.Equal("GunSelection", Application.loadedLevelName);
        Assert.Equal(1, Clicks);
    }

    [Fact]
    public void ExitSlidesPanelOutAndNoSlidesItBack()
    {
        Host.Command("menu");
        Host.Command("click exit");
        Host.Command("frames 47");
        Assert.True(PanelY < -10.3f, "easeOutBack overshoots before it settles");
        // The slide-out takes 60 frames in all, 47 plus 13, and then rests at -10.3.
        Host.Command("frames 13");
        Assert.Equal(-10.3f, PanelY, 3);

        Host.Command("click no");
        Assert.Equal(1, Clicks);
        Host.Command("frames 12");
        Assert.True(PanelY < -10.3f, "easeInBack first pulls away");
        Host.Command("frames 48");
        // The slide back also takes 60 frames and ends at the panel's starting height.
        Assert.Equal(-1.867946f, PanelY, 3);
    }

    [Fact]
    public void YesClicksAndQuits()
    {
        Host.Command("menu");
        Host.Command("click yes");
        Assert.True(Application.quitting);
        Assert.Equal(1, Clicks);
    }

    [Fact]
    public void MoreAppsClicksAndAsksTheAdLayer()
    {
        Host.Command("menu");
        Host.Command("click moreapps");
        Assert.Equal(1, Logged("more apps page shown"));
        Assert.Equal(1, Clicks);
    }

    [Fact]
    public void BackQuitsWithOneInterstitialAlternatingChartboostAndAdMob()
    {
        Host.Command("menu");
        Host.Command("back");
        Host.Command("frames 5");
        Assert.True(Application.quitting);
        Assert.Equal(1, Logged("Chartboost: interstitial shown"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelFlags"));

        Host.Command("menu");
        // The second launch already shows an AdMob interstitial, so the quit ad is counted on top
        // of that number.
        int launchAds = Logged("AdMob: interstitial shown");
        Host.Command("back");
        Assert.True(Application.quitting);
        Assert.Equal(launchAds + 1, Logged("AdMob: interstitial shown"));
        Assert.Equal(1, Logged("Chartboost: interstitial shown"));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelFlags"));
    }

    [Fact]
    public void ClickOnEmptySpaceOrFeedbackChangesNothing()
    {
        Host.Command("menu");
        string before = Log;
        Host.Command("click nothing");
        Host.Command("click feedback");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // An unknown target and the feedback button leave the scene, the panel, the sound and the
        // log exactly as they were.
        Assert.Equal(-1.867946f, PanelY, 5);
        Assert.Equal(0, Clicks);
        Assert.False(Application.quitting);
        Assert.Equal(before, Log);
    }
}
