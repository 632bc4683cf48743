/*
 * Loads the gameplay scene and checks the level's rules through PlayerPrefs, static flags, direct
 * frames and trigger contacts. Completion and failure are read from whether the ComplteIMG and
 * FailedIMG images are enabled. Dialogs and the clock are read from which objects are shown and
 * what their texts say. Some steps call Host.Frame with chosen lengths, so a single frame can
 * carry half a second or ten seconds.
 */
using SWS;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : SceneTest
{
    static bool Complete()
    {
        return Get<Image>("ComplteIMG").enabled;
    }

    static bool Failed()
    {
        return Get<Image>("FailedIMG").enabled;
    }

    [Fact]
    public void LevelStartPlacesTheEnvironmentAndTheSelectedHero()
    {
        // Bus 2 selects Hero2, and level 2 needs two kills, shown as "0 / 2".
        PlayerPrefs.SetInt("SelectedBus", 2);
        PlayerPrefs.SetInt("CurrentLevel", 2);
        Run("load Gameplay");
        Assert.True(Shown("Hero2") && Shown("Environment(Clone)"));
        Assert.False(Shown("Hero1") || Shown("Hero3") || Shown("Hero4"));
        Assert.Equal("0 / 2", Get<Text>("killtext").text);
    }

    [Fact]
    public void ClockCountsDownHoldsWhileStoppedAndLosesAtZero()
    {
        PlayerPrefs.SetInt("UserCash", 300);
        Run("load Gameplay");
        GameplayScript.isGameStarted = true;
        // From 90 seconds, a half-second frame leaves 89.5, shown as minutes, seconds and
        // milliseconds: 01:29:500.
        Host.Frame(0.5f);
        Assert.Equal("01:29:500", Get<Text>("TimeText").text);

        GameplayScript.isTimeStop = true;
        // While isTimeStop is set, even a ten-second frame leaves the clock where it was.
        Host.Frame(10);
        Assert.Equal("01:29:500", Get<Text>("TimeText").text);

        GameplayScript.isTimeStop = false;
        // 91 more seconds from 89.5 pass zero, so the level fails with its sound. The fail dialog
        // appears within 4.5 further seconds with time stopped, and cash stays at 300.
        for (int i = 0; i < 91; i++) Host.Frame(1);
        Assert.True(Failed() && Get<AudioSource>("LevelFailSound").isPlaying);
        Wait(4.5f);
        Assert.True(Shown("GameFailDialog"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(300, PlayerPrefs.GetInt("UserCash"));
    }

    [Fact]
    public void PauseHidesTheControlsAndStopsTime()
    {
        Run("load Gameplay", "PauseButtonClicked");
        Assert.True(Shown("PauseDialog"));
        Assert.False(Shown("FightControls"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Ad shown", output.ToString());
    }

    [Fact]
    public void KillsBringTheNextEnemyUntilTheQuotaWinsWithThePlayerAlive()
    {
        PlayerPrefs.SetInt("CurrentLevel", 2);
        // ActiveNext receives Enemy2 although it is inactive, because Call looks up GameObject
        // arguments among every scene object.
        Run("load Gameplay", "ActiveNext Enemy2", "EnemiesCountCheck");
        Assert.True(Shown("Enemy2"));
        Assert.Equal("1 / 2", Get<Text>("killtext").text);
        Assert.False(Complete());

        Run("EnemiesCountCheck");
        Assert.True(Get<Animator>("Hero1").GetBool("Victory") && Complete());

        PlayerPrefs.SetInt("CurrentLevel", 1);
        // The dead flag is static, so setting it before the load holds for the new scene. The kill
        // check then still shows the next enemy but gives no victory.
        PlayerScript.isPlayerDead = true;
        Run("load Gameplay", "ActiveNext Enemy2", "EnemiesCountCheck");
        Assert.True(Shown("Enemy2"));
        Assert.False(Get<Animator>("Hero1").GetBool("Victory") || Complete());
    }

    [Fact]
    public void LevelCompleteRewardsThenShowsTheDialogOnTime()
    {
        PlayerPrefs.SetInt("UserCash", 100);
        // Completing the level from 100 cash leaves 1100, and totalLevels ends at 2. A later run
        // with 3 saved keeps 3.
        Run("load Gameplay", "ShowGameComplete");
        Assert.True(Complete() && Get<AudioSource>("LevelCompleteSound").isPlaying);
        Assert.False(Get<AudioSource>("Gameplay").isPlaying || Shown("MiniMap"));
        Assert.Equal(2, PlayerPrefs.GetInt("totalLevels"));
        Assert.Equal(1100, PlayerPrefs.GetInt("UserCash"));

        // The cumulative waits bracket each step. The wait image appears between 2.9 and 3.1
        // seconds and the interstitial between 3.9 and 4.1. The complete dialog appears between
        // 4.3 and 4.5, when the wait image goes and time stops.
        Wait(2.9f);
        Assert.False(Shown("WaitImage"));
        Wait(0.2f);
        Assert.True(Shown("WaitImage"));
        Wait(0.8f);
        Assert.DoesNotContain("Interstitial", output.ToString());
        Wait(0.2f);
        Assert.Contains("Interstitial", output.ToString());
        Assert.False(Complete());
        Wait(0.2f);
        Assert.False(Shown("GameCompleteDialog"));
        Wait(0.2f);
        Assert.True(Shown("GameCompleteDialog"));
        Assert.False(Shown("WaitImage"));
        Assert.Equal(0, Time.timeScale);

        PlayerPrefs.SetInt("totalLevels", 3);
        Run("load Gameplay", "ShowGameComplete");
        Assert.Equal(3, PlayerPrefs.GetInt("totalLevels"));
    }

    [Fact]
    public void FinishLineIsDecidedByWhoeverEntersFirst()
    {
        // Whoever enters the finish line first decides the level; the second contact changes
        // nothing.
        Run("load Gameplay", "enter Hero1 FinishLine", "enter ChasingEnemy FinishLine");
        Assert.True(Complete());
        Assert.False(Failed() || Get<AudioSource>("LevelFailSound").isPlaying);

        Run("load Gameplay", "enter ChasingEnemy FinishLine", "enter Hero1 FinishLine");
        Assert.True(Failed());
        Assert.False(Complete());
    }

    [Fact]
    public void ChaserAtFinalPointHandsOverToTheFightingEnemy()
    {
        Run("load Gameplay");
        // Touch delivers the contact without running a frame, so the minimap flags stay on until
        // the short frame after it.
        Host.Touch(Find("ChasingEnemy"), Find("FinalPoint"));
        Assert.True(Get<minmapOff>("ChasingEnemy").enabled && Get<bl_MiniMapItem>("ChasingEnemy").enabled);
        Host.Frame(0.01f);
        Assert.False(Get<bl_MiniMapItem>("ChasingEnemy").enabled);
        Assert.False(Get<splineMove>("ChasingEnemy").enabled);
        Assert.False(Shown("ItemPrefab(Clone)") || Shown("Chasers"));
        Assert.True(Shown("FightingEnemy"));
    }

    [Fact]
    public void DialogsTypeALabelThenClearAndHideTheirBubble()
    {
        Run("load Gameplay");
        Text player = Get<Text>("PlayerText");
        player.GetComponent<TeleType>().DialogText();
        // The first character appears at once, and the second after between 0.06 and 0.09 seconds
        // of waiting.
        Assert.Equal(1, player.text.Length);
        Wait(0.06f);
        Assert.Equal(1, player.text.Length);
        Wait(0.03f);
        Assert.Equal(2, player.text.Length);
        Wait(1.2f);
        Assert.Contains(player.text, player.GetComponent<TeleType>().PlayerLabels);
        Wait(0.3f);
        Assert.True(string.IsNullOrEmpty(player.text));
        Assert.False(Shown("PlayerBubble"));

        Camera dialogCamera = Get<Camera>("EnemyDialogCam");
        // The dialog camera was built disabled and is on by now.
        Assert.True(dialogCamera.enabled);
        Text enemy = Get<Text>("EnemyText");
        enemy.GetComponent<TeleTypeEnemy>().DialogText(new[] { "Halt!" });
        Wait(1.1f);
        Assert.Equal("Halt!", enemy.text);
        Assert.True(dialogCamera.enabled && Shown("EnemyBubble"));
        Wait(0.3f);
        Assert.True(string.IsNullOrEmpty(enemy.text));
        Assert.False(dialogCamera.enabled || Shown("EnemyBubble"));
    }
}
