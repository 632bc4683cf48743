/*
 * Drives the bus picker scene through button commands and checks which objects are shown, the
 * price and cash texts, and the saved PlayerPrefs. Browsing checks the shown bus, its intro, the
 * lock and buy objects and the arrows. Buying checks the confirm and not-enough-cash dialogs
 * against the cash. The other tests cover selecting, the back button's choice of ad, video rewards
 * and unlocking every bus, with ad and store answers set through the stubs' static switches.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class BusSelectionTests : SceneTest
{
    static readonly string[] Intros = { "Intro1", "Intro2" };

    /// <summary>
    /// True when the bus's Animator has any intro bool set. The stub Animator never clears these,
    /// so the test clears Bus1's before it checks them again.
    /// </summary>
    static bool Animated(string bus)
    {
        return Intros.Any(Get<Animator>(bus).GetBool);
    }

    static string Price()
    {
        return Get<Text>("BusPrice").text;
    }

    [Fact]
    public void BrowseShowsEachBusWithItsLockAndIntro()
    {
        PlayerPrefs.SetInt("UserCash", 700);
        // Time is stopped before loading so the test can check that the scene sets the scale back
        // to 1.
        Time.timeScale = 0;
        Run("load BusSelection");
        Assert.True(Shown("Bus1") && Animated("Bus1"));
        Assert.Equal("700", Get<Text>("Cash").text);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("Left"));

        Run("RightButtonClicked");
        Assert.True(Shown("Bus2") && Animated("Bus2"));
        Assert.False(Shown("Bus1"));
        Assert.True(Shown("locked") && Shown("Buy") && Shown("Left"));
        // Bus2 carries the scene's first price, 1000, shown as "1000 XPs"; Bus1 shows no price.
        Assert.Equal("1000 XPs", Price());

        foreach (string intro in Intros) Get<Animator>("Bus1").SetBool(intro, false);
        Run("LeftButtonClicked");
        Assert.True(Shown("Bus1") && Animated("Bus1"));
        Assert.False(Shown("Bus2") || Shown("locked") || Shown("Buy"));
        Assert.Equal("", Price());

        // Each command gets its own frame. Three steps right from Bus1 reach the last bus, where
        // the right arrow hides.
        Run("RightButtonClicked", "RightButtonClicked", "RightButtonClicked");
        Assert.True(Shown("Bus4"));
        Assert.False(Shown("Right"));
    }

    [Fact]
    public void BuyTakesThePriceOnlyWhenConfirmedAndAffordable()
    {
        // 1500 covers Bus2 at 1000 and leaves 500, which is short of Bus3's 3000.
        PlayerPrefs.SetInt("UserCash", 1500);
        Run("load BusSelection", "RightButtonClicked", "SelectButtonClicked");
        Assert.True(Shown("BuyDialog"));
        Assert.False(Shown("locked") || Shown("Buy") || Shown("Left") || Shown("Right"));

        Run("NoButtonClickedBuyDialog");
        Assert.False(Shown("BuyDialog"));
        Assert.True(Shown("locked") && Shown("Left"));
        Assert.Equal(0, PlayerPrefs.GetInt("Bus2Status"));
        Assert.Equal(1500, PlayerPrefs.GetInt("UserCash"));

        Run("SelectButtonClicked", "YesButtonClickedBuyDialog");
        Assert.Equal(1, PlayerPrefs.GetInt("Bus2Status"));
        Assert.Equal(500, PlayerPrefs.GetInt("UserCash"));
        Assert.Equal("500", Get<Text>("Cash").text);

        Run("RightButtonClicked", "BuyButtonClicked");
        Assert.True(Shown("NotEnoughCashDialog"));
        Assert.False(Shown("BuyDialog") || Shown("Left") || Shown("Right"));
        Run("OkButtonNotEnoughCash");
        Assert.False(Shown("NotEnoughCashDialog"));
        Assert.Equal(0, PlayerPrefs.GetInt("Bus3Status"));
    }

    [Fact]
    public void SelectSavesAnUnlockedBusAndLoadsLevelSelection()
    {
        PlayerPrefs.SetInt("Bus2Status", 1);
        Run("load BusSelection", "RightButtonClicked", "SelectButtonClicked");
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedBus"));
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void BackShowsTheReadyAdElseTheInterstitialAndLoadsMainMenu()
    {
        // The ad stub is ready by default, so back shows a video ad and no interstitial. With no
        // ad ready, the interstitial is shown instead.
        Run("load BusSelection", "BackButtonClicked");
        Assert.Contains("Ad shown", output.ToString());
        Assert.DoesNotContain("Interstitial", output.ToString());
        Assert.Equal("MainMenu", Application.loadedLevelName);

        Advertisement.isReady = false;
        Run("load BusSelection", "BackButtonClicked");
        Assert.Contains("Interstitial", output.ToString());
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void OnlyAFinishedVideoAddsCash()
    {
        // A finished video adds 500 to a cash of 0; a skipped one adds nothing.
        Run("load BusSelection", "VideoButtonClicked");
        Assert.Equal(500, PlayerPrefs.GetInt("UserCash"));
        Assert.Equal("500", Get<Text>("Cash").text);

        Advertisement.result = ShowResult.Skipped;
        Run("VideoButtonClicked");
        Assert.Equal(500, PlayerPrefs.GetInt("UserCash"));

        Assert.True(Shown("Video"));
        Advertisement.isReady = false;
        // The show command is used for the frame it runs, in which the scene hides the video
        // button once no ad is ready.
        Run("show");
        Assert.False(Shown("Video"));
    }

    [Fact]
    public void UnlockAllUnlocksEveryBusOnlyWhenPaid()
    {
        Run("load BusSelection", "unlockAllButtonClicked", "RightButtonClicked");
        Assert.True(Shown("locked") && Shown("unlockall"));
        Assert.Equal(0, PlayerPrefs.GetInt("InAppDone"));

        InAppStore.paid = true;
        Run("unlockAllButtonClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("InAppDone"));
        Assert.False(Shown("locked") || Shown("unlockall"));
        Assert.All(new[] { 2, 3, 4 }, bus => Assert.Equal(1, PlayerPrefs.GetInt("Bus" + bus + "Status")));

        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("InAppDone", 1);
        // With only InAppDone saved, a fresh load treats every bus as unlocked.
        Run("load BusSelection", "RightButtonClicked", "RightButtonClicked");
        Assert.False(Shown("locked") || Shown("unlockall"));
        Assert.Equal(1, PlayerPrefs.GetInt("Bus4Status"));
    }
}
