using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The scenes "Menu" and "LevelMenu", built as their scene files would hold them.
/// Panels are built active: the scripts find their objects by name, then hide them.
/// </summary>
static class Menus
{
    public static void Menu()
    {
        Common();
        new GameObject("IAPManager").AddComponent<IAPManager>();
        MenuController menu = new GameObject("MenuController").AddComponent<MenuController>();
        Transform canvas = UI("Canvas", null).transform;

        Transform main = UI("MainPanel", canvas).transform;
        Btn(main, "PlayButton", menu.MainPanelPlayPressed);
        Btn(main, "ExitButton", menu.MainPanelExitPressed);
        menu.soundButtonImage = Btn(main, "SoundButton", menu.SoundButtonPressed).GetComponent<Image>();
        menu.soundButtonSprites = Sprites("SoundOn", "SoundOff");
        Txt(main, "MoneyText");
        Txt(main, "GemText");
        Btn(main, "GemButton", menu.GemPressed);
        Txt(main, "GemNot");

        Transform exit = UI("exitPanel", canvas).transform;
        Txt(exit, "ExitText", "Do you want to quit?");
        Btn(exit, "OkButton", menu.ExitPanelOk);
        Btn(exit, "BackButton", menu.ExitPanelBack);

        // Opens over the main panel, where the exit panel may be open too: its back button has its own name.
        Transform gem = UI("BuyGemPanel", canvas).transform;
        Txt(gem, "BuyGemText", "10 gems for 50000 coins");
        Btn(gem, "BuyButton", menu.GemBuy);
        Btn(gem, "BuyGemWithMoneyButton", menu.BuyGemWithMoney);
        Btn(gem, "NoAdButton", menu.BuyNoAd);
        Btn(gem, "BuyGemBackButton", menu.BuyGemBack);

        Set(menu, "playerInfo", playerInfo);
    }

    public static void LevelMenu()
    {
        Common();
        new GameObject("IAPManager").AddComponent<IAPManager>();
        LevelMenu menu = new GameObject("LevelMenu").AddComponent<LevelMenu>();
        Transform canvas = UI("Canvas", null).transform;
        Txt(canvas, "MoneyText");
        Txt(canvas, "gemText");
        Txt(canvas, "StarText");

        // Four level sets of six buttons; each button: 0 star group (3 stars), 1 image, 2 stars-needed text.
        Transform list = UI("levelSelectionPanel", canvas).transform;
        Transform holder = UI("LevelButtonHolder", list).transform;
        GameObject[] sets = new GameObject[4];
        List<Image> images = new List<Image>();
        for (int s = 0; s < 4; s++)
        {
            sets[s] = UI("LevelSet" + (s + 1), holder);
            for (int b = 0; b < 6; b++)
            {
                int level = s * 6 + b;
                Transform button = Btn(sets[s].transform, "LevelButton" + level, () => menu.LevelSelected(level)).transform;
                Transform stars = UI("Stars", button).transform;
                for (int k = 0; k < 3; k++)
                {
                    Img(stars, "Star" + (k + 1), false);
                }
                images.Add(Img(button, "LevelImage"));
                Txt(button, "StarsNeededText" + level);
            }
        }
        Btn(list, "LevelNextButton", menu.LevelSelectionNext);
        Btn(list, "LevelPrevButton", menu.LevelSelectionPrev);
        Btn(list, "BackButton", menu.LevelSelectionBack);

        // Player selection, with the upgrades: price "money / price" text and a bar each.
        Transform select = UI("playerSelection", canvas).transform;
        Btn(select, "StartButton", menu.PlayerSelectionStart);
        Btn(select, "BackButton", menu.PlayerSelectionBack);
        var upgrades = new (string name, Action buy, string power, string text, string bar, int price)[]
        {
            ("Speed", menu.SpeedUp, "speedUpgrade", "speedMoneyText", "speedBar", 1000),
            ("Health", menu.HealthUp, "healthUpgrade", "healthMoneyText", "healthBar", 1500),
            ("Attack", menu.AttackUp, "attackUpgrade", "attackMoneyText", "attackBar", 2000),
            ("Shoot", menu.ShootRangeUp, "shootRangeUpgrade", "shootRangeText", "shootRangeBar", 1500),
        };
        foreach (var u in upgrades)
        {
            Btn(select, u.name + "UpgradeButton", u.buy).gameObject.AddComponent<Animator>();
            Set(menu, u.power, new PowerUp { requiredMoney = new[] { u.price, 2 * u.price, 4 * u.price, 8 * u.price, 16 * u.price } });
            Set(menu, u.text, Txt(select, u.name + "PriceText"));
            Set(menu, u.bar, Img(select, u.name + "Bar").gameObject);
        }

        Transform loading = UI("LoadingPanel", canvas).transform;
        Txt(loading, "LoadingMessageText");
        menu.loadingIndicator = Img(loading, "LoadingBar");
        menu.loadingText = Txt(loading, "LoadingPercentText");

        // Opens over player selection: its back button has its own name.
        Transform buy = UI("BuyMoneyPanel", canvas).transform;
        Txt(UI("BuyMoneyBox", buy).transform, "BuyMoneyText");
        Btn(buy, "BuyButton", menu.BuyMoney);
        Btn(buy, "BuyMoneyBackButton", menu.BuyMoneyBackPressed);

        menu.LevelButtonHolder = holder.gameObject;
        Set(menu, "levelSets", sets);
        Set(menu, "LevelButtonImages", images.ToArray());
        Set(menu, "playerInfo", playerInfo);
        Set(menu, "loadingMessages", new[] { "Stay low, stay quiet.", "Enemies only see what is in front of them.", "Crouch to move unheard." });
    }
}
