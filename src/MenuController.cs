/*
 * Drives the main menu. On Start it finds UI objects by name, hides the exit panel, buy-gem panel
 * and message label, and sets the sound icon from the saved setting. Each frame it copies the
 * money and gem counts from the Scores singleton into text labels. Button handlers swap panels,
 * load the level menu scene, quit, toggle sound, or trade coins for gems, saving through Scores
 * after changes. Most reads and writes are skipped when Scores.Instance is absent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MenuController : MonoBehaviour
{
    /// <summary>
    /// Assigned by name lookups in Start and InitObjects and null until then, so the button
    /// handlers assume Start has already run.
    /// </summary>
    GameObject mainPanel, exitPanel, playButton, BuyGemPanel;

    public Image soundButtonImage;
    public Sprite[] soundButtonSprites;

    [SerializeField] Text moneyText;
    [SerializeField] Text gemText;
    [SerializeField] Text gemNot;
    [SerializeField] PlayerInfo playerInfo;

    public Text GemMessage;

    int money;
    int gemMessages;
    // Start is called before the first frame update
    void Start()
    {
        PlaySound("Main");
        // GameObject.Find returns only active objects, so GemText, GemNot, BuyGemPanel and
        // exitPanel must start active in the scene; they are hidden only after they have been
        // looked up.
        gemText = GameObject.Find("GemText").GetComponent<Text>();
        InitObjects();
        moneyText = GameObject.Find("MoneyText").GetComponent<Text>();
        gemNot = GameObject.Find("GemNot").GetComponent<Text>();
        gemNot.gameObject.SetActive(false);
        BuyGemPanel = GameObject.Find("BuyGemPanel");
        BuyGemPanel.SetActive(false);

        if (Scores.Instance)
        {
            money = Scores.Instance.settings.money;
        }
    }

    private void Update()
    {
        HandleUI();
    }

    void HandleUI()
    {

        if (Scores.Instance)
        {
            // Rewritten every frame, so coin and gem changes from purchases appear without any
            // explicit refresh call.
            moneyText.text = ": " + Scores.Instance.settings.money;
            gemText.text = ": " + Scores.Instance.settings.gem;
        }

    }

    void InitObjects()
    {
        mainPanel = GameObject.Find("MainPanel");
        exitPanel = GameObject.Find("exitPanel");
        playButton = GameObject.Find("PlayButton");
        exitPanel.SetActive(false);

        if (Scores.Instance)
        {
            if (!Scores.Instance.settings.sound)
            {

                // Index 1 is the muted icon and index 0 the sound-on icon, so soundButtonSprites
                // needs at least two entries.
                soundButtonImage.sprite = soundButtonSprites[1];
            }
            else
            {
                soundButtonImage.sprite = soundButtonSprites[0];
            }
        }
        else
        {
            Debug.Log("Scores class not found");
        }
    }

    public void MainPanelPlayPressed()
    {
        PlaySound("Reload");
        SceneManager.LoadScene("LevelMenu");

    }

    public void MainPanelExitPressed()
    {
        PlaySound("Button");
        // Hides the play button while the exit confirmation is open; ExitPanelBack shows it again.
        playButton.SetActive(false);
        exitPanel.SetActive(true);
    }

    public void ExitPanelOk()
    {
        PlaySound("Button");
        Application.Quit();
    }

    public void ExitPanelBack()
    {
        PlaySound("Button");
        exitPanel.SetActive(false);
        playButton.SetActive(true);
    }

    public void SoundButtonPressed()
    {
        PlaySound("Button");
        if (Scores.Instance)
        {
            // Flips the saved flag, pauses or resumes the Main track to match, then persists the
            // choice with Save.
            Scores.Instance.settings.sound = !Scores.Instance.settings.sound;
            if (!Scores.Instance.settings.sound)
            {
                soundButtonImage.sprite = soundButtonSprites[1];
                AudioManager.instance.Pause("Main");
            }
            else
            {
                soundButtonImage.sprite = soundButtonSprites[0];
                AudioManager.instance.Play("Main");
            }

            Scores.Instance.Save();
        }
    }

    public void GemPressed()
    {
        playButton.SetActive(false);
        BuyGemPanel.SetActive(true);

    }

    public void BuyGemBack()
    {

        BuyGemPanel.SetActive(false);
        playButton.SetActive(true);
    }
    public void GemBuy()
    {
        if (Scores.Instance)
        {
            // Costs 50000 coins for 10 gems. With 60000 coins the player ends with 10000 coins and
            // ten more gems. With 49999 coins nothing changes and a warning shows.
            if (Scores.Instance.settings.money >= 50000)
            {
                //if player has 50000 coins
                Scores.Instance.settings.money -= 50000;
                Scores.Instance.settings.gem += 10;
                StartCoroutine(GemMessageShow("Gem Bought"));
                Scores.Instance.Save();
            }
            else
            {
                StartCoroutine(GemMessageShow("Not enough money"));
            }
            Scores.Instance.Save();
        }
    }

    IEnumerator GemMessageShow(string message)
    {
        // Only the newest message hides it, so each stays up its full two seconds.
        int thisMessage = ++gemMessages;
        gemNot.gameObject.SetActive(true);
        gemNot.text = message;
        yield return new WaitForSeconds(2.0f);
        // Example: a buy at 0 s and another at 1 s. The first coroutine wakes at 2 s holding a
        // stale number and leaves the label up, and the second hides it at 3 s.
        if (thisMessage == gemMessages)
            gemNot.gameObject.SetActive(false);
    }


    public void PlaySound(string name)
    {

        // Sounds routed through here play only while Scores exists and its saved sound setting is
        // on.
        if (Scores.Instance && Scores.Instance.settings.sound)
        {
            AudioManager.instance.Play(name);
        }

    }


    /// <summary>
    /// Real-money purchases are handed to the IAPManager singleton; nothing here changes the gem
    /// count for them.
    /// </summary>
    public void BuyGemWithMoney()
    {
        IAPManager.Instance.BuyGem();
    }

    public void BuyNoAd()
    {
        IAPManager.Instance.BuyNoAd();
    }

    

}
