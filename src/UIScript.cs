using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AI;
using UnityEngine.SceneManagement;

/// <summary>
/// Singleton HUD controller for the level: panels, stars, objective text, health bar and gem-paid
/// boosts. Every Awake overwrites Instance, so only one copy should exist per scene.
/// </summary>
public class UIScript : MonoBehaviour
{
    [SerializeField]
    private bool WantSniper;
    [SerializeField]
    private bool WantInvisible;

    [SerializeField]
    private GameObject mainPanel;                   //The main panel of UI
    [SerializeField]
    private GameObject gameCompletePanel;           //Panel that shows when the mission has been completed
    [SerializeField]
    private GameObject gameOverPanel;               //Panel that shows when the mission has been failed
    [SerializeField]
    private GameObject storyPanel;                  //Show the story of current setup
    [SerializeField]
    private GameObject pausePanel;                  //The pause panel that show the stats of player
    [SerializeField]
    private GameObject buySpecialPanel;             //The panel to buy special powerup
    [SerializeField]
    private GameObject RewardVideoFailedPanel;      //Panel shown when the reward video failed
    [SerializeField]
    private GameObject thirdStar;                   //To check third star activation
    [SerializeField]
    private GameObject secondStar;                  //To check second star activation
    [SerializeField]
    private GameObject playerInfoStars;             //The in game user interface stars holder
    [SerializeField]
    private GameObject SniperImage;                 //Sniper image
    [SerializeField]
    private GameObject invisibleEffect;             //To show effect when invisible potion is taken
    [SerializeField]
    private GameObject BonusHolder;                 //The image of bonus redemption
    [SerializeField]
    private GameObject[] Stars;                     //Stars
    [SerializeField]
    private Text invisibleTimeText;                 //Counter for invisible powerup
    [SerializeField]
    private Text ObjectiveShowText;                 //To show the objective in game scene
    [SerializeField]
    private Text NotificationText;                  //To show notification like alert on screen
    [SerializeField]
    private Text PauseMoney;                        //To show player's gold held in pause Panel
    [SerializeField]
    private Text PauseGem;                          //To show player's gem held  in pause Panel
    [SerializeField]
    private Text PauseMessage;                      //Extra message if needed 
    public Text StoryText;                          //To show the story in story panel
    private Text moneyText;                         //The HUD text that shows player's gold
    private Text gameCompleteTimeText;              //To show time taken to complete mission
    [SerializeField]
    private Image PlayerHealthBar;                  //To show player health in HUD
    [SerializeField]
    private Image StanceButtonImage;                //The Image to change based on stance like crouch and normal
    [SerializeField]
    private Image cameraButtonImage;                //The Image to change based on camera drag button clicked or not
    [SerializeField]
    private Image upperPlayerUIimage;               //The Image to change based on stance  crouch and normal
    [Header("Drag the Sprites")]
    [SerializeField]
    private Sprite[] StanceButtonSprite;
    [SerializeField]
    private Sprite[] CameraButtonSprite;
    [SerializeField]
    private Sprite[] UpperLogoSprite;
    private static UIScript instance;

    public static UIScript Instance
    {
        get
        {
            return instance;
        }
    }


    //To start firstly find all panels that are required for UI
    private void Reset()
    {
        // Sized to three because the star loops and Start fill indices 0 to 2, and ShowStar maps
        // star counts 1 to 3 onto them.
        Stars = new GameObject[3];
        // Filled from StarHolder as Start does; left empty, InitializePanels threw and Reset stopped.
        for (int i = 0; i < 3; i++)
            Stars[i] = GameObject.Find("StarHolder").transform.GetChild(i).gameObject;
        // FindPanels must run before InitializePanels, which switches on the references it fills.
        FindPanels();
        InitializePanels();
    }

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // Ads are optional here. The reward video is preloaded so that the game-over panel's
        // readiness check can succeed.
        if (AdManager_Admob.Instance)
        {
            AdManager_Admob.Instance.LoadRewardVideo();
        }
        // GameObject.Find only returns active objects, so these lookups need the panels left
        // active in the scene (see InitializePanels) and must run before DeactivatePanels hides
        // them.
        GameObject starHolder = GameObject.Find("StarHolder");
        RewardVideoFailedPanel = GameObject.Find("RewardVideoFailedPanel");
        // Child 1 of the failure panel is its close button; child 0 holds the message text used by
        // ShowRewardFailedPanel.
        Button btn = RewardVideoFailedPanel.transform.GetChild(1).GetComponent<Button>();
        btn.onClick.AddListener(HideRewardFailedPanel);
        RewardVideoFailedPanel.SetActive(false);
        BonusHolder = GameObject.Find("BonusHolder");
        // Order of the first three StarHolder children decides which star ShowStar(n) reveals.
        Stars[0] = starHolder.transform.GetChild(0).gameObject;
        Stars[1] = starHolder.transform.GetChild(1).gameObject;
        Stars[2] = starHolder.transform.GetChild(2).gameObject;
        moneyText = GameObject.Find("MoneyText").GetComponent<Text>();
        gameCompleteTimeText = GameObject.Find("TimeText").GetComponent<Text>();
        DeactivatePanels();
    }

    private void Update()
    {
        HandleUI(); 
        // HandleUI runs every frame even before the game starts; the stance and camera sprites
        // only follow the unit once it has.
        if (GameManager.Instance.gameStarted)
        {
            StanceButtonImageHandler();
        }
    }



    //Find all in game panels/texts/image/button using GameObject find function
    private void FindPanels()
    {
        mainPanel = GameObject.Find("MainPanel");
        gameCompletePanel = GameObject.Find("GameCompletedPanel");
        gameOverPanel = GameObject.Find("GameOverPanel");
        storyPanel = GameObject.Find("StoryPanel");
        pausePanel = GameObject.Find("PausePanel");
        buySpecialPanel = GameObject.Find("BuySpecialPanel");
        thirdStar = GameObject.Find("ThirdStar");
        secondStar = GameObject.Find("SecondStar");
        PlayerHealthBar = GameObject.Find("HealthBar").GetComponent<Image>();
        StanceButtonImage = GameObject.Find("StanceButton").GetComponent<Image>();
        cameraButtonImage = GameObject.Find("CameraButton").GetComponent<Image>();
        upperPlayerUIimage = GameObject.Find("PlayerImage").GetComponent<Image>();
        SniperImage = GameObject.Find("SniperImage");
        playerInfoStars = GameObject.Find("PlayerInfoStars");
        ObjectiveShowText = GameObject.Find("ObjectiveShowText").GetComponent<Text>();
        invisibleTimeText = GameObject.Find("InvisibleTimeText").GetComponent<Text>();
        PauseMoney = GameObject.Find("PauseMoneyText").GetComponent<Text>();
        PauseMessage = GameObject.Find("PauseMessageText").GetComponent<Text>();
        PauseGem = GameObject.Find("PauseGemText").GetComponent<Text>();
        NotificationText=GameObject.Find("DialogText").GetComponent<Text>();
        StoryText = GameObject.Find("StoryText").GetComponent<Text>();
        invisibleEffect = GameObject.Find("InvisibleEffect");
    }


    //Function to control the panel as per requirement
    public void ActivateMainPanel(bool flag)
    {
        mainPanel.SetActive(flag);
    }


    public void ActivateStoryPanel(bool flag)
    {
        storyPanel.SetActive(flag);
    }


    public void ActivatePausePanel(bool flag)
    {
        pausePanel.SetActive(flag);
    }

    //Function to activate gameover panel firstly checks if ad is ready or not. Shows revive button according to hostage killed or not
    public void ActivateGameOverPanel(bool flag)
    {
        gameOverPanel.SetActive(flag);
        if (flag)
        {
            if (AdManager_Admob.Instance && AdManager_Admob.Instance.CheckRewardVideoReady())
            {

                if (GameManager.Instance.hostageKilled == 0)
                {
                    gameOverPanel.transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
                }
                else
                {
                    gameOverPanel.transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
                }
            }
            else
            {
                gameOverPanel.transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
            }
        }
    }


    public void ActivateGameCompletePanel(bool flag)
    {
        gameCompletePanel.SetActive(flag);
    }


    public void ActivateInvisibleEffect(bool flag)
    {
        invisibleEffect.SetActive(flag);
    }


    public void ActivateSniperImage(bool flag)
    {
        SniperImage.SetActive(flag);
    }


    public void ActivateInvisibleTimeText(bool flag)
    {
        invisibleTimeText.gameObject.SetActive(flag);
    }


    public void ActivateBonusHolder(bool flag)
    {
        BonusHolder.SetActive(flag);
    }


    public void ActivateMoneyText(bool flag)
    {
        moneyText.gameObject.SetActive(flag);
    }


    public void StanceHandler(bool isCrouching)
    {
        if (isCrouching)
        {
            StanceButtonImage.sprite = StanceButtonSprite[1];
        }
        else
        {
            StanceButtonImage.sprite = StanceButtonSprite[0];
        }
    }

    //Eg :Sprites for Camera Drag
    public void CameraButtonImageHandler(bool drag)
    {
        if (drag)
        {
            cameraButtonImage.sprite = CameraButtonSprite[1];
        }
        else
        {
            cameraButtonImage.sprite = CameraButtonSprite[0];
        }
    }


    //To get current selected unit and parent and activate pause Panel
    public void PauseGame(string playerGold,string playerGem,string message)
    {  
        ActivateMainPanel(false);
        ActivatePausePanel(true); 
        // The effect is moved under the selected unit at zero local offset so it follows whichever
        // unit is selected when paused.
        invisibleEffect.transform.SetParent(GameManager.Instance.selectedUnit.transform);
        invisibleEffect.transform.localPosition = new Vector3(0, 0, 0);
        PauseMoney.text = playerGold;
        PauseGem.text = playerGem;
        PauseMessage.text = message;
    }


    //Activate main Panel and Deactive pause Panel
    public void DeactivatePause()
    {
        ActivateMainPanel(true);
        ActivatePausePanel(false);
    }


    //To Initialize each panel as desired
    private void InitializePanels()
    {
        // Everything is switched on so that later GameObject.Find calls can see these objects.
        // Start hides them again through DeactivatePanels.
        SniperImage.SetActive(true);
        for(int i = 0; i < 3; i++)
        {
            Stars[i].SetActive(true);
        }
        buySpecialPanel.SetActive(true);
        invisibleTimeText.gameObject.SetActive(true);
        mainPanel.SetActive(true);
        gameCompletePanel.SetActive(true);
        gameOverPanel.SetActive(true);
        pausePanel.SetActive(true);
        storyPanel.SetActive(true);
        // The story panel is never hidden in DeactivatePanels, so the story is still showing when
        // play begins.
        storyPanel.GetComponent<Animator>().SetTrigger("ShowStory");

    }


    //To deactivate each panel as desired
    private void DeactivatePanels()
    {
        SniperImage.SetActive(false);
        for(int i = 0; i < 3; i++)
        {
            Stars[i].SetActive(false);
        }
        
        buySpecialPanel.SetActive(false);
        invisibleTimeText.gameObject.SetActive(false);
        mainPanel.SetActive(false);
        gameCompletePanel.SetActive(false);
        gameOverPanel.SetActive(false);
        pausePanel.SetActive(false);
        invisibleEffect.SetActive(false);
    }


    //To update the UI elements at runtime
    private void HandleUI()
    {
        // Only Y is scaled, by health over MaxHealth clamped to 0..1. With 75 of 150 health the
        // bar is half height; overheal still shows full.
        PlayerHealthBar.GetComponent<RectTransform>().localScale = new Vector3(PlayerHealthBar.GetComponent<RectTransform>().localScale.x,
                       Mathf.Clamp(GameManager.Instance.selectedUnit.health / GameManager.Instance.selectedUnit.MaxHealth, 0f, 1f),
                       PlayerHealthBar.GetComponent<RectTransform>().localScale.z);

        // Fallbacks take the PlayerInfoStars children: child 0 is the second star, child 1 the
        // third. Child 2 is the play-time text used by ShowGamePlayTime.
        if (!thirdStar)
        {
            thirdStar = playerInfoStars.transform.GetChild(1).gameObject;
        }

        if (!secondStar)
        {
            secondStar = playerInfoStars.transform.GetChild(0).gameObject;
        }
        // The activeSelf check makes each loss fire once. With threeStarTime 60 and twoStarTime
        // 120, the third star goes after 60 s and the second after 120 s, each with one sound and
        // one notice.
        if (GameManager.Instance.GetLevelPlayTime() > GameManager.Instance.GetLevelInfo().threeStarTime && thirdStar.activeSelf)
        {
            thirdStar.SetActive(false);
            AudioManager.instance.Play("looseStar");
            StartCoroutine(ShowNotification("Lost Star", 5));
        }
        if (GameManager.Instance.GetLevelPlayTime() > GameManager.Instance.GetLevelInfo().twoStarTime && secondStar.activeSelf)
        {
            secondStar.SetActive(false);
            AudioManager.instance.Play("looseStar");
            StartCoroutine(ShowNotification("Lost Star", 5));
        }
        // Only the first matching mission flag is shown, so a level with several flags displays
        // the kill count.
        if (GameManager.Instance.GetLevelInfo().killEnemyMission)
        {
            ObjectiveShowText.text = "Killed : " + GameManager.Instance.GetKilledEnemies() + "/" + GameManager.Instance.GetLevelInfo().enemiesToKill;
        }
        else if (GameManager.Instance.GetLevelInfo().checkPointMission)
        {
            ObjectiveShowText.text = "Checkpoint : " + GameManager.Instance.GetCheckpointReached() + "/" + GameManager.Instance.GetLevelInfo().checkPointsToReach;
        }
        else if (GameManager.Instance.GetLevelInfo().assassinationMission)
        {
            if (!GameManager.Instance.IsTargetKilled())
            {
                ObjectiveShowText.text = "Target not killed";
            }
            else
            {
                ObjectiveShowText.text = "Target killed";
            }
        }
        else if (GameManager.Instance.GetLevelInfo().rescueMission)
        {
            ObjectiveShowText.text = "Rescued : " + GameManager.Instance.GetHostagesSaved() + "/" + GameManager.Instance.GetLevelInfo().hostageToSave;
        }
        if(GameManager.Instance.selectedUnit.crouch)
        {
            upperPlayerUIimage.sprite = UpperLogoSprite[1];
        }
        else
        {
            upperPlayerUIimage.sprite = UpperLogoSprite[0];
        }

    }

    /// <summary>
    /// Expects 1 to 3; 0 or more than 3 indexes outside Stars.
    /// </summary>
    public void ShowStar(int numberOfStars)
    {
        Stars[numberOfStars - 1].SetActive(true);
    }

    public void ShowGamePlayTime(string gameplayTime)
    {
        playerInfoStars.transform.GetChild(2).GetComponent<Text>().text = gameplayTime;
    }

    public void ShowGameCompleteTime(string gameplayTime)
    {
        gameCompleteTimeText.text = gameplayTime;
    }

    public void ShowMoney(string money)
    {
        moneyText.text = money;
    }


    //To show different notification for losing star ,show no notification when enemy is killed in awake mission. show notification when some notification are passed
    public IEnumerator ShowNotification(string message,float time)
    {
        NotificationText.gameObject.SetActive(true); 
        StopCoroutine( NotificationText.GetComponent<Dialog>().DisplayString(message));
        StartCoroutine(NotificationText.GetComponent<Dialog>().DisplayString(message));
        // WaitForSeconds uses scaled time, so while Time.timeScale is 0 the notice stays up until
        // play resumes.
        yield return new WaitForSeconds(time);
        NotificationText.gameObject.SetActive(false);
    }

    private void StanceButtonImageHandler()
    {
        if(GameManager.Instance.selectedUnit.crouch)
        {
            StanceButtonImage.sprite = StanceButtonSprite[1];
        }
        else
        {
            StanceButtonImage.sprite = StanceButtonSprite[0];
        }

        var cameraFollow = GameManager.Instance.cameraMover.GetComponent<CameraFollow>();

        if (cameraFollow.dragCamera)
        {
            cameraButtonImage.sprite = CameraButtonSprite[1];
        }
        else
        {
            cameraButtonImage.sprite = CameraButtonSprite[0];
        }

    }

    public bool IsInvisibleTimeTextActive()
    {
        // activeInHierarchy is false when any parent is inactive, even if the text object itself
        // is on.
        return invisibleTimeText.gameObject.activeInHierarchy;
    }
    public void SetInvisibleTimeText(string time)
    {
        invisibleTimeText.text = time;
    }

    public void Invisible()
    {
        buySpecialPanel.SetActive(true);
        // With at least one gem the Yes button is enabled at full alpha and the choice is
        // remembered. Otherwise it is disabled and dimmed to half alpha.
        // Reads the saved gem count, as SniperOn does: GetGem, cached at start, let a gem be spent twice.
        if (Scores.Instance.settings.gem > 0)
        {
            buySpecialPanel.transform.GetChild(0).GetComponent<Text>().text = "Do you want to be invisible for twenty seconds for one gem";
            buySpecialPanel.transform.GetChild(1).GetComponent<Button>().interactable = true;
            // Keeps the image's RGB and only changes alpha.
            buySpecialPanel.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = new Vector4(buySpecialPanel.transform.GetChild(1).GetChild(0).GetComponent<Image>().color.r, buySpecialPanel.transform.GetChild(1).GetChild(0).GetComponent<Image>().color.g, buySpecialPanel.transform.GetChild(1).GetChild(0).GetComponent<Image>().color.b, 1);
            WantInvisible = true;
        }
        else
        {
            buySpecialPanel.transform.GetChild(0).GetComponent<Text>().text = "Not enough gem to be invisible";
            buySpecialPanel.transform.GetChild(1).GetComponent<Button>().interactable = false;
            buySpecialPanel.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = new Vector4(buySpecialPanel.transform.GetChild(1).GetChild(0).GetComponent<Image>().color.r, buySpecialPanel.transform.GetChild(1).GetChild(0).GetComponent<Image>().color.g, buySpecialPanel.transform.GetChild(1).GetChild(0).GetComponent<Image>().color.b, 0.5f);
            Debug.Log("Dont have enough gem");
        }

    }


    public void SniperOn()
    {
        buySpecialPanel.SetActive(true);
        // The gem count here is read from Scores settings, as Invisible now does too.
        if (Scores.Instance.settings.gem > 0)
        {
            buySpecialPanel.transform.GetChild(0).GetComponent<Text>().text = "Do you want to activate sniper for one gem";
            buySpecialPanel.transform.GetChild(1).GetComponent<Button>().interactable = true;
            buySpecialPanel.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = new Vector4(buySpecialPanel.transform.GetChild(1).GetChild(0).GetComponent<Image>().color.r, buySpecialPanel.transform.GetChild(1).GetChild(0).GetComponent<Image>().color.g, buySpecialPanel.transform.GetChild(1).GetChild(0).GetComponent<Image>().color.b, 1);
            WantSniper = true;
        }
        else
        {
            buySpecialPanel.transform.GetChild(0).GetComponent<Text>().text = "Not enough gem to activate sniper";
            buySpecialPanel.transform.GetChild(1).GetComponent<Button>().interactable = false;
            buySpecialPanel.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = new Vector4(buySpecialPanel.transform.GetChild(1).GetChild(0).GetComponent<Image>().color.r, buySpecialPanel.transform.GetChild(1).GetChild(0).GetComponent<Image>().color.g, buySpecialPanel.transform.GetChild(1).GetChild(0).GetComponent<Image>().color.b, 0.5f);
        }

    }


    public void BuySpecialYes()
    {
        // If both flags are set, invisibility wins and only one gem is spent. Both branches
        // restore timeScale 1 and gameStarted, resuming a paused game unless it is won or lost.
        if (WantInvisible)
        {
            Scores.Instance.settings.gem -= 1;
            Instance.ActivatePausePanel(false);
            Time.timeScale = 1;
            // Twenty seconds, matching the text offered in Invisible.
            GameManager.Instance.SetInvisible(20);
            GameManager.Instance.gameStarted = !GameManager.Instance.missionCompleted && !GameManager.Instance.missionFailed;
            invisibleTimeText.gameObject.SetActive(true);
            Instance.ActivateInvisibleEffect(true);
            WantInvisible = false;
        }
        else if (WantSniper)
        {
            Scores.Instance.settings.gem -= 1;
            Instance.ActivatePausePanel(false);
            Time.timeScale = 1;
            GameManager.Instance.SetSniper();
            GameManager.Instance.gameStarted = !GameManager.Instance.missionCompleted && !GameManager.Instance.missionFailed;
            SniperImage.SetActive(true);
            WantSniper = false;
        }
        // The panel closes even when neither flag is set.
        buySpecialPanel.SetActive(false);
    }


    /// <summary>
    /// Declining also resumes play (unless the mission is won or lost) and clears both pending choices, so a later Yes cannot buy an
    /// old offer.
    /// </summary>
    public void BuySpecialNo()
    {
        Instance.ActivatePausePanel(false);
        buySpecialPanel.SetActive(false);
        Time.timeScale = 1;
        GameManager.Instance.gameStarted = !GameManager.Instance.missionCompleted && !GameManager.Instance.missionFailed;
        WantInvisible = false;
        WantSniper = false;
    }


    //To check internet connection first and show coin video
    public void DoubleCoinPressed()
    {
        // Offline, no ad is requested and the failure panel explains why. The button is hidden
        // straight after a request so it cannot be pressed twice.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ShowRewardFailedPanel("Check internet connection");
        }
        else
        {
            if (AdManager_Admob.Instance)
            AdManager_Admob.Instance.ShowRewardVideoForDoubleCoin();
            DeactivateDoubleCoinButton();
        }
    }


    public void DeactivateDoubleCoinButton()
    {
        gameCompletePanel.transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
    }


    //Shows reward video for revive
    public void ShowVideoForRevive()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ShowRewardFailedPanel("Check internet connection");
        }
        else
        {
            AdManager_Admob.Instance.ShowRewardVideoForResume();
            // The game-over panel is closed as soon as the revive video is requested.
            ActivateGameOverPanel(false);
        }
    }


    public void ShowRewardFailedPanel(string msg)
    {
        RewardVideoFailedPanel.SetActive(true);
        RewardVideoFailedPanel.transform.GetChild(0).GetComponent<Text>().text = msg;
    }
    public void HideRewardFailedPanel()
    {
        RewardVideoFailedPanel.SetActive(false);
        // Dismissing the failure panel while the mission is failed calls StartGameafterRevive, so
        // the offline message does not leave the player on the game-over screen.
        if (GameManager.Instance.IsMissionFailed())
        {
            GameManager.Instance.StartGameafterRevive();
        }
    }


    public void ShowReviveEffect()
    {
        // The revive reuses the invisibility effect and timer text, attached to the selected unit.
        invisibleEffect.transform.SetParent(GameManager.Instance.selectedUnit.transform);
        invisibleEffect.transform.localPosition = new Vector3(0, 0, 0);
        invisibleTimeText.gameObject.SetActive(true);
        ActivateInvisibleEffect(true);
        ActivateGameOverPanel(false);
    }

}
