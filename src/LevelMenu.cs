/*
 * Runs the level-select screen. At Start it unlocks levels whose star requirement is met, saves,
 * gives each level button its locked or unlocked look and earned stars, and shows the first page
 * of levels. Choosing an unlocked level records its number and switches to the player panel.
 * Starting from there waits half a second, shows a random loading message and loads scene "Level"
 * plus that number asynchronously while a bar tracks progress. Four upgrade methods spend money
 * from Scores.Instance.settings and save, or open the buy-money panel. Every frame HandleUI
 * redraws the currency texts, grows the stat bars and refreshes the price texts and buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelMenu : MonoBehaviour
{

    /// <summary>
    /// InitUI reassigns these four panel references with GameObject.Find by object name, so the
    /// inspector values are replaced at Start.
    /// </summary>
    [SerializeField]
    private GameObject levelSelectionPanel;
    [SerializeField]
    private GameObject playerSelectionPanel;
    [SerializeField]
    private GameObject loadingPanel;
    [SerializeField]
    private GameObject BuyMoneyPanel;
    /// <summary>
    /// Each child of this holder is one level set of six buttons. In each button, child 0 holds the
    /// star icons, child 1 the level Image and child 2 the stars-needed Text.
    /// </summary>
    public GameObject LevelButtonHolder;

    /// <summary>
    /// Set by LevelSelected and read by LoadAsynchronously to build the scene name.
    /// </summary>
    private int LoadingLevelIndex;
    [SerializeField]
    private Image[] LevelButtonImages;
    /// <summary>
    /// Pages of level buttons, shown one at a time; levelSetIndex is the page on screen and stays
    /// within 0..Length-1.
    /// </summary>
    [SerializeField]
    private GameObject[] levelSets;

    private int levelSetIndex = 0;
    

    /// <summary>
    /// Its x scale is set to the load progress (0 to 1), so it stretches across as the scene loads.
    /// </summary>
    public Image loadingIndicator;
    public Text loadingText;

    
    /// <summary>
    /// These three texts are found by name in InitUI and rewritten every frame by HandleUI.
    /// </summary>
    private Text moneyText;
    private Text gemText;
    private Text starText;
    

    /// <summary>
    /// Each requiredMoney array is indexed by the current upgrade count (0 to 4), so it needs at
    /// least five entries.
    /// </summary>
    [SerializeField]
    private PowerUp speedUpgrade; // the Max Speed
    [SerializeField]
    private PowerUp healthUpgrade; // the health of the player
    [SerializeField]
    private PowerUp attackUpgrade; // attack Damage;
    [SerializeField]
    private PowerUp shootRangeUpgrade; // shooting Range upgrade ;
    [SerializeField]
    private Text speedMoneyText; // upgrade price text
    [SerializeField]
    private Text healthMoneyText; // upgrade price text
    [SerializeField]
    private Text attackMoneyText; // upgrade price text
    [SerializeField]
    private Text shootRangeText; // upgrade price text
    /// <summary>
    /// Each bar's x scale is (upgrade count + 1) * 0.1667, so count 0 fills about a sixth and count
    /// 5 fills about 1.0.
    /// </summary>
    [SerializeField]
    private GameObject speedBar;
    [SerializeField]
    private GameObject attackBar;
    [SerializeField]
    private GameObject healthBar;
    [SerializeField]
    private GameObject shootRangeBar;
    [SerializeField]
    private PlayerInfo playerInfo;

    [SerializeField]
    private Button levelNextButton; // the button that takes from one level set to another !
    [SerializeField]
    private Button levelPrevButton; // same thing but this one is for the other way around
    [SerializeField]
    private Button healthUpButton;
    [SerializeField]
    private Button attackUpButton;
    [SerializeField]
    private Button shootRangeUpButton;
    [SerializeField]
    private Button speedUpButton;

    /// <summary>
    /// Displayed bar widths. Start sets them and HandleUI moves them up toward the current*
    /// targets.
    /// </summary>
    private float healthScale = 0;
    private float speedScale = 0;
    private float shootRangeScale = 0;
    private float attackScale = 0;





    /// <summary>
    /// One entry is picked at random per load, so the array must hold at least one message.
    /// </summary>
    [SerializeField, TextArea]
    private string[] loadingMessages;
    private Text loadingMessageText;

    /// <summary>
    /// Target widths, recomputed every frame in HandleUI from the stored upgrade counts.
    /// </summary>
    private float currentSpeedScale = 0;
    private float currentAttackScale = 0;
    private float currentShootRangeScale = 0;
    private float currentHealthScale = 0;
    // Start is called before the first frame update
    void Start()
    {
        // InitUI runs first so the found references and level buttons are ready before the first
        // Update calls HandleUI.
        InitUI();
        // The bars start from the stored upgrade count plus one, so level 0 already shows one
        // step. Speed uses HandleUI's 0.1667 like the others; with 0.1557 its bar opened short and
        // grew in.
        speedScale = (Scores.Instance.settings.speedUpgrade + 1) * (0.1667f);
        healthScale = (Scores.Instance.settings.healthUpgrade + 1) * (0.1667f);
        shootRangeScale = (Scores.Instance.settings.shootrangeUpgrade + 1) * (0.1667f);
        attackScale = (Scores.Instance.settings.attackUpgrade + 1) * (0.1667f);
        // CheckPlay keeps the Main track from being started again when it is already playing.
        if (Scores.Instance && Scores.Instance.settings.sound && !AudioManager.instance.CheckPlay("Main"))
        {
            AudioManager.instance.Play("Main");
        }
    }

    // Update is called once per frame
    void Update()
    {
        HandleUI();
    }

    /// <summary>
    /// Order matters: references are found first, then unlocks are computed and saved, then the
    /// buttons are painted from the updated unlock flags, and last the panels are set.
    /// </summary>
    void InitUI()
    {
        // Load objects 
        levelSelectionPanel = GameObject.Find("levelSelectionPanel");
        playerSelectionPanel = GameObject.Find("playerSelection");
        loadingPanel = GameObject.Find("LoadingPanel");
        BuyMoneyPanel = GameObject.Find("BuyMoneyPanel");
        loadingMessageText = GameObject.Find("LoadingMessageText").GetComponent<Text>();
        moneyText = GameObject.Find("MoneyText").GetComponent<Text>();
        gemText = GameObject.Find("gemText").GetComponent<Text>();
        starText = GameObject.Find("StarText").GetComponent<Text>();
        levelNextButton = GameObject.Find("LevelNextButton").GetComponent<Button>();
        levelPrevButton = GameObject.Find("LevelPrevButton").GetComponent<Button>();
        healthUpButton = GameObject.Find("HealthUpgradeButton").GetComponent<Button>();
        speedUpButton = GameObject.Find("SpeedUpgradeButton").GetComponent<Button>();
        attackUpButton = GameObject.Find("AttackUpgradeButton").GetComponent<Button>();
        shootRangeUpButton = GameObject.Find("ShootUpgradeButton").GetComponent<Button>();
        // Counts levels across all sets, so set s, slot k is level s*6+k; for example, set 2 slot
        // 3 is level 15.
        int currentLevel = 0;
        // Unlock levels 
        Scores.Instance.settings.IsLevelUnlocked[0] = true;
        // Levels 1 to 22 are checked in one upward pass. A level unlocks when it is locked, the
        // one before it is unlocked and totalStars meets its requirement. With 10 stars, level 1
        // needing 3 and level 2 needing 8, level 1 unlocks at i=1 and level 2 at i=2 in the same
        // pass. No level is ever locked again here.
        for(int i = 1;i < 23;i++)
        {
            // If we have enough stars get the level !
            if (!Scores.Instance.settings.IsLevelUnlocked[i] && playerInfo.levels[i].starsNeesdedToUnlock <= Scores.Instance.settings.totalStars && Scores.Instance.settings.IsLevelUnlocked[i-1])
            {
                Scores.Instance.settings.IsLevelUnlocked[i] = true;
            }
        }
        // save just in case !
        Scores.Instance.Save();
        // Assign each button in the game 
        for (int levelSet=0;levelSet< levelSets.Length;levelSet++)
        {
            // Six slots per set, so IsLevelUnlocked, Stars and playerInfo.levels are read for
            // levelSets.Length*6 levels.
            for(int levelInSet =0;levelInSet < 6;levelInSet++)
            {
                if (Scores.Instance.settings.IsLevelUnlocked[currentLevel])
                {
                    // Activate the image
                    LevelButtonHolder.transform.GetChild(levelSet).GetChild(levelInSet).GetChild(0).gameObject.SetActive(true);
                    // Set the image to playerInfo image
                    LevelButtonHolder.transform.GetChild(levelSet).GetChild(levelInSet).GetChild(1).GetComponent<Image>().sprite = playerInfo.levels[currentLevel].UnlockedSprite;
                    // Disable the required stars
                    LevelButtonHolder.transform.GetChild(levelSet).GetChild(levelInSet).GetChild(2).gameObject.SetActive(false);
                    // Activate stars
                    if (Scores.Instance)
                    {
                        // Turns on the first N star icons under child 0, where N is the stars
                        // earned for that level, so child 0 needs at least that many children.
                        for (int i = 0; i < Scores.Instance.settings.Stars[currentLevel]; i++)
                        {
                            LevelButtonHolder.transform.GetChild(levelSet).GetChild(levelInSet).GetChild(0).GetChild(i).gameObject.SetActive(true);
                        }
                    } 
                }
                else
                {
                    // Disable the image
                    LevelButtonHolder.transform.GetChild(levelSet).GetChild(levelInSet).GetChild(0).gameObject.SetActive(false);
                    // set the image to the image from playerInfo
                    LevelButtonHolder.transform.GetChild(levelSet).GetChild(levelInSet).GetChild(1).GetComponent<Image>().sprite = playerInfo.levels[currentLevel].LockedSprite;
                    // Enable the required starsText
                    LevelButtonHolder.transform.GetChild(levelSet).GetChild(levelInSet).GetChild(2).gameObject.SetActive(true);
                    // Set the value of the required stars
                    LevelButtonHolder.transform.GetChild(levelSet).GetChild(levelInSet).GetChild(2).GetComponent<Text>().text = playerInfo.levels[currentLevel].starsNeesdedToUnlock.ToString() + " stars\nneeded";
                }
                currentLevel++;
            }
        }
        // Hide the required stars text of the last level in the last level set
        LevelButtonHolder.transform.GetChild(levelSets.Length-1).GetChild(5).GetChild(2).gameObject.SetActive(false);
        // Hides every page, then shows only the current one; levelSetIndex is 0 here, so the first
        // page shows.
        for(int i = 0;i< levelSets.Length;i++)
        {
            levelSets[i].SetActive(false);
        }
        levelSets[levelSetIndex].SetActive(true);
        // Show corresponding panel to first show level selection disable other panels;
        levelSelectionPanel.SetActive(true);
        playerSelectionPanel.SetActive(false);
        loadingPanel.SetActive(false);
        BuyMoneyPanel.SetActive(false);
    }

    /// <summary>
    /// levelNo comes from the button. A locked level only plays the click, and the screen stays on
    /// level selection.
    /// </summary>
    public void LevelSelected(int levelNo)
    {
        PlaySound("Button");
        if (Scores.Instance.settings.IsLevelUnlocked[levelNo])
        {
            // Load Level that has number and name same as levelNo
            LoadingLevelIndex = levelNo;
            playerInfo.currentLevel = levelNo;
            levelSelectionPanel.SetActive(false);
            playerSelectionPanel.SetActive(true);
        }
    }
    /// <summary>
    /// Leaves this screen by loading the "Menu" scene.
    /// </summary>
    public void LevelSelectionBack()
    {
        PlaySound("Button");
        SceneManager.LoadScene("Menu");
    }
    /// <summary>
    /// The bounds check keeps levelSetIndex below levelSets.Length. HandleUI also disables the
    /// arrow buttons at either end.
    /// </summary>
    public void LevelSelectionNext()
    {
        PlaySound("Button");
        if (levelSetIndex < levelSets.Length - 1)
        {
            levelSets[levelSetIndex].SetActive(false);
            levelSetIndex++;
            levelSets[levelSetIndex].SetActive(true);
        }
    }
    /// <summary>
    /// Mirrors LevelSelectionNext; the check keeps the index from going below 0.
    /// </summary>
    public void LevelSelectionPrev()
    {
        PlaySound("Button");
        if (levelSetIndex >= 1)
        {
            levelSets[levelSetIndex].SetActive(false);
            levelSetIndex--;
            levelSets[levelSetIndex].SetActive(true);
        }
    }
    /// <summary>
    /// Invoke finds LoadLevel by its name string after 0.5 s. The "Play" sound runs through
    /// AudioManager, which LoadLevel destroys, so the delay gives the sound half a second first.
    /// </summary>
    public void PlayerSelectionStart()
    {
        PlaySound("Play");
        Invoke("LoadLevel",0.5f);
    }

    void LoadLevel()
    {
        // The integer Random.Range excludes its maximum, so index is always a valid position in
        // loadingMessages.
        int index = Random.Range(0, loadingMessages.Length);
        loadingPanel.SetActive(true);
        loadingMessageText.text = loadingMessages[index];
        // Destroying the AudioManager's game object stops the menu audio before the level scene
        // arrives.
        Destroy(AudioManager.instance.gameObject);
        StartCoroutine(LoadAsynchronously());
    }
    IEnumerator LoadAsynchronously()
    {
        // The scene name is "Level" plus the chosen number, for example 7 gives "Level7". The loop
        // yields once per frame until the load reports done.
        AsyncOperation operation = SceneManager.LoadSceneAsync("Level" + LoadingLevelIndex);
        while(!operation.isDone)
        {
            // calculate the progress
            float progress = Mathf.Clamp01(operation.progress);

            loadingIndicator.transform.localScale = new Vector3(progress, 1, 1);
            // Progress is shown as a whole percent; for example, 0.456 shows "46%".
            loadingText.text = Mathf.RoundToInt((progress * 100)) + "%";

            yield return null;
        }
    }

    /// <summary>
    /// Returns to level selection. LoadingLevelIndex keeps the last choice until another level is
    /// picked.
    /// </summary>
    public void PlayerSelectionBack()
    {
        PlaySound("Button");
        playerSelectionPanel.SetActive(false);
        levelSelectionPanel.SetActive(true);
    }

    /// <summary>
    /// The count &lt; 5 check comes first so that &amp;&amp; skips reading requiredMoney[5] once
    /// maxed. The cost is read at the pre-increment count, so money is taken before the count goes
    /// up. For example, count 2, cost 500 and money 800 leave money 300 and count 3. A maxed
    /// upgrade also falls to the else branch.
    /// </summary>
    public void SpeedUp()
    {
        if (Scores.Instance)
        {
            if (Scores.Instance.settings.speedUpgrade < 5&& Scores.Instance.settings.money >= speedUpgrade.requiredMoney[Scores.Instance.settings.speedUpgrade])
            {
                PlaySound("PowerUp");
                Scores.Instance.settings.money -= speedUpgrade.requiredMoney[Scores.Instance.settings.speedUpgrade];
                Scores.Instance.settings.speedUpgrade++;
                Scores.Instance.Save();
            }
            else
            {
                PlaySound("Button");
                Debug.Log("Need more money for speed up ");
                BuyMoneyPanel.SetActive(true);
                // The prompt text is found at panel child 0, child 0, which must carry a Text
                // component.
                BuyMoneyPanel.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Don't have enough coin\nDo you want to buy 50000 coins for $1";
            }
        }else
        {
            Debug.Log("Scores class not found");
        }

    }

    /// <summary>
    /// Same flow as SpeedUp for attack, with the sound played after the purchase instead of before.
    /// </summary>
    public void AttackUp()
    {
        if (Scores.Instance)
        {
            if (Scores.Instance.settings.attackUpgrade < 5 && Scores.Instance.settings.money >= attackUpgrade.requiredMoney[Scores.Instance.settings.attackUpgrade])
            {
                Scores.Instance.settings.money -= attackUpgrade.requiredMoney[Scores.Instance.settings.attackUpgrade];
                Scores.Instance.settings.attackUpgrade++;
                PlaySound("PowerUp");
                Scores.Instance.Save();
            }
            else
            {
                PlaySound("Button");
                BuyMoneyPanel.SetActive(true);
                BuyMoneyPanel.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Don't have enough coin\nDo you want to buy 50000 coins for $1";
                Debug.Log("Need more money attack up ");
            }
        }else
        {
            Debug.Log("Scores class not found");
        }
    }

    /// <summary>
    /// Same flow as AttackUp, applied to healthUpgrade and its own price table.
    /// </summary>
    public void HealthUp()
    {
        if (Scores.Instance)
        {
            if (Scores.Instance.settings.healthUpgrade < 5 && Scores.Instance.settings.money >= healthUpgrade.requiredMoney[Scores.Instance.settings.healthUpgrade])
            {
                Scores.Instance.settings.money -= healthUpgrade.requiredMoney[Scores.Instance.settings.healthUpgrade];
                Scores.Instance.settings.healthUpgrade++;
                PlaySound("PowerUp");
                Scores.Instance.Save();
            }
            else
            {
                PlaySound("Button");
                BuyMoneyPanel.SetActive(true);
                BuyMoneyPanel.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Don't have enough coin\nDo you want to buy 50000 coins for $1";
                Debug.Log("Need more money for health up");

            }

        }else
        {
            Debug.Log("Scores class not found");
        }
    }

    /// <summary>
    /// Same flow as AttackUp, applied to shootrangeUpgrade and its own price table.
    /// </summary>
    public void ShootRangeUp()
    {
        if (Scores.Instance)
        {
            if (Scores.Instance.settings.shootrangeUpgrade < 5 && Scores.Instance.settings.money >= shootRangeUpgrade.requiredMoney[Scores.Instance.settings.shootrangeUpgrade])
            {
                Scores.Instance.settings.money -= shootRangeUpgrade.requiredMoney[Scores.Instance.settings.shootrangeUpgrade];
                Scores.Instance.settings.shootrangeUpgrade++;
                PlaySound("PowerUp");
                Scores.Instance.Save();
            }
            else
            {
                PlaySound("Button");
                BuyMoneyPanel.SetActive(true);
                BuyMoneyPanel.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Don't have enough coin\nDo you want to buy 50000 coins for $1";
                Debug.Log("Need more money for shoot range up");
            }
        }else
        {
            Debug.Log("Scores class not found");
        }
    }
    /// <summary>
    /// Called every frame from Update and rebuilds all of this screen's changing UI from
    /// Scores.Instance.settings.
    /// </summary>
    public void HandleUI()
    {
        moneyText.text = " : " + Scores.Instance.settings.money;
        gemText.text = " : " + Scores.Instance.settings.gem;
        starText.text = " : " + Scores.Instance.settings.totalStars;
        // Handle The bar animation
        speedBar.transform.localScale = new Vector3(speedScale, 1, 1);
        healthBar.transform.localScale = new Vector3(healthScale, 1, 1);
        attackBar.transform.localScale = new Vector3(attackScale, 1, 1);
        shootRangeBar.transform.localScale = new Vector3(shootRangeScale, 1, 1);
        // For example, upgrade count 2 gives a target of 3 * 0.1667 = 0.5001.
        currentSpeedScale = (Scores.Instance.settings.speedUpgrade+1)*(16.67f/100.0f);
        currentHealthScale = (Scores.Instance.settings.healthUpgrade + 1) * (16.67f / 100.0f);
        currentShootRangeScale = (Scores.Instance.settings.shootrangeUpgrade + 1) * (16.67f / 100.0f);
        currentAttackScale = (Scores.Instance.settings.attackUpgrade + 1) * (16.67f / 100.0f);
        // handle arrow animations
        if (levelSetIndex == levelSets.Length - 1)
        {
            levelNextButton.interactable = false;
        }
        else
        {
            levelNextButton.interactable = true;
        }
        if(levelSetIndex == 0)
        {
            levelPrevButton.interactable = false;
        }else
        {
            levelPrevButton.interactable = true;
        }
        // Each bar grows at 0.5 per second until it reaches its target, so one upgrade step of
        // 0.1667 takes about a third of a second. A bar can pass its target by up to one frame's
        // step, and it never shrinks here.
        if(speedScale < currentSpeedScale)
        {
            speedScale += Time.deltaTime * 0.5f;
        }
        if (healthScale < currentHealthScale)
        {
            healthScale += Time.deltaTime * 0.5f;
        }

        if (shootRangeScale < currentShootRangeScale)
        {
            shootRangeScale += Time.deltaTime * 0.5f;
        }
        if(attackScale < currentAttackScale)
        {
            attackScale += Time.deltaTime * 0.5f;
        }
        // Handle speed UI
        if (Scores.Instance.settings.speedUpgrade < 5) // if speed is not maxed
        {
            // if enough money for upgrade for speed or not
            speedMoneyText.text = Scores.Instance.settings.money + " / " + speedUpgrade.requiredMoney[Scores.Instance.settings.speedUpgrade].ToString();
            if (Scores.Instance.settings.money < speedUpgrade.requiredMoney[Scores.Instance.settings.speedUpgrade])
            {
                speedMoneyText.color = Color.red;
                speedUpButton.GetComponent<Animator>().SetBool("ready", false);
            }
            else
            {
                speedMoneyText.color = Color.green;

                speedUpButton.GetComponent<Animator>().SetBool("ready", true);

            }
            speedUpButton.interactable = true;
        }else // disable button and don't show the upgrade price
        {
            speedMoneyText.text = "Full";
            speedUpButton.interactable = false;
            speedMoneyText.color = Color.green;
            speedUpButton.GetComponent<Animator>().SetBool("ready", false);
        }

        // Handle health UI
        if (Scores.Instance.settings.healthUpgrade < 5) // if health is not maxed
        {
            // if enough money for upgrade for health or not
            healthMoneyText.text = Scores.Instance.settings.money + " / " + healthUpgrade.requiredMoney[Scores.Instance.settings.healthUpgrade].ToString();

            // Same affordability test as speed, using the health price table.
            if (Scores.Instance.settings.money < healthUpgrade.requiredMoney[Scores.Instance.settings.healthUpgrade])
            {
                healthMoneyText.color = Color.red;

                healthUpButton.GetComponent<Animator>().SetBool("ready", false);
            }
            else
            {
                healthMoneyText.color = Color.green;

                healthUpButton.GetComponent<Animator>().SetBool("ready", true);
            }
            healthUpButton.interactable = true;
        }else
        {
            healthMoneyText.text = "Full";
            healthUpButton.interactable = false;
            healthMoneyText.color = Color.green;
            healthUpButton.GetComponent<Animator>().SetBool("ready", false);
        }

        // Handle attack UI
        if (Scores.Instance.settings.attackUpgrade < 5) // if attack is not maxed
        {
            // if enough money for upgrade for attack or not
            attackMoneyText.text = Scores.Instance.settings.money + " / " + attackUpgrade.requiredMoney[Scores.Instance.settings.attackUpgrade].ToString();

            // Same affordability test as speed, using the attack price table.
            if (Scores.Instance.settings.money < attackUpgrade.requiredMoney[Scores.Instance.settings.attackUpgrade])
            {
                attackMoneyText.color = Color.red;

                attackUpButton.GetComponent<Animator>().SetBool("ready", false);
            }
            else
            {
                attackMoneyText.color = Color.green;

                attackUpButton.GetComponent<Animator>().SetBool("ready", true);

            }
            attackUpButton.interactable = true;
        }
        else
        {
            attackMoneyText.text = "Full";
            attackUpButton.interactable = false;
            attackMoneyText.color = Color.green;
            attackUpButton.GetComponent<Animator>().SetBool("ready", false);
        }

        if (Scores.Instance.settings.shootrangeUpgrade < 5) // if shootRange is not maxed 
        {
            // if enough money for upgrade for Shoot range or not
            shootRangeText.text = Scores.Instance.settings.money + " / " + shootRangeUpgrade.requiredMoney[Scores.Instance.settings.shootrangeUpgrade].ToString();

            // Same affordability test as speed, using the shoot-range price table.
            if (Scores.Instance.settings.money < shootRangeUpgrade.requiredMoney[Scores.Instance.settings.shootrangeUpgrade])
            {
                shootRangeText.color = Color.red;

                shootRangeUpButton.GetComponent<Animator>().SetBool("ready", false);
            }
            else
            {
                shootRangeText.color = Color.green;

                shootRangeUpButton.GetComponent<Animator>().SetBool("ready", true);

            }
            shootRangeUpButton.interactable = true;
        }
        else // disable the button and just show that it is full
        {
            shootRangeText.text = "Full";
            shootRangeUpButton.interactable = false;
            shootRangeText.color = Color.green;
            shootRangeUpButton.GetComponent<Animator>().SetBool("ready", false);
        }
    }

    // Method to play sounds given name;
    public void PlaySound(string name)
    {
        // Sounds play only when Scores.Instance exists and its sound setting is on; otherwise the
        // call does nothing beyond a log.
        if (Scores.Instance)
        {
            if (Scores.Instance.settings.sound)
            {
                AudioManager.instance.Play(name);
            }
        }
        else
        {
            Debug.Log("Scores class not found");
        }
    }
    /// <summary>
    /// Closes the prompt opened by a failed upgrade without changing any stored values.
    /// </summary>
    public void BuyMoneyBackPressed()
    {
        BuyMoneyPanel.SetActive(false);
    }
    /// <summary>
    /// Hands the purchase to IAPManager. HandleUI shows any new balance on the next frame.
    /// </summary>
    public void BuyMoney()
    {
        IAPManager.Instance.BuyGold();
    }
}
