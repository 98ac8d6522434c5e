/*
 * Drives the main menu with scripted clicks and waits, then checks its texts, which panels are
 * shown, the sound button's sprite and whether the Main track plays. Tests that need starting
 * values set Saved fields and call Scores.Instance.Save before acting. The Settings returned by
 * Reloaded show that each change was kept, not just displayed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : HostTest
{
    /// <summary>
    /// Reads the sprite name on SoundButton's Image, which the tests expect to be SoundOn or
    /// SoundOff.
    /// </summary>
    static string SoundSprite() { return GameObject.Find("SoundButton").GetComponent<Image>().sprite.name; }

    [Theory]
    [InlineData(true, "SoundOn")]
    [InlineData(false, "SoundOff")]
    public void OpenShowsTheSavedBalancesAndSound(bool sound, string sprite)
    {
        Saved.money = 1234;
        Saved.gem = 7;
        Saved.sound = sound;
        Scores.Instance.Save();
        // Reloading after Save makes the menu open from the stored values, so the sound-off case
        // expects both the SoundOff sprite and a silent Main track.
        Reloaded();
        Assert.Equal(": 1234", TextOf("MoneyText"));
        Assert.Equal(": 7", TextOf("GemText"));
        Assert.False(Shown("exitPanel") || Shown("BuyGemPanel") || Shown("GemNot"));
        Assert.Equal(sprite, SoundSprite());
        Assert.Equal(sound, AudioManager.instance.CheckPlay("Main"));
    }

    [Fact]
    public void PlayLoadsTheLevelMenu()
    {
        Run("click PlayButton");
        Assert.Equal("LevelMenu", EngineLoop.SceneName);
        Assert.True(AudioManager.instance.CheckPlay("Reload"));
    }

    [Fact]
    public void ExitAsksBackRestoresOkQuits()
    {
        Run("click ExitButton");
        Assert.True(Shown("exitPanel") && !Shown("PlayButton"));
        Run("click BackButton");
        Assert.True(!Shown("exitPanel") && Shown("PlayButton") && !GameHost.Quit);
        Run("click ExitButton", "click OkButton");
        Assert.True(GameHost.Quit);
    }

    [Fact]
    public void SoundTogglesAndIsKept()
    {
        Run("click SoundButton");
        Assert.Equal("SoundOff", SoundSprite());
        Assert.False(AudioManager.instance.CheckPlay("Main"));
        Assert.False(Reloaded().sound);
        Run("click SoundButton");
        Assert.Equal("SoundOn", SoundSprite());
        Assert.True(AudioManager.instance.CheckPlay("Main"));
        Assert.True(Reloaded().sound);
    }

    /// <summary>
    /// 50000 coins buy 10 gems and leave 0. With 49999 the purchase is refused with a notice, and
    /// the money and zero gems are kept through a reload.
    /// </summary>
    [Theory]
    [InlineData(50000, 0, 10, "Gem Bought")]
    [InlineData(49999, 49999, 0, "Not enough money")]
    public void GemsCost50000Coins(int money, int left, int gems, string notice)
    {
        Saved.money = money;
        Scores.Instance.Save();
        Run("click GemButton");
        Assert.True(Shown("BuyGemPanel") && !Shown("PlayButton"));
        Run("click BuyButton");
        Assert.Equal(notice, TextOf("GemNot"));
        // The notice is hidden 2.1 seconds later.
        Run("wait 2.1");
        Assert.False(Shown("GemNot"));
        Run("click BuyGemBackButton");
        Assert.True(!Shown("BuyGemPanel") && Shown("PlayButton"));
        Assert.Equal(": " + gems, TextOf("GemText"));
        Settings kept = Reloaded();
        Assert.Equal((left, gems), (kept.money, kept.gem));
    }

    [Fact]
    public void StoreGrantsNothing()
    {
        Run("click GemButton", "click BuyGemWithMoneyButton", "click NoAdButton");
        Assert.Equal((0, 0), (Saved.money, Saved.gem));
        Assert.Equal(": 0", TextOf("GemText"));
    }
}
