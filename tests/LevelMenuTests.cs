/*
 * Drives the level-select menu through host command lines such as "click", "show" and "wait", then
 * checks scene objects and saved settings. Each test starts at the menu on an empty save folder,
 * and any Saved fields set before "click PlayButton" are what the menu reads when it opens. Info
 * reads or changes LevelMenu's private level data by reflection. Reloaded restarts the host to
 * show what reached the save file.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelMenuTests : HostTest
{
    /// <summary>The level data the scene gives the menu (thresholds, currentLevel).</summary>
    static PlayerInfo Info()
    {
        // GetField looks up the private instance field by name; the LevelMenu comes from the
        // scene, so each use here follows a click on PlayButton.
        FieldInfo f = typeof(LevelMenu).GetField("playerInfo", BindingFlags.NonPublic | BindingFlags.Instance);
        return (PlayerInfo)f.GetValue(Object.FindObjectOfType<LevelMenu>());
    }

    /// <summary>
    /// The sprite of the button's LevelImage child tells locked from unlocked, as in
    /// "Level3Unlocked".
    /// </summary>
    static string LevelSprite(int n) { return GameObject.Find("LevelButton" + n).transform.Find("LevelImage").GetComponent<Image>().sprite.name; }

    [Fact]
    public void OpenUnlocksByStarsAndShowsThem()
    {
        // With 6 stars the menu unlocks levels 0 to 3, saves them as Reloaded shows, and leaves
        // level 4 locked at 9 stars.
        Saved.totalStars = 6;
        Saved.Stars[1] = 2;
        Saved.money = 1234;
        string shown = Run("click PlayButton", "show");
        Assert.Contains("LevelButton1 (2 stars)", shown);
        Assert.Equal("Level3Unlocked", LevelSprite(3));
        Assert.Equal("Level4Locked", LevelSprite(4));
        Assert.Equal("9 stars\nneeded", TextOf("StarsNeededText4"));
        Assert.False(Shown("StarsNeededText3") || Shown("LevelButton6"));
        Assert.Equal((" : 1234", " : 6"), (TextOf("MoneyText"), TextOf("StarText")));
        Assert.True(AudioManager.instance.CheckPlay("Main"));
        Assert.Equal(new[] { true, true, true, true, false }, Reloaded().IsLevelUnlocked[..5]);
    }

    [Fact]
    public void UnlockChainStopsAtALockedLevel()
    {
        Run("click PlayButton");
        // Level 2 now needs 100 stars, and leaving and reopening the menu runs the unlock check
        // again; level 3 stays locked although its own need of 6 is met, so unlocking stops at the
        // first locked level.
        Info().levels[2].starsNeesdedToUnlock = 100;
        Saved.totalStars = 6;
        Run("click BackButton", "click PlayButton");
        Assert.Equal("6 stars\nneeded", TextOf("StarsNeededText3"));
        Assert.False(Saved.IsLevelUnlocked[2] || Saved.IsLevelUnlocked[3]);
    }

    [Fact]
    public void PagesStopAtBothEnds()
    {
        Run("click PlayButton");
        Assert.True(Shown("LevelButton0") && !Shown("LevelButton6"));
        // The host prints "not interactable" for a click on a disabled button, as Prev is on the
        // first page.
        Assert.Contains("not interactable", Run("click LevelPrevButton"));
        Run("click LevelNextButton", "click LevelNextButton", "click LevelNextButton");
        Assert.True(Shown("LevelButton23") && Shown("StarsNeededText22") && !Shown("StarsNeededText23"));
        Assert.Contains("not interactable", Run("click LevelNextButton"));
        Run("click LevelPrevButton");
        Assert.True(Shown("LevelButton12") && !Shown("LevelButton18"));
    }

    [Fact]
    public void ChooseOpensPlayerSelectionOnlyWhenUnlocked()
    {
        // On a fresh save level 2 is locked, so its click leaves the level panel up, while level 1
        // opens player selection and becomes currentLevel.
        Run("click PlayButton", "click LevelButton2");
        Assert.True(Shown("levelSelectionPanel") && !Shown("playerSelection"));
        Run("click LevelButton1");
        Assert.True(Shown("playerSelection") && !Shown("levelSelectionPanel"));
        Assert.Equal(1, Info().currentLevel);
        Run("click BackButton");
        Assert.True(Shown("levelSelectionPanel") && !Shown("playerSelection"));
        Run("click BackButton");
        Assert.Equal("Menu", EngineLoop.SceneName);
    }

    [Fact]
    public void StartShowsLoadingThenLoadsTheLevel()
    {
        Saved.IsLevelUnlocked[2] = true;
        Run("click PlayButton", "click LevelButton2", "click StartButton");
        // The loading panel is not up at once but is within 0.5 s; by 0.6 s Level2 has loaded and
        // the menu music has stopped.
        Assert.True(AudioManager.instance.CheckPlay("Play") && !Shown("LoadingPanel"));
        Run("wait 0.5");
        Assert.True(Shown("LoadingPanel"));
        Assert.NotEmpty(TextOf("LoadingMessageText"));
        Assert.Matches(@"^\d+%$", TextOf("LoadingPercentText"));
        Run("wait 0.1");
        Assert.Equal("Level2", EngineLoop.SceneName);
        Assert.False(AudioManager.instance.CheckPlay("Main"));
    }

    [Fact]
    public void UpgradeDeductsThePriceAndGrowsTheBar()
    {
        Saved.money = 1500;
        Run("click PlayButton", "click LevelButton0");
        Assert.Equal(GameObject.Find("HealthBar").transform.localScale.x, GameObject.Find("SpeedBar").transform.localScale.x);
        Assert.Equal("1500 / 1000", TextOf("SpeedPriceText"));
        Assert.Equal(Color.green, GameObject.Find("SpeedPriceText").GetComponent<Text>().color);
        Assert.True(GameObject.Find("SpeedUpgradeButton").GetComponent<Animator>().GetBool("ready"));
        Assert.Equal(Color.red, GameObject.Find("AttackPriceText").GetComponent<Text>().color);
        // The buy takes 1000 of the 1500 coins, leaving 500, and raises the next speed price to
        // 2000; Reloaded confirms both were saved.
        Run("click SpeedUpgradeButton", "wait 0.5");
        Assert.Equal("500 / 2000", TextOf("SpeedPriceText"));
        Assert.True(GameObject.Find("SpeedBar").transform.localScale.x > 0.33f);
        Assert.Equal((500, 1), (Reloaded().money, Saved.speedUpgrade));
        // Reloaded restarted the host at the menu, so the panel is opened again; with 500 coins
        // the attack upgrade opens the buy-coins panel.
        Run("click PlayButton", "click LevelButton0", "click AttackUpgradeButton");
        Assert.StartsWith("Don't have enough coin", TextOf("BuyMoneyText"));
        Run("click BuyMoneyBackButton");
        Assert.False(Shown("BuyMoneyPanel"));
    }

    /// <summary>Buying level 5 takes level 4's price; then "Full" and the button off.</summary>
    [Theory]
    [InlineData("Speed", "speedUpgrade", 16000)]
    [InlineData("Health", "healthUpgrade", 24000)]
    [InlineData("Attack", "attackUpgrade", 32000)]
    [InlineData("Shoot", "shootrangeUpgrade", 24000)]
    public void UpgradeStopsAtFive(string name, string field, int price)
    {
        typeof(Settings).GetField(field).SetValue(Saved, 4);
        // Seven coins over the price, so a buy leaves exactly 7, e.g. 16007 − 16000 for speed.
        Saved.money = price + 7;
        Run("click PlayButton", "click LevelButton0", "click " + name + "UpgradeButton");
        Assert.Equal((7, 5), (Saved.money, (int)typeof(Settings).GetField(field).GetValue(Saved)));
        Assert.Equal("Full", TextOf(name + "PriceText"));
        Assert.Contains("not interactable", Run("click " + name + "UpgradeButton"));
    }

    [Fact]
    public void CoinStoreGrantsNothing()
    {
        // A fresh save has 0 coins; the speed upgrade cannot be paid, and BuyButton adds nothing
        // to the saved money or its label.
        Run("click PlayButton", "click LevelButton0", "click SpeedUpgradeButton", "click BuyButton");
        Assert.Equal(0, Saved.money);
        Assert.Equal(" : 0", TextOf("MoneyText"));
    }
}
