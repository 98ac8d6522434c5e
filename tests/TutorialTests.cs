/*
 * Plays the first level, the tutorial, from the main menu using scripted taps, clicks and waits,
 * and checks its steps, units, panels, stars, gold and saved values. The two step arrays split one
 * full run at the first enemy's step, so a test can stop there, run part of the rest, or chain
 * both. The waits are set around timed events: the complete panel shows within 5.5 seconds after
 * the last kill's wait, and StarsByTimeOnlyImprove appends exactly that wait.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : HostTest
{
    /// <summary>Double-taps to the three markers; the first enemy's step follows.</summary>
    static readonly string[] ToFirstEnemy = { "tap 0 4", "tap 0 4", "wait 2", "tap 4 4", "tap 4 4", "wait 2", "tap 4 8", "tap 4 8", "wait 2" };

    /// <summary>From the first enemy's step to the last kill, standing up after the crouch step.</summary>
    static readonly string[] ToLastKill =
    {
        "tap 4 16", "click AttackButton", "wait 8", "tap -4 8", "tap -4 8", "wait 3", "click StanceButton", "wait 1",
        "tap -4 20", "click AttackButton", "wait 10", "click StanceButton", "wait 1", "tap -8 12", "tap -8 12", "wait 2",
        "tap -8 24", "click AttackButton", "wait 6", "tap -20 12", "click AttackButton", "wait 6"
    };

    static void StartTutorial()
    {
        // Goes from the menu to level 0 and presses Start, then waits 1 second before any input.
        Run("click PlayButton", "click LevelButton0", "click StartButton", "wait 1");
    }

    /// <summary>Markers, kills and the crouch lead on; then 3 stars, 3000 gold, +2 stars over a stored 1.</summary>
    [Fact]
    public void StepsLeadToTheCompletePanel()
    {
        Saved.Stars[0] = Saved.totalStars = 1;
        StartTutorial();
        Assert.True(Shown("Marker0") && !Shown("Marker1") && !Shown("Enemy3"));
        Run(ToFirstEnemy);
        Assert.Equal("An enemy! Tap him to select him, then press Attack.", TextOf("TutorialText"));
        Assert.True(Shown("Enemy3") && !Shown("EnemyUI"));
        // Stopping after the enemy tap and the Attack click lets the test read the Attack button's
        // Highlight flag before the fight plays out.
        Run(ToLastKill.Take(2).ToArray());
        Assert.True(GameObject.Find("AttackButton").GetComponent<Animator>().GetBool("Highlight"));
        Run(ToLastKill.Skip(2).ToArray());
        Assert.True(Unit("Enemy9").dead && !Shown("GameCompletedPanel"));
        // The pause and resume add no wait of their own, and the panel is up after the next 5.5
        // seconds.
        Run("click PauseButton", "click ResumeButton", "wait 4", "wait 1.5");
        Assert.True(Shown("GameCompletedPanel") && Shown("Star3"));
        Assert.Equal("Gold : 3000", TextOf("MoneyText"));
        Run("click NextButton");
        Assert.Equal("LevelMenu", EngineLoop.SceneName);
        Settings kept = Reloaded();
        Assert.Equal((3, 3, 3000), (kept.Stars[0], kept.totalStars, kept.money));
    }

    /// <summary>Stars and gold by play time; a stored rating is never lowered.</summary>
    [Theory]
    [InlineData(61, 3, 2, 3, 2000)]
    [InlineData(121, 0, 1, 1, 1000)]
    public void StarsByTimeOnlyImprove(int delay, int stored, int shown, int kept, int gold)
    {
        Saved.Stars[0] = Saved.totalStars = stored;
        StartTutorial();
        Run("wait " + delay);
        Run(ToFirstEnemy.Concat(ToLastKill).Append("wait 5.5").ToArray());
        Assert.True(Shown("Star" + shown));
        Assert.Equal("Gold : " + gold, TextOf("MoneyText"));
        Assert.Equal((kept, kept, gold), (Saved.Stars[0], Saved.totalStars, Saved.money));
    }

    [Fact]
    public void ControlsMoveCrouchAttackAndEye()
    {
        StartTutorial();
        // One tap leaves the player at x 0, while two taps move it past 1.9 within a second.
        Run("tap 2 0", "wait 1");
        Assert.Equal(0, Unit("Player").transform.position.x);
        Run("tap 2 0", "tap 2 0", "wait 1");
        Assert.True(Unit("Player").transform.position.x > 1.9f);
        Run("click AttackButton");
        Assert.True(AudioManager.instance.CheckPlay("selectsomeone"));
        Run("click StanceButton");
        Assert.True(Unit("Player").crouch);
        // The field of view is still on 9.9 seconds after the Eye click and is off by 10.1
        // seconds.
        Run("click EyeButton", "wait 9.9");
        Assert.True(TutorialScript.Instance.ShowFieldOfView);
        Run("wait 0.2");
        Assert.False(TutorialScript.Instance.ShowFieldOfView);
    }

    [Fact]
    public void DeathShowsGameOver()
    {
        StartTutorial();
        Run(ToFirstEnemy);
        // Walking here gets the player killed within 8.5 seconds. The Game Over panel appears only
        // 3.5 seconds later.
        Run("tap 8 22", "tap 8 22", "wait 8.5");
        Assert.True(Unit("Player").dead && !Shown("TutorialText") && !Shown("GameOverPanel"));
        Run("wait 3.5");
        Assert.True(Shown("GameOverPanel"));
    }

    [Fact]
    public void PauseResumeRestartMainMenu()
    {
        StartTutorial();
        Run("click PauseButton");
        Assert.True(Shown("PausePanel") && Time.timeScale == 0);
        Run("click ResumeButton", "wait 2");
        Assert.True(!Shown("PausePanel") && Time.timeScale == 1);
        Assert.Equal("00 : 02", TextOf("PlayTimeText"));
        Run("click PauseButton", "click RestartButton");
        Assert.True(EngineLoop.SceneName == "Level0" && Time.timeScale == 1 && !Shown("PausePanel"));
        Assert.Equal("00 : 00", TextOf("PlayTimeText"));
        Run("click PauseButton", "click MainMenuButton");
        Assert.True(EngineLoop.SceneName == "Menu" && Time.timeScale == 1);
    }
}
