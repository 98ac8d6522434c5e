/*
 * Runs the tutorial level. Awake publishes the component as Instance. Start caps the frame rate,
 * hides the tutorial highlights, finds the player and the star, time and money UI, and starts the
 * Tutorial coroutine. Tutorial walks the objective sets in a fixed order: it shows each set's text
 * through Dialog and waits for a passed flag, a dead character or a crouching character before
 * moving on, then sets missionCompleted if the player still has health. While gameStarted is true,
 * Update turns taps into enemy targeting or move orders and polls for a win or a loss, and
 * FixedUpdate advances the timer that sets stars and gold. Most UI button handlers clear canMove
 * for half a second, which blocks CheckHit for that time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class TutorialScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened TutorialScript is the one Instance returns.
    /// </summary>
    private static TutorialScript instance;
    [SerializeField] private string LevelName;
    public static TutorialScript Instance { get { return instance; } }
    /// <summary>
    /// gameStarted gates tap handling, the win and loss checks and the timer. When ignorePlayer is
    /// true, Update only re-applies the frame rate.
    /// </summary>
    public bool gameStarted, ignorePlayer;
    
    /// <summary>
    /// Set true together on the first tap on an enemy. Attack reads enemySelected to choose between
    /// attacking and the "selectsomeone" clip.
    /// </summary>
    public bool EnemyClicked;
    public bool enemySelected;
    public CharacterStates selectedUnit, currentEnemy;
    public int playerTeam;
    public GameObject mainPanel, gameOverPanel, gameCompletePanel, pausePanel, touchIndicator, cameraMover;
    [SerializeField] private GameObject tutorialText;
    /// <summary>
    /// doubleClick stays true for 0.5 seconds after a ground tap, and a ground tap in that window
    /// becomes a move order. While overUIElement is true, Update skips selection and the win and
    /// loss checks.
    /// </summary>
    public bool doubleClick, overUIElement;
    
    [SerializeField] public Objectives[] tutorialSets;
    public Sprite[] StanceButtonSprite, CameraButtonSprite;
    public Image StanceButtonImage, cameraButtonImage;
    [SerializeField] private Image playerUpperImage;
    [SerializeField] private Sprite[] playerUpperSprite;
    [HideInInspector] public GameObject checkPointReachEffect;
    public Animator attackAnimator, stanceAnimator;
    public bool ShowFieldOfView;
    [SerializeField] bool missionCompleted, missionFailed;
    /// <summary>
    /// Times are in seconds. CalculateStars tests threeStarTime before twoStarTime, so
    /// threeStarTime should be the smaller limit.
    /// </summary>
    [SerializeField] private float levelPlayerTime, threeStarTime, twoStarTime;
    private int numberOfStars, currentMoney;
    [SerializeField] private GameObject[] Stars;
    private int currentStar;
    /// <summary>
    /// Only Tutorial advances this index, one step at a time, starting from whatever value is set
    /// in the inspector.
    /// </summary>
    public int currentObjectiveIndex;
    private Text moneyText, gameCompleteTimeText;
    private GameObject thirdStar, secondStar;

    private GameObject BonusHolder, playerInfoStars;
    private LayerMask layer;
    int min, sec;
    string minParse,  secParse;
    float tmp;
    public PlayerInfo playerInfo;
    public LevelInfo levelInfo;
    public int frameRate;
    public bool[] checkPoints;
    public bool canMove = true;
    /// <summary>
    /// Cached 0.5 second wait that every WaitForNextInput call shares.
    /// </summary>
    WaitForSeconds wait = new WaitForSeconds(0.5f);

    private void Awake()
    {
        canTalk = true;
        instance = this;
    }
    void Start()
    {
        // Unity ignores targetFrameRate while vSync is on, so vSync is turned off first.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = frameRate;
        // GameObject.Find returns only active objects, so the effect must be active when the scene
        // loads. It is hidden immediately afterwards.
        checkPointReachEffect = GameObject.Find("Checkpoint_reach_effect");
        checkPointReachEffect.SetActive(false);

        // Clip names indexed by the random ranges below: 0 to 2 for move orders, 3 and 4 for
        // crouching, 5 for getting up, 6 on death, 7 and 8 when attacking.
        voices = new string[9];
        voices[0] = "player1";
        voices[1] = "player2";
        voices[2] = "player3";
        voices[3] = "playersit1";
        voices[4] = "playersit2";
        voices[5] = "playergetup";
        voices[6] = "die";
        voices[7] = "iwillkillhim";
        voices[8] = "heisdead";

        // Hides every set's highlighted object and any EnemyUI panel on it, so Tutorial can reveal
        // them one at a time. The set at index 5 is skipped. Tutorial reads that step's object for
        // crouching and never activates it, so the object keeps its scene state.
        for(int i = 0; i < tutorialSets.Length; i++)
        {
            if(i == 5) { continue; }
            // Each set other than index 5 needs a HighlightedObject here, or the GetComponent call
            // throws.
            if(tutorialSets[i].HighlightedObject.GetComponent<EnemyUI>())
            {
                tutorialSets[i].HighlightedObject.GetComponent<EnemyUI>().enUI.SetActive(false);
            }
            tutorialSets[i].HighlightedObject.SetActive(false);
        }

        playerInfoStars = GameObject.Find("PlayerInfoStars");

        InitializePlayer();
        StartCoroutine(Tutorial());
        gameOverPanel.SetActive(false);
        gameCompletePanel.SetActive(false);
        pausePanel.SetActive(false);
        PlaySound("Theme");
    }

    void Update()
    {
        // Re-applied every frame, so a change to frameRate in the inspector takes effect while the
        // game runs.
        if (Application.targetFrameRate != frameRate)
            Application.targetFrameRate = frameRate;

        if (ignorePlayer == false)
        {

            if (!overUIElement && gameStarted) { HandleSelection(); CheckWin(); CheckGameOver(); }
            // Hidden while paused, as PausePressed leaves it.
            mainPanel.SetActive(selectedUnit && !pausePanel.activeSelf);
            // Looked up on first use. Child 1 is the third-star icon and child 0 the second-star
            // icon.
            if (thirdStar == null)
            {
                thirdStar = playerInfoStars.transform.GetChild(1).gameObject;
            }
            if (secondStar == null)
            {
                secondStar = playerInfoStars.transform.GetChild(0).gameObject;
            }
            // Icons are turned off once the running time passes each limit and are never turned
            // back on.
            if (levelPlayerTime > threeStarTime)
            {
                if (thirdStar.activeSelf) { thirdStar.SetActive(false); }
            }
            if (levelPlayerTime > twoStarTime)
            {
                if (secondStar.activeSelf) { secondStar.SetActive(false); }
            }
            
            // Called every frame, so selectedUnit must never be null here.
            StanceButtonImageHandler();
        }
    }

    private void FixedUpdate()
    {
        CalculateGameplayTime();
    }

    void HandleSelection()
    {
        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Casts 100 units from the touch point and hits only layers 9 and 11.
            if (Physics.Raycast(ray, out RaycastHit hit, 100, 1 << 9 | 1 << 11))
            {
                if(canMove)
                    CheckHit(hit);
                
            }
            
                
        }
        
    }

    void CheckHit(RaycastHit hit)
    {
        if (hit.transform.GetComponent<CharacterStates>())
        {
            CharacterStates tappedUnit = hit.transform.GetComponent<CharacterStates>();
            // Taps on units of the player's own team are ignored.
            if (tappedUnit.team == playerTeam)
            {
                return;
            }
            else
            {
                // Targeting needs a selected unit. Otherwise the tap is only logged.
                if (!selectedUnit)
                {
                    Debug.Log("nothings selected");
                }
                else
                {
                    enemySelected = EnemyClicked = true;
                    // Clears the selection flag on the previous target, taken from PlayerControl
                    // first and from currentEnemy otherwise, before marking the new one. This way
                    // only the current target carries thisEnemySelected.
                    if (selectedUnit.GetComponent<PlayerControl>().enemy) { selectedUnit.GetComponent<PlayerControl>().enemy.thisEnemySelected = false; }
                    else if (currentEnemy) { currentEnemy.thisEnemySelected = false; }
                    selectedUnit.GetComponent<PlayerControl>().enemy = hit.transform.GetComponent<CharacterStates>();
                    selectedUnit.GetComponent<PlayerControl>().enemy.thisEnemySelected = true;
                    currentEnemy = selectedUnit.GetComponent<PlayerControl>().enemy;
                    selectedUnit.GetComponent<PlayerShootScript>().enemy = hit.transform.GetComponent<CharacterStates>();
                }
            }
        }
        else if (selectedUnit)
        {
            // Example: the first ground tap sets doubleClick and starts the 0.5 second reset. A
            // second tap 0.3 seconds later finds it true and moves the unit to the hit point. A
            // crouching unit keeps its stance and is not made to run.
            if (doubleClick)
            {
                if (!selectedUnit.crouch)
                {
                    selectedUnit.alert = true;
                    selectedUnit.run = true;
                }

                // The upper bound is exclusive, so this picks clip 0, 1 or 2.
                int randomNumber = Random.Range(0,3);
                if(canTalk)
                PlaySound(voices[randomNumber]);
                selectedUnit.attack = false;
                touchIndicator.transform.position = hit.point;
                touchIndicator.SetActive(true);
                selectedUnit.MoveToPosition(hit.point);
            }
            else
            {
                doubleClick = true;
                // Started by name, so every first tap starts its own timer.
                StartCoroutine("closeDoubleClick");
            }
        }
    }

    private IEnumerator closeDoubleClick() {
        yield return new WaitForSeconds(0.5f);
        doubleClick = false;
    }

    void InitializePlayer()
    {
        // Needs an object tagged Player that has CharacterStates. That unit stays the selected
        // unit for the whole level.
        selectedUnit = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterStates>();
        selectedUnit.selected = true;
        selectedUnit.alert = true;
        // Fills the first three entries of Stars from StarHolder's first three children, so the
        // array must hold at least three entries.
        Stars[0] = GameObject.Find("StarHolder").transform.GetChild(0).gameObject;
        Stars[1] = GameObject.Find("StarHolder").transform.GetChild(1).gameObject;
        Stars[2] = GameObject.Find("StarHolder").transform.GetChild(2).gameObject;
        moneyText = GameObject.Find("MoneyText").GetComponent<Text>();
        BonusHolder = GameObject.Find("BonusHolder");
        gameCompleteTimeText = GameObject.Find("TimeText").GetComponent<Text>();
        for (int i = 0; i < 3; i++)
            Stars[i].SetActive(false);
    }

    public void ChangeStance()
    {
        if (selectedUnit && gameStarted)
        {
            // Blocks tap handling for 0.5 seconds and stops any move or run in progress before the
            // stance flips.
            canMove = false;
            selectedUnit.plControl.moveToPosition = false;
            selectedUnit.plControl.run = false;
            selectedUnit.run = false;
            // Runs before selectedUnit.ChangeStance, so StanceVoice sees the stance held before
            // the change.
            StanceVoice();

            selectedUnit.ChangeStance();
            StartCoroutine(WaitForNextInput());

        }
    }

    public void StanceVoice()
    {
        if(canTalk)
        {
                // A crouching unit plays the getting-up clip (5). A standing unit plays clip 3 or
                // 4.
                if (selectedUnit.crouch) { PlaySound(voices[5]); }
                else
                {
                    int rand = Random.Range(3, 5);
                    PlaySound(voices[rand]);
                }
            // Blocks further voice lines for 1.5 seconds.
            StartCoroutine(WaitforEndVoice());
        }    
    }


    IEnumerator WaitForNextInput()
    {
        yield return wait;

        canMove = true;
    }

    void  StanceButtonImageHandler()
    {
        // Index 1 of each sprite array is the crouching picture and index 0 the standing one.
        if (selectedUnit.crouch) { StanceButtonImage.sprite = StanceButtonSprite[1];
            playerUpperImage.sprite = playerUpperSprite[1];
        }
        else { StanceButtonImage.sprite = StanceButtonSprite[0];
            playerUpperImage.sprite = playerUpperSprite[0];
        }
    }

    private string[] voices;
    bool canTalk;
    public void Attack()
    {
        if (selectedUnit && gameStarted)
        {

            // A dead unit returns early and does not block taps.
            if (selectedUnit.dead)
            {
                return;
            }
            canMove = false;
            if (enemySelected == true)
            {
                
                // Picks clip 7 or 8.
                int rand = Random.Range(7, 9);

                if (canTalk)
                {
                    PlaySound(voices[rand]);
                    StartCoroutine(WaitforEndVoice());
                }
                selectedUnit.attack = true;
            }
            else
            {
                // This prompt plays even while canTalk is false.
                PlaySound("selectsomeone");
                Debug.Log("No enemy selected");
            }
            // Taps are blocked for 0.5 seconds whether or not an attack was ordered.
            StartCoroutine(WaitForNextInput());

        }
        else
        {
            Debug.Log("No unit selected");
        }

    }

    /// <summary>
    /// Each step advances currentObjectiveIndex, shows the new set's text and waits. Steps 3, 5, 6,
    /// 8 and 9, counted from the starting index, wait on a CharacterStates flag (dead, or crouch
    /// for step 5). The remaining steps wait for objectivePassed to be set outside this method. Ten
    /// consecutive sets from the starting index must exist.
    /// </summary>
    IEnumerator Tutorial()
    {
        
        // The text of the first step appears only after the highlight has been visible for half a
        // second.
        tutorialSets[currentObjectiveIndex].HighlightedObject.SetActive(true);
        
        yield return new WaitForSeconds(.5f);
        StartCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        yield return new WaitUntil(() => tutorialSets[currentObjectiveIndex].objectivePassed == true);
        StopCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        currentObjectiveIndex++;
        StopCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        StartCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        tutorialSets[currentObjectiveIndex].HighlightedObject.SetActive(true);
        
        yield return new WaitUntil(() => tutorialSets[currentObjectiveIndex].objectivePassed == true);
        StopCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        currentObjectiveIndex++;
        StopCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        StartCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        tutorialSets[currentObjectiveIndex].HighlightedObject.SetActive(true);
        yield return new WaitUntil(() => tutorialSets[currentObjectiveIndex].objectivePassed == true);
        StopCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        currentObjectiveIndex++;
        StopCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        StartCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        tutorialSets[currentObjectiveIndex].HighlightedObject.SetActive(true);
        // This step's highlighted object must carry CharacterStates. The attack button animates
        // until that character dies, and the step then lingers for 6 more seconds.
        CharacterStates chars = tutorialSets[currentObjectiveIndex].HighlightedObject.GetComponent<CharacterStates>();
        attackAnimator.SetBool("Highlight", true);
        yield return new WaitUntil(() => chars.dead == true);
        attackAnimator.SetBool("Highlight", false);
        yield return new WaitForSeconds(6f);
        tutorialSets[currentObjectiveIndex].objectivePassed = true;
        StopCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        currentObjectiveIndex++;
        StopCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        StartCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        tutorialSets[currentObjectiveIndex].HighlightedObject.SetActive(true);
        yield return new WaitUntil(() => tutorialSets[currentObjectiveIndex].objectivePassed == true);
        StopCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        currentObjectiveIndex++;
        StopCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        StartCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        chars = tutorialSets[currentObjectiveIndex].HighlightedObject.GetComponent<CharacterStates>();
        stanceAnimator.SetBool("Highlight", true);
        // Waits until the highlighted character is crouching, while the stance button is animated.
        yield return new WaitUntil(() => chars.crouch == true);
        stanceAnimator.SetBool("Highlight", false);
        StopCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        tutorialSets[currentObjectiveIndex].objectivePassed = true;
        currentObjectiveIndex++;
        StopCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        StartCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        tutorialSets[currentObjectiveIndex].HighlightedObject.SetActive(true);
        chars = tutorialSets[currentObjectiveIndex].HighlightedObject.GetComponent<CharacterStates>();
        yield return new WaitUntil(() => chars.dead == true);
        yield return new WaitForSeconds(6f);
        StopCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        currentObjectiveIndex++;
        StopCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        StartCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        tutorialSets[currentObjectiveIndex].HighlightedObject.SetActive(true);
        yield return new WaitUntil(() => tutorialSets[currentObjectiveIndex].objectivePassed == true);
        StopCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        currentObjectiveIndex++;
        StopCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        StartCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        tutorialSets[currentObjectiveIndex].HighlightedObject.SetActive(true);
        // The following set's object is shown early, so both characters are present during this
        // step.
        tutorialSets[currentObjectiveIndex + 1].HighlightedObject.SetActive(true);
        chars = tutorialSets[currentObjectiveIndex].HighlightedObject.GetComponent<CharacterStates>();
        
        yield return new WaitUntil(() => chars.dead == true);
        tutorialSets[currentObjectiveIndex].objectivePassed = true;
        StopCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        currentObjectiveIndex++;
        StopCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        StartCoroutine(Dialog.Instance.DisplayString(tutorialSets[currentObjectiveIndex].objectiveText));
        // A destroyed object compares equal to null in Unity, so an already removed final target
        // passes the step without waiting.
        if (tutorialSets[currentObjectiveIndex].HighlightedObject == null)
        {
            tutorialSets[currentObjectiveIndex].objectivePassed = true;
        }
        else
        {
            tutorialSets[currentObjectiveIndex].HighlightedObject.SetActive(true);
            chars = tutorialSets[currentObjectiveIndex].HighlightedObject.GetComponent<CharacterStates>();
            yield return new WaitUntil(() => chars.dead == true);
            tutorialSets[currentObjectiveIndex].objectivePassed = true;
        }

        // The mission is won only if the player is alive when the last step ends. Otherwise
        // CheckGameOver has already reported the loss.
        if(selectedUnit.health > 0)
        {
            missionCompleted = true;
        }
        tutorialText.SetActive(false);
    }

    public void MainMenuPressed()
    {
        // Pausing leaves timeScale at 0, and loading a scene does not reset it.
        Time.timeScale = 1;
        SceneManager.LoadScene("Menu");
    }

    public void RestartPressed()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Level0");
    }

    public void NextPressed()
    {
        SceneManager.LoadScene("LevelMenu");
    }

    public void PausePressed()
    {
        mainPanel.SetActive(false);
        pausePanel.SetActive(true);
        gameStarted = false;
        // A timeScale of 0 also stops FixedUpdate and every WaitForSeconds coroutine until
        // ResumePressed.
        Time.timeScale = 0;
    }

    public void ResumePressed()
    {
        canMove = false;
        mainPanel.SetActive(true);
        pausePanel.SetActive(false);
        // A won or lost mission stays finished, so its checks do not run again.
        gameStarted = !missionCompleted && !missionFailed;
        Time.timeScale = 1;
        // Blocks taps briefly after resuming.
        StartCoroutine(WaitForNextInput());
    }

    public void EyePressed()
    {
        canMove = false;

        ShowFieldOfView = true;
        // Field of view switches off 10 seconds of scaled time after the press.
        Invoke("DisableFieldofView", 10);
        StartCoroutine(WaitForNextInput());
    }

    void DisableFieldofView()
    {
        ShowFieldOfView = false;
    }

    void CheckWin()
    {
        // Runs once: clearing gameStarted stops the timer and prevents a second call.
        if (gameStarted && missionCompleted == true)
        {
            gameStarted = false;
            CalculateStars();
            StartCoroutine(ShowGameComplete());
        }
    }

    void CheckGameOver()
    {
        // Sets missionFailed so that ResumePressed does not restart the checks. The game-over
        // panel appears after 4 seconds.
        if (selectedUnit.health <= 0 && gameStarted)
        {
            PlaySound(voices[6]);
            Debug.Log(voices[6]);
            gameStarted = false;
            missionFailed = true;
            tutorialText.SetActive(false);
            StartCoroutine(ShowPanel(gameOverPanel));
        }
    }

    IEnumerator ShowPanel(GameObject panel)
    {
        yield return new WaitForSeconds(4);
        panel.SetActive(true);
    }

    IEnumerator ShowGameComplete()
    {
        // Panel after 4 seconds, star and gold 1.5 seconds later. CalculateStars must already have
        // set currentStar and currentMoney.
        yield return new WaitForSeconds(4);
        gameCompletePanel.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        ShowStar();
        CountMoney();
    }

    void CalculateStars()
    {
        // Limits are strict. Example with threeStarTime 60 and twoStarTime 120: a finish at 90
        // seconds gives 2 stars and 2000 gold, and a finish at exactly 60 also gives 2 stars.
        if (levelPlayerTime < threeStarTime)
        {
            currentStar = 3;
            currentMoney = 3000;
        }
        else if (levelPlayerTime < twoStarTime)
        {
            currentStar = 2;
            currentMoney = 2000;

        }
        else
        {
            currentStar = 1;
            currentMoney = 1000;
        }
        // Without Scores nothing is saved, but currentStar and currentMoney are still set for the
        // complete panel.
        if (Scores.Instance)
        {
            if(currentStar > Scores.Instance.settings.Stars[playerInfo.currentLevel])
            {
                // Adds the improvement, as GameManager does; adding the whole new rating opened levels early.
                Scores.Instance.settings.totalStars = Scores.Instance.settings.totalStars + currentStar - Scores.Instance.settings.Stars[playerInfo.currentLevel];
                // Example: a level saved at 1 star and finished now at 3 stars raises totalStars
                // by 2 and stores 3. A lower result leaves both unchanged.
                Scores.Instance.settings.Stars[playerInfo.currentLevel] = currentStar;
            }
            // Gold is added on every completion, even when the star rating does not improve.
            Scores.Instance.settings.money = Scores.Instance.settings.money + currentMoney;
            Scores.Instance.Save();
        }


    }



    public void ShowStar()
    {
        // currentStar is 1 to 3, so this activates exactly one of the three star objects, the one
        // matching the rating.
        Stars[currentStar - 1].SetActive(true);
    }

    void CalculateGameplayTime()
    {
        if (gameStarted)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step. Example: 75.4 seconds
            // gives min 1 and sec 15, shown as "01 : 15".
            levelPlayerTime += Time.deltaTime;
            // The cast to int happens before the division, so this is whole-minute integer
            // division.
            min = (int)levelPlayerTime / 60;
            minParse = (min < 10) ? "0" : "";
            sec = (int)levelPlayerTime % 60;
            secParse = (sec < 10) ? "0" : "";
            playerInfoStars.transform.GetChild(2).GetComponent<Text>().text = minParse + min.ToString() + " : " + secParse + sec.ToString();
        }

    }

    void CountMoney()
    {
        BonusHolder.SetActive(true);
        moneyText.text = "Gold : " + currentMoney;
        // Reuses the last values CalculateGameplayTime formatted. The timer stopped when
        // gameStarted was cleared, so this shows the finish time.
        gameCompleteTimeText.text = "Time : " + minParse + min.ToString() + " : " + secParse + sec.ToString();
    }
    IEnumerator WaitforEndVoice()
    {
        // While false, the voice lines in StanceVoice, Attack and move orders are skipped.
        canTalk = false;
        yield return new WaitForSeconds(1.5f);
        canTalk = true;

    }

    void PlaySound(string name)
    {
        // Silent when there is no Scores instance or when the saved sound setting is off.
        if (Scores.Instance)
        {
            if (Scores.Instance.settings.sound)
            {
                AudioManager.instance.Play(name);
            }
        }
    }
}
