/*
 * Plays the levels through host command lines: "tap x z" taps world point (x, z) through the
 * top-down camera, two quick taps make a double tap, "click" and "key" press a button or key, and
 * "wait s" advances game time. Play splits the script constants on ';', and Until repeats 0.02 s
 * frames until a condition holds. Each test opens a level with PlayLevel, plays, then checks HUD
 * text, unit state, sprites, sounds or saved settings.
 */
using System;
using System.Linq;
using System.Reflection;
using AI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The levels (scenes "Level1"…"Level22"): their jobs and the rules they rest on.</summary>
public class LevelTests : HostTest
{
    /// <summary>
    /// Selects the unit at (0, 12), Enemy1 in level 1, attacks, and waits 6 s for the kill.
    /// </summary>
    const string KillEnemy1 = "tap 0 12;click AttackButton;wait 6";
    /// <summary>
    /// Double taps walk the player to (0, 5), (5, 5) and (5, 0), 2 s apart, the three checkpoints
    /// of level 2.
    /// </summary>
    const string Checkpoints = "tap 0 5;tap 0 5;wait 2;tap 5 5;tap 5 5;wait 2;tap 5 0;tap 5 0;wait 2";
    /// <summary>Level 1: runs past Enemy2 into its sight; it shoots the player dead within 8 s.</summary>
    const string RunIntoEnemy2 = "tap 18 0;tap 18 0";
    /// <summary>
    /// Accepting the sniper offer costs one gem.
    /// </summary>
    const string BuySniper = "click PauseButton;click SniperButton;click YesButton";

    static GameManager Game { get { return GameManager.Instance; } }

    static void Play(string commands) { Run(commands.Split(';')); }

    /// <summary>Runs frames until the condition holds (at most 200 s).</summary>
    static void Until(Func<bool> done)
    {
        // 10000 frames of 0.02 s make 200 s; at the limit it returns quietly and the following
        // assertions fail instead.
        for (int i = 0; i < 10000 && !done(); i++)
        {
            Run("wait 0.02");
        }
    }

    static bool Playing(params string[] sounds) { return sounds.Any(AudioManager.instance.CheckPlay); }

    static string SpriteOf(string name) { return GameObject.Find(name).GetComponent<Image>().sprite.name; }

    static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

    static EnemyAI AiOf(string name) { return Unit(name).GetComponent<EnemyAI>(); }

    [Theory]
    [InlineData("click SkipButton", "Two enemy soldiers guard this yard.")]
    [InlineData("wait 3.5", "Kill both of them unseen.")]
    public void BriefingThenPlayWithUpgrades(string end, string lastLine)
    {
        Saved.IsLevelUnlocked[1] = true;
        Saved.speedUpgrade = 1;
        Saved.healthUpgrade = 2;
        Saved.attackUpgrade = 3;
        Saved.shootrangeUpgrade = 4;
        // The double tap at (3, 3) during the briefing does nothing: the player is still at the
        // origin afterwards.
        Run("click PlayButton", "click LevelButton1", "click StartButton", "wait 2.5", "tap 3 3", "tap 3 3");
        Text story = GameObject.Find("StoryText").GetComponent<Text>();
        Assert.Equal("Two enemy soldiers guard this yard.", story.text);
        Assert.False(Shown("MainPanel"));
        Assert.False(Playing("Theme"));
        // SkipButton ends the briefing at once on its first line, while waiting 3.5 s lets it
        // reach its last; either way the HUD and music start.
        Play(end);
        Assert.Equal(lastLine, story.text);
        Assert.True(Shown("MainPanel"));
        Assert.False(Shown("StoryPanel"));
        Assert.True(Playing("Theme"));
        Assert.Equal(Vector3.zero, At("Player"));
        CharacterStates player = Unit("Player");
        // Upgrade levels 1, 2, 3 and 4 for speed, health, attack and range give these values.
        Assert.Equal(new[] { 250f, 250f, 250f, 3.25f, 21f },
            new[] { player.health, player.MaxHealth, player.ReduceAmount, player.plControl.runSpeed, player.plControl.shootDistance });
    }

    [Fact]
    public void TapSelectsEnemyAndDoubleTapMoves()
    {
        PlayLevel(1);
        Run("tap 0 12", "wait 0.1");
        Assert.True(Unit("Enemy1").EnemySelectionIndicator.activeSelf);
        Run("tap 12 0", "wait 0.1");
        Assert.False(Unit("Enemy1").EnemySelectionIndicator.activeSelf);
        Assert.True(Unit("Enemy2").EnemySelectionIndicator.activeSelf);
        // Taps 0.4 s apart make a double tap, sending the player running to (3, 0, -3), reached
        // within 3 s.
        Run("tap 3 -3", "wait 0.4", "tap 3 -3");
        Assert.True(Unit("Player").run);
        Assert.True(Shown("TouchIndicator"));
        Assert.True(Playing("player1", "player2", "player3"));
        Run("wait 3");
        Assert.InRange(Vector3.Distance(new Vector3(3, 0, -3), At("Player")), 0, 0.1f);
    }

    /// <summary>
    /// Taps 0.6 s apart are two single taps, and level 3's tap at (0, -8) lands on the hostage;
    /// after each row nobody is selected and the player has not moved.
    /// </summary>
    [Theory]
    [InlineData(1, "tap 3 -3;wait 0.6;tap 3 -3")]
    [InlineData(1, "click EyeButton;tap 0 12;tap 3 -3;tap 3 -3")]
    [InlineData(3, "tap 0 -8;wait 0.5")]
    public void TapsIgnored_SingleAfterButtonOrOwnTeam(int level, string taps)
    {
        PlayLevel(level);
        Play(taps);
        Run("wait 1");
        Assert.Equal(Vector3.zero, At("Player"));
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<CharacterStates>(), u => u.thisEnemySelected);
    }

    [Fact]
    public void StanceCrouchesAndStands()
    {
        PlayLevel(1);
        // Stance is pressed after 1 s of walking toward (0, -9); crouching stops the player on the
        // spot.
        Run("tap 0 -9", "tap 0 -9", "wait 1", "click StanceButton");
        CharacterStates player = Unit("Player");
        Vector3 stopped = player.transform.position;
        Assert.True(Playing("playersit1", "playersit2"));
        Run("wait 1");
        Assert.True(player.crouch);
        Assert.False(player.run);
        Assert.Equal(stopped, player.transform.position);
        Assert.Equal("Crouch", SpriteOf("StanceButton"));
        Assert.Equal("PlayerCrouching", SpriteOf("PlayerImage"));
        Run("key Stance", "wait 0.1");
        Assert.False(player.crouch);
        Assert.Equal("Stand", SpriteOf("StanceButton"));
        Assert.Equal("PlayerStanding", SpriteOf("PlayerImage"));
    }

    [Fact]
    public void AttackKillsTheSelectedEnemy()
    {
        PlayLevel(1);
        // With nothing selected Attack only shows a notice; the 4.2 s wait lets the popup seen at
        // 3.8 s close first.
        Run("wait 4.2", "click AttackButton", "wait 0.5");
        Assert.Equal("No Enemy Selected", TextOf("DialogText"));
        Run("click AttackButton");
        Assert.Equal("No Enemy Selected", TextOf("DialogText"));
        Play(KillEnemy1);
        CharacterStates enemy = Unit("Enemy1");
        Assert.True(enemy.dead);
        // A dead enemy's collider is off, so taps no longer hit it, and its AI is off; the player
        // closed to 7 to 7.5 units before the kill.
        Assert.False(enemy.GetComponent<Collider>().enabled);
        Assert.False(AiOf("Enemy1").enabled);
        Assert.InRange(Vector3.Distance(At("Player"), enemy.transform.position), 7, 7.5);
        Assert.Equal("Killed : 1/2", TextOf("ObjectiveShowText"));
        Assert.Equal("Enemy killed", TextOf("DialogText"));
    }

    [Fact]
    public void HudShowsTimesLostStarAndHealth()
    {
        PlayLevel(6);
        // After 61.5 s the clock shows 01 : 01, the mission timer has counted down to 28 s, and
        // passing 60 s took the third star.
        Run("wait 61.5");
        Assert.Equal("01 : 01", TextOf("PlayTimeText"));
        Assert.Equal("Time : 00 : 28", TextOf("MissionTimeText"));
        Assert.False(Shown("ThirdStar"));
        Assert.True(Shown("SecondStar"));
        Assert.Equal("Lost Star", TextOf("DialogText"));
        // Walking toward (0, 20) costs health; the bar's y scale is health / 100, so 57 health
        // gives 0.57.
        Run("tap 0 20", "tap 0 20", "wait 6");
        float health = Unit("Player").health;
        Assert.InRange(health, 1, 99);
        Assert.Equal(health / 100, GameObject.Find("HealthBar").transform.localScale.y, 3);
    }

    [Theory]
    [InlineData(7, "Killed : 0/2")]
    [InlineData(14, "Checkpoint : 0/3")]
    [InlineData(21, "Rescued : 0/1")]
    [InlineData(22, "Target not killed")]
    [InlineData(11, "Checkpoint : 0/2")]
    [InlineData(18, "Killed : 0/1")]
    public void ObjectiveLineFollowsTheMission(int level, string line)
    {
        PlayLevel(level);
        Assert.Equal(line, TextOf("ObjectiveShowText"));
    }

    [Theory]
    [InlineData("click ResumeButton")]
    [InlineData("click InvisibleButton;click NoButton")]
    public void WinShowsCompletePanelAndKeepsStarsAndGold(string resume)
    {
        // With 500 coins and 4 stars saved, a 3-star win adds 6000 gold and 3 stars: 6500 and 7
        // after Reloaded.
        Saved.money = 500;
        Saved.totalStars = 4;
        PlayLevel(1);
        Play(KillEnemy1 + ";tap 12 0;click AttackButton");
        Until(() => Unit("Enemy2").dead);
        Run("wait 0.1");
        string played = TextOf("PlayTimeText");
        // Either way out of the pause menu resumes play; the complete panel then shows between 3.3
        // and 3.5 s, and the third star 1.5 s later.
        Play("click PauseButton;" + resume + ";wait 3.3");
        Assert.False(Shown("GameCompletedPanel"));
        Run("wait 0.2");
        Assert.True(Shown("GameCompletedPanel"));
        Assert.False(Shown("Star3"));
        Run("wait 1.5");
        Assert.True(Shown("Star3"));
        Assert.Equal("Gold : 6000", TextOf("MoneyText"));
        Assert.Equal("Time : " + played, TextOf("TimeText"));
        Settings kept = Reloaded();
        Assert.Equal(6500, kept.money);
        Assert.Equal(3, kept.Stars[1]);
        Assert.Equal(7, kept.totalStars);
    }

    [Theory]
    [InlineData(1, 0, 6000, 3, 12)]
    [InlineData(0, 61, 3000, 2, 12)]
    [InlineData(0, 121, 1000, 1, 11)]
    [InlineData(3, 61, 3000, 3, 10)]
    public void StarsAndGoldByPlayTime_StoredStarsOnlyImprove(int stored, int wait, int gold, int best, int total)
    {
        // Under 60 s earns three stars and 6000 gold, under 120 s two and 3000, at 121 s one and
        // 1000; the stored best only rises, and totalStars grows by the gain: stored 1, earned 3
        // gives 10 + 2 = 12, stored 3, earned 2 leaves 10.
        Saved.Stars[2] = stored;
        Saved.totalStars = 10;
        PlayLevel(2);
        Run("wait " + wait);
        Play(Checkpoints + ";wait 5.5");
        Assert.Equal(wait < 60, Shown("ThirdStar"));
        Assert.Equal(wait < 120, Shown("SecondStar"));
        Assert.True(Shown("Star" + best));
        Assert.Equal("Gold : " + gold, TextOf("MoneyText"));
        Assert.Equal(new[] { gold, best, total }, new[] { Saved.money, Saved.Stars[2], Saved.totalStars });
    }

    /// <summary>
    /// Killing the unit at (14, 0) before the target leaves level 4 unwon though the line reads
    /// "Target killed", and one of two kills leaves level 1 unwon.
    /// </summary>
    [Theory]
    [InlineData(2, Checkpoints, "Checkpoint : 3/3", true)]
    [InlineData(4, "tap 0 14;click AttackButton;wait 8", "Target killed", true)]
    [InlineData(4, "tap 14 0;click AttackButton;wait 8;tap 0 14;key Attack;wait 8", "Target killed", false)]
    [InlineData(5, "tap 4 4;tap 4 4;wait 2.5;tap -4 4;tap -4 4;wait 4", "Checkpoint : 2/2", true)]
    [InlineData(6, "tap 0 12;key Attack;wait 6", "Killed : 1/1", true)]
    [InlineData(1, KillEnemy1, "Killed : 1/2", false)]
    public void EachMissionWinsByItsRule(int level, string play, string objective, bool won)
    {
        PlayLevel(level);
        // 3.6 s covers the 3.3 to 3.5 s the complete panel takes after a win.
        Play(play + ";wait 3.6");
        Assert.Equal(objective, TextOf("ObjectiveShowText"));
        Assert.Equal(won, Shown("GameCompletedPanel"));
    }

    /// <summary>
    /// Losses come from a kill in level 5, time running out in level 6, the sniper hitting the
    /// hostage in level 3, or Enemy2 shooting the player in level 1, which gives no notice.
    /// </summary>
    [Theory]
    [InlineData(5, "tap 0 14;click AttackButton", "You must not kill any enemy", "ready", true)]
    [InlineData(6, "wait 85", "Times up", "ready", true)]
    [InlineData(3, BuySniper + ";click CameraButton;tap 0 -8;click AttackButton", "Hostage killed", "ready", false)]
    [InlineData(1, RunIntoEnemy2, "", "ready", true)]
    [InlineData(1, RunIntoEnemy2, "", "not ready", false)]
    [InlineData(1, RunIntoEnemy2, "", "none", false)]
    public void EachLossShowsGameOver(int level, string play, string notice, string video, bool revive)
    {
        Saved.gem = 1;
        PlayLevel(level);
        if (video == "not ready")
        {
            // Clearing the ad manager's private ready flag or destroying its object removes the
            // revive, as a hostage death does.
            typeof(AdManager_Admob).GetField("rewardVideoReady", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(AdManager_Admob.Instance, false);
        }
        if (video == "none")
        {
            UnityEngine.Object.Destroy(AdManager_Admob.Instance.gameObject);
        }
        Play(play);
        Until(() => Game.missionFailed);
        Run("wait 1");
        // The notice shows 1 s after failure, and the game over panel between 3.8 and 4.1 s.
        Assert.Equal(notice, TextOf("DialogText"));
        Run("wait 2.8");
        Assert.False(Shown("GameOverPanel"));
        Run("wait 0.3");
        Assert.True(Shown("GameOverPanel"));
        Assert.Equal(revive, Shown("ReviveButton"));
    }

    [Fact]
    public void PauseStopsTimeAndResumeGoesOn()
    {
        Saved.money = 1234;
        Saved.gem = 5;
        PlayLevel(1);
        // Game time stops while paused, so 2.1 s before and 1 s after the 5 s pause give a clock
        // of 00 : 03.
        Run("wait 2.1", "click PauseButton", "wait 5");
        Assert.True(Shown("PausePanel"));
        Assert.False(Shown("MainPanel"));
        Assert.Equal(": 1234", TextOf("PauseMoneyText"));
        Assert.Equal(": 5", TextOf("PauseGemText"));
        Assert.Equal("Kill 2 enemies.", TextOf("PauseMessageText"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Playing("Theme"));
        // The double tap right after Resume does not move the player.
        Run("click ResumeButton", "tap 3 -3", "tap 3 -3", "wait 1");
        Assert.False(Shown("PausePanel"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("00 : 03", TextOf("PlayTimeText"));
        Assert.Equal(Vector3.zero, At("Player"));
    }

    [Fact]
    public void InvisibleForAGem()
    {
        Saved.gem = 1;
        PlayLevel(1);
        // The gem buys 20 s of invisibility, the timer reading 00:19 after 0.5 s.
        Run("click PauseButton", "click InvisibleButton", "click YesButton", "wait 0.5");
        Assert.Equal(0, Saved.gem);
        Assert.False(Shown("PausePanel"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Game.invisible);
        Assert.True(Shown("InvisibleEffect"));
        Assert.Equal("00:19", TextOf("InvisibleTimeText"));
        // While invisible, Enemy2 stays in its common behaviour and the player keeps 100 health;
        // by 20.5 s the effect has ended.
        Play(RunIntoEnemy2 + ";wait 10");
        Assert.Equal(100, Unit("Player").health);
        Assert.True(AiOf("Enemy2").commonBehaviour.enabled);
        Run("wait 10");
        Assert.False(Game.invisible);
        Assert.False(Shown("InvisibleEffect"));
        // The gem was spent: the offer is not made again.
        Run("click PauseButton", "click InvisibleButton");
        Assert.Equal("Not enough gem to be invisible", TextOf("BuySpecialText"));
    }

    [Theory]
    [InlineData("InvisibleButton", 1, "Do you want to be invisible for twenty seconds for one gem")]
    [InlineData("InvisibleButton", 0, "Not enough gem to be invisible")]
    [InlineData("SniperButton", 1, "Do you want to activate sniper for one gem")]
    [InlineData("SniperButton", 0, "Not enough gem to activate sniper")]
    public void GemOfferNeedsAGem_NoResumes(string button, int gem, string offer)
    {
        // Without a gem Yes is disabled and dimmed to alpha 0.5; No closes both panels and resumes
        // play without spending or granting anything.
        Saved.gem = gem;
        PlayLevel(1);
        Run("click PauseButton", "click " + button);
        Assert.Equal(offer, TextOf("BuySpecialText"));
        Assert.Equal(gem > 0, GameObject.Find("YesButton").GetComponent<Button>().interactable);
        Assert.Equal(gem > 0 ? 1f : 0.5f, GameObject.Find("YesImage").GetComponent<Image>().color.a);
        Run("click NoButton");
        Assert.False(Shown("BuySpecialPanel"));
        Assert.False(Shown("PausePanel"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Game.gameStarted);
        Assert.Equal(gem, Saved.gem);
        Assert.False(Game.invisible || Game.sniper);
    }

    [Fact]
    public void SniperShotKillsTheAimedUnit()
    {
        Saved.gem = 1;
        PlayLevel(1);
        Play(BuySniper);
        Assert.Equal(0, Saved.gem);
        Assert.True(Shown("SniperImage"));
        // In sniper mode, after CameraButton a tap moves CameraMover to (0, 0, 12) rather than
        // selecting Enemy1.
        Run("click CameraButton", "tap 0 12");
        Assert.False(Unit("Enemy1").thisEnemySelected);
        Assert.Equal(new Vector3(0, 0, 12), At("CameraMover"));
        // Attack fires at once: the camera shakes and the sniper is used up; Enemy1 is dead by 0.9
        // s and the scope image is gone by 1.1 s.
        Run("click AttackButton");
        Assert.True(CameraFollow.Instance.shake);
        Assert.False(Game.sniper);
        Run("wait 0.9");
        Assert.True(Unit("Enemy1").dead);
        Assert.True(Shown("SniperImage"));
        Run("wait 0.2");
        Assert.False(Shown("SniperImage"));
        Assert.Equal("Killed : 1/2", TextOf("ObjectiveShowText"));
    }

    [Fact]
    public void EyeShowsFieldsOfViewFor12Seconds()
    {
        PlayLevel(1);
        // The eye view is still on at 11.8 s and off by 12.1 s; taps still select while it lasts.
        Run("click EyeButton", "wait 11.8", "tap 0 12");
        Assert.True(Game.ShowFieldOfView);
        Assert.True(Unit("Enemy1").thisEnemySelected);
        Run("wait 0.3");
        Assert.False(Game.ShowFieldOfView);
    }

    [Fact]
    public void ReviveAfterDeath()
    {
        PlayLevel(1);
        Play(RunIntoEnemy2);
        Until(() => Shown("GameOverPanel"));
        // Revive restores 100 health and grants 10 s of invisibility, 00:09 after 0.5 s, so Enemy2
        // does not shoot in the next 5 s.
        Run("click ReviveButton", "wait 0.5");
        CharacterStates player = Unit("Player");
        Assert.Equal(100, player.health);
        Assert.False(player.dead);
        Assert.False(Shown("GameOverPanel"));
        Assert.True(Game.invisible);
        Assert.Equal("00:09", TextOf("InvisibleTimeText"));
        Run("wait 5");
        Assert.Equal(100, player.health);
        Assert.True(Game.gameStarted);
    }

    [Theory]
    [InlineData(5, "tap 0 14;click AttackButton")]
    [InlineData(6, "wait 85")]
    public void ReviveLiftsDontKillAndTimeUp(int level, string play)
    {
        // Revive also clears a rule-based loss and lets the level go on.
        PlayLevel(level);
        Play(play);
        Until(() => Shown("GameOverPanel"));
        Run("click ReviveButton", "wait 5");
        Assert.False(Game.missionFailed);
        Assert.True(Game.gameStarted);
        Assert.False(Shown("GameOverPanel"));
    }

    [Theory]
    [InlineData(1, RunIntoEnemy2, "ReviveButton")]
    [InlineData(2, Checkpoints, "DoubleCoinButton")]
    public void OfflineRewardsSayCheckInternet(int level, string play, string button)
    {
        PlayLevel(level);
        Play(play);
        Until(() => Shown(button));
        int money = Saved.money;
        // With the connection off, the rewarded button shows the check-internet panel and money is
        // unchanged.
        Run("net off", "click " + button);
        Assert.Equal("Check internet connection", TextOf("RewardFailedText"));
        Assert.Equal(money, Saved.money);
        Run("click CloseButton");
        Assert.False(Shown("RewardVideoFailedPanel"));
    }

    [Theory]
    [InlineData(true, 12000)]
    [InlineData(false, 6000)]
    public void DoubleCoinAddsTheWinsGoldAgain(bool adManager, int money)
    {
        PlayLevel(2);
        Play(Checkpoints + ";wait 5.5");
        Assert.Equal(6000, Saved.money);
        if (!adManager)
        {
            UnityEngine.Object.Destroy(AdManager_Admob.Instance.gameObject);
        }
        // With the ad manager the win's 6000 is paid again, to 12000; without it nothing is added,
        // though the button still hides.
        Run("wait 0.02", "click DoubleCoinButton");
        Assert.Equal(money, Saved.money);
        Assert.False(Shown("DoubleCoinButton"));
    }

    [Theory]
    [InlineData(1, "click PauseButton", "RestartButton", "Level1")]
    [InlineData(1, "click PauseButton", "MainMenuButton", "Menu")]
    [InlineData(2, Checkpoints + ";wait 4", "NextButton", "LevelMenu")]
    [InlineData(2, Checkpoints + ";wait 4", "RestartButton", "Level2")]
    public void PanelButtonsLoadTheirScene(int level, string play, string button, string scene)
    {
        PlayLevel(level);
        Play(play);
        // Each button loads its scene with the time scale back at 1, even from the pause menu
        // where it was 0.
        Run("click " + button);
        Assert.Equal(scene, EngineLoop.SceneName);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void NotificationPopupHoldsNoticesFor4Seconds()
    {
        PlayLevel(1);
        // The popup up at 3.8 s shows an empty line although Attack was clicked at 3.5 s; it
        // closes by 4.2 s, after which the same click shows its notice.
        Run("wait 3.5", "click AttackButton", "wait 0.3");
        Assert.True(Shown("NotificationPanel"));
        Assert.Equal("", TextOf("DialogText"));
        Run("wait 0.4");
        Assert.False(Shown("NotificationPanel"));
        Run("click AttackButton", "wait 0.5");
        Assert.Equal("No Enemy Selected", TextOf("DialogText"));
    }

    [Fact]
    public void EnemiesAlertSpotAndShoot()
    {
        PlayLevel(1);
        CharacterStates enemy = Unit("Enemy1");
        // Alerted toward (-4, 0, 12), Enemy1 is between x -2 and -0.5 after 1 s, and within 8 s
        // reaches the point and returns to its common behaviour.
        enemy.ChangeToAlert(new Vector3(-4, 0, 12));
        Run("wait 1");
        Assert.True(AiOf("Enemy1").alertBehaviour.enabled);
        Assert.InRange(enemy.transform.position.x, -2, -0.5f);
        Run("wait 7");
        Assert.True(AiOf("Enemy1").commonBehaviour.enabled);
        Assert.False(enemy.alert);
        Assert.InRange(Vector3.Distance(new Vector3(-4, 0, 12), enemy.transform.position), 0, 0.1f);
        // AlertPhase 1 raises the alert after between 0.9 and 1.1 s.
        enemy.CallFunctionWithString("AlertPhase", 1);
        Run("wait 0.9");
        Assert.False(enemy.alert);
        Run("wait 0.2");
        Assert.True(enemy.alert);
        // Enemy2 spots the running player, switches to attack and wounds without killing within 6
        // s.
        Play(RunIntoEnemy2 + ";wait 6");
        Assert.True(AiOf("Enemy2").attackBehaviour.enabled);
        Assert.InRange(Unit("Player").health, 1, 99);
    }

    [Fact]
    public void HostageFollowsToTheSafePoint()
    {
        PlayLevel(3);
        // The hostage leaves its start at (0, 0, -8) to follow the player, counts as rescued
        // within 2 units of SafePoint, and the win comes 4 s later.
        Run("tap 0 -6", "tap 0 -6", "wait 2.5", "tap 6 0", "tap 6 0", "wait 4");
        Assert.Equal("Rescued : 0/1", TextOf("ObjectiveShowText"));
        Assert.NotEqual(new Vector3(0, 0, -8), At("Hostage"));
        Run("wait 4");
        Assert.Equal("Rescued : 1/1", TextOf("ObjectiveShowText"));
        Assert.InRange(Vector3.Distance(At("Hostage"), At("SafePoint")), 0, 2);
        Run("wait 4");
        Assert.Equal(1, Game.savedHostage);
        Assert.True(Shown("GameCompletedPanel"));
    }

    [Fact]
    public void CheckpointCountsOnceWithItsEffect()
    {
        PlayLevel(2);
        // Reaching (0, 5) hides CheckPoint1 and moves the effect there; another second on the spot
        // does not count it twice.
        Run("tap 0 5", "tap 0 5", "wait 3");
        Assert.False(Shown("CheckPoint1"));
        Assert.Equal("Checkpoint : 1/3", TextOf("ObjectiveShowText"));
        Assert.Equal(new Vector3(0, 0, 5), At("Checkpoint_reach_effect"));
        Run("wait 1");
        Assert.Equal(1, Game.reachedCheckPoints);
    }

    [Fact]
    public void CoverBackSpotsFlagged()
    {
        PlayLevel(1);
        CoverPosition cover = GameObject.Find("Cover").GetComponent<CoverPosition>();
        Assert.True(cover.BackPositions[0].backPos);
        Assert.False(cover.FrontPositions[0].backPos);
    }
}
