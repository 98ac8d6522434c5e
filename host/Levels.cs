using System;
using UnityEngine;
using UnityEngine.UI;
using AI;
using static Build;

/// <summary>
/// The level scenes "Level1".."Level22" (GameManager + UIScript) and the tutorial "Level0".
/// The player starts at (0, 0); every enemy stands 12 or more away, facing away from it.
/// </summary>
static class Levels
{
    /// <summary>
    /// Per mission kind, (n - 1) % 6: what stands where (x, z).
    /// E enemy, T target, H hostage, S safe point, C checkpoint.
    /// </summary>
    static readonly (char what, float x, float z)[][] layouts =
    {
        new[] { ('E', 0f, 12f), ('E', 12f, 0f) },                           // kill
        new[] { ('C', 0f, 5f), ('C', 5f, 5f), ('C', 5f, 0f), ('E', -14f, 0f) }, // checkpoint
        new[] { ('H', 0f, -8f), ('E', 0f, -14f), ('S', 6f, 0f) },           // rescue
        new[] { ('T', 0f, 14f), ('E', 14f, 0f) },                           // assassination
        new[] { ('C', 4f, 4f), ('C', -4f, 4f), ('E', 0f, 14f), ('E', -14f, 0f) }, // don't kill + checkpoint
        new[] { ('E', 0f, 12f) },                                           // timed kill
    };

    /// <summary>Per mission kind: two briefing lines and the pause message.</summary>
    static readonly string[][] briefings =
    {
        new[] { "Two enemy soldiers guard this yard.", "Kill both of them unseen.", "Kill 2 enemies." },
        new[] { "Our scouts marked three spots.", "Reach all three checkpoints.", "Reach 3 checkpoints." },
        new[] { "A hostage is held to the south.", "Lead the hostage to the safe point.", "Rescue the hostage." },
        new[] { "An enemy officer stands to the north.", "Kill the target and no one else.", "Kill only the target." },
        new[] { "Soldiers stand near two checkpoints.", "Reach both checkpoints without killing.", "Reach 2 checkpoints. Kill no one." },
        new[] { "An enemy soldier is about to leave.", "Kill him within 90 seconds.", "Kill the enemy in time." },
    };

    static LevelInfo Info(int kind)
    {
        LevelInfo info = new LevelInfo { threeStarTime = 60, twoStarTime = 120 };
        switch (kind)
        {
            case 0: info.killEnemyMission = true; info.enemiesToKill = 2; break;
            case 1: info.checkPointMission = true; info.checkPointsToReach = 3; break;
            case 2: info.rescueMission = true; info.hostageToSave = 1; break;
            case 3: info.assassinationMission = true; break;
            case 4: info.dontKillMission = true; info.checkPointMission = true; info.checkPointsToReach = 2; break;
            case 5: info.timeMission = true; info.totalTime = 90; info.killEnemyMission = true; info.enemiesToKill = 1; break;
        }
        return info;
    }

    public static void Level(int n)
    {
        int kind = (n - 1) % 6;
        Common();
        new GameObject("AdManager").AddComponent<AdManager_Admob>();
        // Made first, so its Awake runs before the notification popup's OnEnable.
        GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
        UIScript ui = null;     // added once every UI object exists; the handlers below read it late

        // World
        CameraFollow camera = World(out GameObject touch);
        Player();
        GameObject enemies = new GameObject("Enemies");
        Transform safePoint = null;
        int enemyCount = 0, checkpoints = 0;
        foreach (var (what, x, z) in layouts[kind])
        {
            switch (what)
            {
                case 'E': Enemy("Enemy" + ++enemyCount, x, z, enemies.transform); break;
                case 'T': Enemy("Target", x, z, enemies.transform, false); break;
                case 'H': Unit("Hostage", x, z, 0, "EnemyTouchCollider", 100, 0).gameObject.AddComponent<HostageAI>(); break;
                case 'S': safePoint = Thing("SafePoint", x, z).transform; break;
                case 'C': Thing("CheckPoint" + ++checkpoints, x, z).AddComponent<CheckPoint>(); break;
            }
        }
        GameObject cover = Thing("Cover", -6, -4);
        cover.AddComponent<BoxCollider>().size = new Vector3(2, 1, 0.5f);
        CoverPosition spots = cover.AddComponent<CoverPosition>();
        spots.FrontPositions.Add(new Coverbase { positionObject = Thing("FrontSpot", -6, -3, cover.transform).transform });
        spots.BackPositions.Add(new Coverbase { positionObject = Thing("BackSpot", -6, -5, cover.transform).transform });
        new GameObject("InvisibleEffect");

        // HUD
        Transform canvas = UI("Canvas", null).transform;
        Transform hud = UI("MainPanel", canvas).transform;
        Img(hud, "HealthBar");
        Btn(hud, "StanceButton", gm.ChangeStance);
        Btn(hud, "CameraButton", camera.DragCameraPressed);
        Img(hud, "PlayerImage");
        Txt(hud, "ObjectiveShowText");
        Transform stars = UI("PlayerInfoStars", hud).transform;
        Img(stars, "SecondStar");
        Img(stars, "ThirdStar");
        Txt(stars, "PlayTimeText");
        Btn(hud, "AttackButton", gm.Attack);
        Btn(hud, "PauseButton", gm.PausePressed);
        Btn(hud, "EyeButton", gm.EyePressed);
        Text timer = Txt(hud, "MissionTimeText");
        timer.gameObject.SetActive(kind == 5);

        // Complete panel: child 0 holds 0 StarHolder, 1 BonusHolder, 2 TimeText, 3 DoubleCoinButton.
        Transform done = UI("GameCompletedPanel", canvas).transform;
        Transform doneBox = UI("CompleteHolder", done).transform;
        CompleteParts(doneBox);
        Btn(doneBox, "DoubleCoinButton", () => ui.DoubleCoinPressed());
        Txt(done, "CompleteTitle", "Mission complete");
        Btn(done, "NextButton", gm.GameCompleteNextPressed);
        Btn(done, "RestartButton", gm.RestartPressed);
        Btn(done, "MainMenuButton", gm.MainMenuPressed);

        // Game over panel: child 0 holds the title, Restart, MainMenu and 3 ReviveButton.
        Transform overBox = UI("GameOverHolder", UI("GameOverPanel", canvas).transform).transform;
        Txt(overBox, "GameOverTitle", "Mission failed");
        Btn(overBox, "RestartButton", gm.RestartPressed);
        Btn(overBox, "MainMenuButton", gm.MainMenuPressed);
        Btn(overBox, "ReviveButton", gm.RevivePlayer);

        GameObject story = UI("StoryPanel", canvas);
        story.AddComponent<Animator>();
        Txt(story.transform, "StoryText").gameObject.AddComponent<Dialog>();
        Btn(story.transform, "SkipButton", gm.SkipPressed);

        Transform pause = UI("PausePanel", canvas).transform;
        Txt(pause, "PauseMoneyText");
        Txt(pause, "PauseGemText");
        Txt(pause, "PauseMessageText");
        Btn(pause, "ResumeButton", gm.ResumePressed);
        Btn(pause, "RestartButton", gm.RestartPressed);
        Btn(pause, "MainMenuButton", gm.MainMenuPressed);
        Btn(pause, "InvisibleButton", () => ui.Invisible());
        Btn(pause, "SniperButton", () => ui.SniperOn());

        // Gem offer: 0 text, 1 YesButton with its image, 2 NoButton.
        Transform buy = UI("BuySpecialPanel", canvas).transform;
        Txt(buy, "BuySpecialText");
        Img(Btn(buy, "YesButton", () => ui.BuySpecialYes()).transform, "YesImage");
        Btn(buy, "NoButton", () => ui.BuySpecialNo());

        Img(canvas, "SniperImage");
        Txt(canvas, "InvisibleTimeText");
        Txt(canvas, "DialogText").gameObject.AddComponent<Dialog>();
        // 0 message, 1 close button (UIScript wires it).
        Transform failed = UI("RewardVideoFailedPanel", canvas).transform;
        Txt(failed, "RewardFailedText");
        Btn(failed, "CloseButton", null);
        // On the HUD: shown when play begins, it holds other notices back for 4 s.
        GameObject popup = UI("NotificationPanel", hud);
        Txt(popup.transform, "NotificationText", "Stay out of the enemies' sight");
        popup.AddComponent<NotificationScript>();

        ui = canvas.gameObject.AddComponent<UIScript>();
        Set(ui, "StanceButtonSprite", Sprites("Stand", "Crouch"));
        Set(ui, "CameraButtonSprite", Sprites("CameraFollow", "CameraDrag"));
        Set(ui, "UpperLogoSprite", Sprites("PlayerStanding", "PlayerCrouching"));

        gm.playerTeam = 0;
        gm.cameraMover = camera.gameObject;
        gm.touchIndicator = touch;
        gm.Notification = popup;
        gm.timeText = timer;
        gm.safePoint = safePoint;
        Set(gm, "enemiesHolder", enemies);
        Set(gm, "playerInfo", playerInfo);
        Set(gm, "levelInfo", Info(kind));
        string[] lines = briefings[kind];
        Set(gm, "objective", new ObjectiveInfo
        {
            objectives = new[]
            {
                new Objectives { objectiveText = lines[0], objectiveWaitTime = 2 },
                new Objectives { objectiveText = lines[1], objectiveWaitTime = 2 },
            },
            pauseMessage = lines[2]
        });
    }

    /// <summary>
    /// Tutorial steps: (text, marker or enemy position). Markers for 0, 1, 2, 4, 7; enemies for
    /// 3, 6, 8, 9; step 5 (crouch) highlights the player.
    /// </summary>
    static readonly (string text, float x, float z)[] steps =
    {
        ("Double-tap the ground to move there. Reach the marker.", 0, 4),
        ("Good. Reach the next marker.", 4, 4),
        ("Keep going: one more marker.", 4, 8),
        ("An enemy! Tap him to select him, then press Attack.", 4, 16),
        ("Well done. Reach the next marker.", -4, 8),
        ("Press the Stance button to crouch.", 0, 0),
        ("Crouched, you move slowly. Kill this enemy.", -4, 20),
        ("Reach the marker.", -8, 12),
        ("Two enemies. Kill the first one.", -8, 24),
        ("Now kill the last one.", -20, 12),
    };

    public static void Tutorial()
    {
        Common();
        TutorialScript tutorial = new GameObject("TutorialScript").AddComponent<TutorialScript>();
        CameraFollow camera = World(out GameObject touch);
        CharacterStates player = Player();

        Objectives[] sets = new Objectives[steps.Length];
        for (int i = 0; i < steps.Length; i++)
        {
            var (text, x, z) = steps[i];
            GameObject shown;
            if (i == 5)
            {
                shown = player.gameObject;
            }
            else if (i == 3 || i == 6 || i == 8 || i == 9)
            {
                shown = Enemy("Enemy" + i, x, z, null).gameObject;
                GameObject enUI = new GameObject("EnemyUI");
                enUI.transform.SetParent(shown.transform);
                shown.AddComponent<EnemyUI>().enUI = enUI;
            }
            else
            {
                shown = Thing("Marker" + i, x, z);
                shown.AddComponent<CheckPoint>();
            }
            sets[i] = new Objectives { objectiveText = text, HighlightedObject = shown };
        }

        Transform canvas = UI("Canvas", null).transform;
        Transform hud = UI("MainPanel", canvas).transform;
        Button stance = Btn(hud, "StanceButton", tutorial.ChangeStance);
        Button cameraButton = Btn(hud, "CameraButton", camera.DragCameraPressed);
        Image upper = Img(hud, "PlayerImage");
        Button attack = Btn(hud, "AttackButton", tutorial.Attack);
        Btn(hud, "PauseButton", tutorial.PausePressed);
        Btn(hud, "EyeButton", tutorial.EyePressed);
        Transform stars = UI("PlayerInfoStars", hud).transform;
        Img(stars, "SecondStar");
        Img(stars, "ThirdStar");
        Txt(stars, "PlayTimeText");
        GameObject tutorialText = Txt(canvas, "TutorialText").gameObject;
        tutorialText.AddComponent<Dialog>();

        Transform over = UI("GameOverPanel", canvas).transform;
        Txt(over, "GameOverTitle", "Mission failed");
        Btn(over, "RestartButton", tutorial.RestartPressed);
        Btn(over, "MainMenuButton", tutorial.MainMenuPressed);

        Transform done = UI("GameCompletedPanel", canvas).transform;
        CompleteParts(done);
        Txt(done, "CompleteTitle", "Tutorial complete");
        Btn(done, "NextButton", tutorial.NextPressed);
        Btn(done, "RestartButton", tutorial.RestartPressed);
        Btn(done, "MainMenuButton", tutorial.MainMenuPressed);

        Transform pause = UI("PausePanel", canvas).transform;
        Btn(pause, "ResumeButton", tutorial.ResumePressed);
        Btn(pause, "RestartButton", tutorial.RestartPressed);
        Btn(pause, "MainMenuButton", tutorial.MainMenuPressed);

        tutorial.tutorialSets = sets;
        tutorial.gameStarted = true;
        tutorial.playerTeam = 0;
        tutorial.frameRate = 60;
        tutorial.mainPanel = hud.gameObject;
        tutorial.gameOverPanel = over.gameObject;
        tutorial.gameCompletePanel = done.gameObject;
        tutorial.pausePanel = pause.gameObject;
        tutorial.touchIndicator = touch;
        tutorial.cameraMover = camera.gameObject;
        tutorial.StanceButtonImage = stance.GetComponent<Image>();
        tutorial.cameraButtonImage = cameraButton.GetComponent<Image>();
        tutorial.StanceButtonSprite = Sprites("Stand", "Crouch");
        tutorial.CameraButtonSprite = Sprites("CameraFollow", "CameraDrag");
        tutorial.attackAnimator = attack.gameObject.AddComponent<Animator>();
        tutorial.stanceAnimator = stance.gameObject.AddComponent<Animator>();
        tutorial.playerInfo = playerInfo;
        tutorial.levelInfo = new LevelInfo { threeStarTime = 60, twoStarTime = 120 };
        Set(tutorial, "LevelName", "Level0");
        Set(tutorial, "tutorialText", tutorialText);
        Set(tutorial, "playerUpperImage", upper);
        Set(tutorial, "playerUpperSprite", Sprites("PlayerStanding", "PlayerCrouching"));
        Set(tutorial, "Stars", new GameObject[3]);
        Set(tutorial, "threeStarTime", 60f);
        Set(tutorial, "twoStarTime", 120f);
    }
}
