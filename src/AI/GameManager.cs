/*
 * Runs a single mission level. In Awake it becomes the shared instance, and in Start it applies
 * saved upgrades to the Player-tagged unit and plays the objective texts. Then, on each frame
 * while gameStarted is true, it turns taps into move or target orders and checks for failure
 * before victory. UI buttons call the public methods for stance, attack, pause, restart and
 * revive, and several of them clear canMove and restore it half a second later through
 * WaitForNextInput. Mission progress lives in public counters that CheckWin and CheckGameOver
 * compare against LevelInfo targets, and rewards and stars are written to Scores when an instance
 * exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace AI
{
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// While false, Update skips selection, input, timers and the win and loss checks, and
        /// pauses the theme. ShowObjectives, pausing, and finishing or failing a mission all clear
        /// it.
        /// </summary>
        public bool gameStarted;
        /// <summary>
        /// The Player-tagged unit found in InitializePlayer; every order and the health check in
        /// CheckGameOver go through it.
        /// </summary>
        public CharacterStates selectedUnit;
        public int playerTeam;
        /// <summary>
        /// Gate for tap orders in HandleSelection; button handlers clear it and WaitForNextInput
        /// sets it back after 0.5 s.
        /// </summary>
        public bool canMove = true;
        /// <summary>
        /// True for half a second after a tap on open ground; a second ground tap inside that
        /// window becomes the move order.
        /// </summary>
        private bool doubleClick;
        private bool overUIElement;
        /// <summary>
        /// Maximum length of the sniper raycast in SniperAttack.
        /// </summary>
        public int range = 1000;
        public GameObject cameraMover;
        private bool ignorePlayer;
        public bool EnemyClicked;
        public bool ShowFieldOfView;
        public bool enemySelected;
        public GameObject touchIndicator;
        public bool invisible;
        /// <summary>
        /// One-shot mode: while set, taps are ignored and the next Attack fires SniperAttack, which
        /// clears it.
        /// </summary>
        public bool sniper;
        private int gem;
        private int money;
        [HideInInspector]
        public CharacterStates currentEnemy;
        public GameObject Notification;
        public bool CanShowNotification;
        public bool notify;
        [SerializeField]
        private GameObject enemiesHolder;
        private float levelPlayTime;
        [SerializeField]
        private int currentMoney;
        [SerializeField]
        private int currentStar;
        [HideInInspector]
        public string[] voices;
        [SerializeField]
        private bool canTalk;
        [SerializeField]
        private PlayerInfo playerInfo;
        [SerializeField]
        private ObjectiveInfo objective;
        [SerializeField]
        private LevelInfo levelInfo;
        /// <summary>
        /// Set in Awake so other scripts can reach this manager from their own Start; if more than
        /// one exists, the last to wake wins.
        /// </summary>
        private static GameManager instance;
        public static GameManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Completion flags set by CheckWin once a counter reaches its LevelInfo target; they are
        /// never reset in this class.
        /// </summary>
        [SerializeField]
        private bool allEnemiesKilled;
        [SerializeField]
        private bool allHostageSaved;
        [SerializeField]
        private bool allCheckPointsReached;
        [SerializeField]
        public bool missionCompleted;
        [SerializeField]
        public bool missionFailed;
        [SerializeField]
        public bool targetKilled;
        /// <summary>
        /// Progress counters read each frame by CheckWin and CheckGameOver. Any KilledEnemies above
        /// zero fails a dontKillMission, and an assassination win needs it to be zero.
        /// </summary>
        public int KilledEnemies;
        public int reachedCheckPoints;
        public int savedHostage;
        public int hostageKilled;
        /// <summary>
        /// Countdown for time missions, seeded from levelInfo.totalTime in Start; reaching zero
        /// fails the mission.
        /// </summary>
        public float timer;
        public Text timeText;
        public HostageAI currentHostage;
        public Transform safePoint;
        [HideInInspector]
        public GameObject checkPointReachEffect;
        /// <summary>
        /// Cached half-second wait shared by every WaitForNextInput call instead of allocating a
        /// new one each time.
        /// </summary>
        private WaitForSeconds wait = new WaitForSeconds(.5f); 
        public bool cannotShowNotification;
        public bool attacking;
        /// <summary>
        /// Latest play time split into minutes and seconds, with zero-padding prefixes; CountMoney
        /// reuses them on the completion screen.
        /// </summary>
        private int min;
        private int sec;
        private string minParse;
        private string secParse;
        private float tmp;
        private int objectiveIndex;
        private void Awake()
        {
            canTalk = true;
            instance = this;
        }

        // Use this for initialization
        void Start()
        {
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
            // ShowObjectives clears this again before its first yield, so gameplay only starts
            // after the objective texts have run.
            gameStarted = true;
            CanShowNotification = true;
            // The checkpoint effect is looked up by name and hidden until reached; if absent, the
            // field stays null.
            checkPointReachEffect = GameObject.Find("Checkpoint_reach_effect");
            if(checkPointReachEffect)
            {
                checkPointReachEffect.SetActive(false);
            }
            if(AdManager_Admob.Instance)
            {
                AdManager_Admob.Instance.LoadInterstetial();
            }
            // Must run before the first Update, which reads selectedUnit's health in
            // CheckGameOver.
            InitializePlayer();
            StartCoroutine(ShowObjectives());
            if (levelInfo.timeMission)
            {

                timer = levelInfo.totalTime;
            }
            // Cached copies shown in the pause menu when no Scores instance exists.
            if(Scores.Instance)
            {
                money = Scores.Instance.settings.money;
                gem = Scores.Instance.settings.gem;
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (gameStarted)
            {
                if (!ignorePlayer)
                {
                    if (!overUIElement)
                    {
                        HandleSelection();
                    }
                    // Passes the unit through UnityEngine.Object's bool conversion, so the main
                    // panel shows only while a live unit is selected.
                    UIScript.Instance.ActivateMainPanel(selectedUnit);
                }
                if (!AudioManager.instance.CheckPlay("Theme"))
                {
                    AudioManager.instance.Play("Theme");
                }
                // Failure is checked first. For kill and checkpoint missions, the cleared
                // gameStarted then blocks a win in the same frame.
                CheckGameOver();
                CheckWin();
                HandleInput();
                CountTime();
                CountInvisibleTime();
            }
            else
            {
                if (AudioManager.instance.CheckPlay("Theme"))
                {
                    AudioManager.instance.Pause("Theme");
                }
            }
        }


        /// <summary>
        /// Play time accumulates in FixedUpdate, where Time.deltaTime returns the fixed step.
        /// </summary>
        void FixedUpdate()
        {
            CalculateGameplayTime();
        }

        void HandleSelection()
        {

            if (Input.GetMouseButtonUp(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // Acts on release of the left button or a touch; the ray reaches 100 units and
                // only counts while canMove is true.
                if (Physics.Raycast(ray, out hit, 100) && canMove)
                {
                    CheckHit(hit);
                }
            }
        }

        /// <summary>
        /// Without a Scores instance the prefab's own stats are kept. Each upgrade level from 0 to
        /// 5 maps to a stat, and any other value leaves that stat unchanged. Speeds rise by 0.25
        /// per level; for example, level 2 gives walk 1.5, run 3.5 and crouch 1.3.
        /// </summary>
        void InitializePlayer()
        {
            selectedUnit = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterStates>();
            selectedUnit.selected = true;
            selectedUnit.alert = true;
            if(Scores.Instance)
            {
                switch (Scores.Instance.settings.speedUpgrade)
                {
                    case 0: selectedUnit.plControl.walkSpeed = 1f;
                        selectedUnit.plControl.runSpeed = 3f;
                        selectedUnit.plControl.crouchSpeed = .8f;
                        break;
                     case 1: selectedUnit.plControl.walkSpeed = 1.25f;
                        selectedUnit.plControl.runSpeed = 3.25f;
                        selectedUnit.plControl.crouchSpeed = 1.05f;
                        break;
                     case 2: selectedUnit.plControl.walkSpeed = 1.5f;
                        selectedUnit.plControl.runSpeed = 3.5f;
                        selectedUnit.plControl.crouchSpeed = 1.3f;
                        break;
                     case 3: selectedUnit.plControl.walkSpeed = 1.75f;
                        selectedUnit.plControl.runSpeed = 3.75f;
                        selectedUnit.plControl.crouchSpeed = 1.55f;
                        break;
                     case 4: selectedUnit.plControl.walkSpeed = 2f;
                        selectedUnit.plControl.runSpeed = 4f;
                        selectedUnit.plControl.crouchSpeed = 1.8f;
                        break;
                     case 5: selectedUnit.plControl.walkSpeed = 2.25f;
                        selectedUnit.plControl.runSpeed = 4.25f;
                        selectedUnit.plControl.crouchSpeed = 2.05f;
                        break;
                }
                // Health upgrade: for example, level 3 sets MaxHealth to 300.
                switch (Scores.Instance.settings.healthUpgrade)
                {
                    case 0:
                        selectedUnit.MaxHealth = 100;
                        break;
                    case 1:
                        selectedUnit.MaxHealth = 200;
                        break;
                    case 2:
                        selectedUnit.MaxHealth = 250;
                        break;
                    case 3:
                        selectedUnit.MaxHealth = 300;
                        break;
                    case 4:
                        selectedUnit.MaxHealth = 350;
                        break;
                    case 5:
                        selectedUnit.MaxHealth = 400;
                        break;
                }
                // Attack upgrade sets ReduceAmount, from 100 at level 0 up to 400 at level 5.
                switch (Scores.Instance.settings.attackUpgrade)
                {
                    case 0:
                        selectedUnit.ReduceAmount = 100;
                        break;
                    case 1:
                        selectedUnit.ReduceAmount = 150;
                        break;
                    case 2:
                        selectedUnit.ReduceAmount = 200;
                        break;
                    case 3:
                        selectedUnit.ReduceAmount = 250;
                        break;
                    case 4:
                        selectedUnit.ReduceAmount = 300;
                        break;
                    case 5:
                        selectedUnit.ReduceAmount = 400;
                        break;
                }
                // Range upgrade sets the player's shootDistance, from 7.5 at level 0 up to 25 at
                // level 5.
                switch (Scores.Instance.settings.shootrangeUpgrade)
                {
                    case 0:
                        selectedUnit.plControl.shootDistance = 7.5f;
                        break;
                    case 1:
                        selectedUnit.plControl.shootDistance = 10f;
                        break;
                    case 2:
                        selectedUnit.plControl.shootDistance = 14f;
                        break;
                    case 3:
                        selectedUnit.plControl.shootDistance = 18f;
                        break;
                    case 4:
                        selectedUnit.plControl.shootDistance = 21f;
                        break;
                    case 5:
                        selectedUnit.plControl.shootDistance = 25f;
                        break;
                } 
                // Must follow the MaxHealth switch so the unit starts at its upgraded full health.
                selectedUnit.health = selectedUnit.MaxHealth;
            }
        }

        void CheckHit(RaycastHit hit)
        {
            // Taps do nothing while the sniper shot is armed.
            if (sniper)
            {
                return;
            }
            if (hit.transform.tag == "EnemyTouchCollider")
            {

                // The touch collider sits under the character, so its CharacterStates is found on
                // a parent; teammates are ignored.
                CharacterStates enemy = hit.transform.GetComponentInParent<CharacterStates>();
                if (enemy.team == playerTeam)
                {
                    return;
                }
                if (selectedUnit == null)
                {
                    Debug.Log("nothings selected");
                }
                else
                {
                    enemySelected = true;
                    EnemyClicked = true;
                    // Clears the mark on the previous target before marking the new one, so only
                    // one enemy carries thisEnemySelected.
                    if (selectedUnit.GetComponent<PlayerControl>().enemy)
                    {
                        selectedUnit.GetComponent<PlayerControl>().enemy.thisEnemySelected = false;
                    }
                    else if (currentEnemy)
                    {
                        currentEnemy.thisEnemySelected = false;
                    }
                    selectedUnit.GetComponent<PlayerControl>().enemy = hit.transform.GetComponentInParent<CharacterStates>();
                    selectedUnit.GetComponent<PlayerControl>().enemy.thisEnemySelected = true;
                    currentEnemy = selectedUnit.GetComponent<PlayerControl>().enemy;
                }
            }
            else if (selectedUnit)
            {
                // Only the second ground tap within the 0.5 s window moves the unit; it also
                // cancels an attack and makes a standing unit run.
                if (doubleClick)
                {
                    attacking = false;
                    if(!selectedUnit.crouch)
                    {
                        selectedUnit.alert = true;
                        selectedUnit.run = true;
                    }
                    // Random.Range with ints excludes the upper bound, so this picks voices 0-2.
                    int sound = Random.Range(0, 3);
                    if(canTalk)
                    {
                        AudioManager.instance.Play(voices[sound]);
                        StartCoroutine(WaitforEndVoice());
                    }
                    selectedUnit.attack = false;
                    // Shows the touch marker at the tapped point before sending the unit there.
                    touchIndicator.transform.position = hit.point;
                    touchIndicator.SetActive(true);
                    selectedUnit.MoveToPosition(hit.point);
                }
                else
                {
                    doubleClick = true;
                    StartCoroutine("closeDoubleClick");
                }
            }
        }

     
        /// <summary>
        /// Started by name from CheckHit; closes the double-tap window after half a second.
        /// </summary>
        IEnumerator closeDoubleClick()
        {
            yield return new WaitForSeconds(.5f);
            doubleClick = false;
        }

        /// <summary>
        /// Stops any current move and run before toggling stance, and locks taps for half a second.
        /// </summary>
        public void ChangeStance()
        {
            if (selectedUnit)
            {
                canMove = false;
                selectedUnit.plControl.moveToPosition = false;
                selectedUnit.plControl.run = false;
                selectedUnit.run = false;
                // Called before the unit changes stance, so StanceVoice reads the old crouch
                // state.
                StanceVoice();
                selectedUnit.ChangeStance();
                StartCoroutine(WaitForNextInput());
            }
        }

        public void StanceVoice()
        {
            if(canTalk)
            {
                if(selectedUnit.crouch)
                {
                    AudioManager.instance.Play(voices[5]);
                }
                else
                {
                    int sit = Random.Range(3, 5);
                    AudioManager.instance.Play(voices[sit]);
                }
                StartCoroutine(WaitforEndVoice());
            }
        }

        public void Attack()
        {
            // In sniper mode the shot fires, its sound plays and the camera shakes, whether or not
            // an enemy is selected.
            if(sniper)
            {
                SniperAttack();
                AudioManager.instance.Play("Sniper");
                CameraFollow.Instance.shake = true;
                return;
            }
            if (selectedUnit && gameStarted)
            {
                if (enemySelected)
                {
                    // attacking blocks repeat triggers until a move order in CheckHit clears it.
                    if (!attacking)
                    {
                        canMove = false;
                        attacking = true;
                        int attackVoice = Random.Range(7, 9);
                        if (canTalk)
                        {
                            AudioManager.instance.Play(voices[attackVoice]);
                            StartCoroutine(WaitforEndVoice());
                        }
                        selectedUnit.attack = true;
                    }
                }
                else
                {
                    if(CanShowNotification)
                    {
                        // Limits the "No Enemy Selected" message to once per 1.3 s through
                        // ReactivateNotification.
                        CanShowNotification = false;
                        StartCoroutine(UIScript.Instance.ShowNotification("No Enemy Selected", 2f));
                        AudioManager.instance.Play("selectsomeone");
                        Invoke("ReactivateNotification", 1.3f);
                        Debug.Log("No enemy selected");
                    }
                }
                // Locks taps for half a second whether or not an attack started.
                StartCoroutine(WaitForNextInput());
            }
            else
            {
                Debug.Log("No unit selected");
            }
        }

        private void ReactivateNotification()
        {
            CanShowNotification = true;
        }

        /// <summary>
        /// Fires from the first child of cameraMover along its forward axis, up to range. A hit on
        /// an object with CharacterStates sets its health to zero, and other objects are only
        /// logged. The sniper flag is cleared first so the mode lasts one shot, and the scope image
        /// is hidden a second later.
        /// </summary>
        void SniperAttack()
        {
            AudioManager.instance.Play("Sniper");
            sniper = false;
            RaycastHit hit;
            if (Physics.Raycast(cameraMover.transform.GetChild(0).position, cameraMover.transform.GetChild(0).forward, out hit, range))
            {
                if (hit.transform.GetComponent<CharacterStates>())
                {
                    hit.transform.GetComponent<CharacterStates>().health = 0;
                }
                Debug.Log(hit.transform.name);
            }
            Invoke("DeactivateSniperImage", 1);
        }

        private void DeactivateSniperImage()
        {
            UIScript.Instance.ActivateSniperImage(false);
        }
        /// <summary>
        /// Reads the "Attack" and "Stance" buttons from the Input Manager. Unlike Attack(), this
        /// path sets attack directly, without the attacking lock, a voice line or the canMove
        /// block.
        /// </summary>
        void HandleInput()
        {
            if (Input.GetButtonDown("Attack"))
            {
                if (selectedUnit)
                {
                    if (enemySelected)
                    {
                        selectedUnit.attack = true;
                    }
                    else
                    {
                        Debug.Log("No enemy selected");
                    }
                }
                else
                {
                    Debug.Log("No unit selected");
                }
            }

            if(Input.GetButtonDown("Stance"))
            {
                if (selectedUnit)
                {
                    // Unlike ChangeStance, this does not stop movement; it passes the new crouch
                    // state to the UI.
                    selectedUnit.ChangeStance();
                    UIScript.Instance.StanceHandler(selectedUnit.crouch);
                }
            }
        }

        IEnumerator WaitForNextInput()
        {
            // Runs on scaled time, so while paused the lock is not released until time resumes.
            yield return wait; 
                canMove = true;
        }

        /// <summary>
        /// Time.timeScale carries over scene loads, so it is reset here because pausing sets it to
        /// zero. The scene name is built from the level number; for example, level 3 loads
        /// "Level3".
        /// </summary>
        public void RestartPressed()
        {
            if(Time.timeScale != 1)
            {
                Time.timeScale = 1;
            }
            Debug.Log("Should show video");
            ShowVideoAd();
            SceneManager.LoadScene("Level" + playerInfo.currentLevel);
        }

        public void GameCompleteNextPressed()
        {
            SceneManager.LoadScene("LevelMenu");
            ShowVideoAd();
        }


        /// <summary>
        /// Shows the field of view for 12 s; presses while it is showing are ignored.
        /// </summary>
        public void EyePressed()
        {
            if (!ShowFieldOfView)
            {
                canMove = false;
                ShowFieldOfView = true;
                Invoke("DisableFieldofView", 12);
                StartCoroutine(WaitForNextInput());
            }
        }

        void DisableFieldofView()
        {
            ShowFieldOfView = false;
        }

        public void MainMenuPressed()
        {
            if (Time.timeScale != 1)
            {
                Time.timeScale = 1;
            }
            SceneManager.LoadScene("Menu");
            ShowVideoAd();
        }

        public void SkipPressed()
        {
            // Cuts ShowObjectives short, so this repeats its closing steps. It also stops every
            // other coroutine this component started.
            StopAllCoroutines();
            gameStarted = true;
            UIScript.Instance.ActivateMainPanel(true);
            UIScript.Instance.ActivateStoryPanel(false);
        }

        public void PausePressed()
        {
            gameStarted = false;

            // Coin and gem texts prefer the live Scores values over the copies cached in Start.
            UIScript.Instance.PauseGame(": " + (Scores.Instance ? Scores.Instance.settings.money : money), ": " + (Scores.Instance ? Scores.Instance.settings.gem : gem), objective.pauseMessage);
            // Freezing time also halts scaled WaitForSeconds waits and Invoke timers until resume.
            Time.timeScale = 0;
        }

        public void ResumePressed()
        {
            canMove = false;
            UIScript.Instance.DeactivatePause();
            // A won or lost mission stays finished, so its checks do not run again.
            gameStarted = !missionCompleted && !missionFailed;
            Time.timeScale = 1;
            ShowVideoAd();
            StartCoroutine(WaitForNextInput());
        }
        /// <summary>
        /// Example: timer 75.4 gives minutes 1 with prefix "0" and seconds 15 with no prefix, so
        /// the text reads "Time : 01 : 15".
        /// </summary>
        void CountTime()
        {
            if (levelInfo.timeMission)
            {
                if (gameStarted)
                {
                    timer -= Time.deltaTime;
                    // Clamped so the display never goes negative; CheckGameOver treats zero as
                    // time up.
                    if (timer <= 0)
                    {
                        timer = 0;
                    }
                    string minutes = Mathf.FloorToInt(timer / 60) < 10 ? "0" : string.Empty;
                    string seconds = Mathf.FloorToInt(timer % 60) < 10 ? "0" : string.Empty;
                    timeText.text = "Time : " + minutes + Mathf.FloorToInt((timer / 60)) + " : " + seconds + Mathf.FloorToInt(timer % 60);
                }
            }
        }

        /// <summary>
        /// Example: levelPlayTime 125.7 gives min 2 and sec 5, both padded, shown as "02 : 05".
        /// </summary>
        void CalculateGameplayTime()
        {
            if (gameStarted)
            {
                levelPlayTime += Time.deltaTime;
                min = (int)(levelPlayTime) / 60;
                minParse = min < 10 ? "0" : string.Empty;
                sec = (int)(levelPlayTime) % 60;
                secParse = sec < 10 ? "0" : string.Empty;
                UIScript.Instance.ShowGamePlayTime(minParse + min.ToString() + " : " + secParse + sec.ToString());
            }
        }

        void CheckWin()
        {
            // The mission flags are tested in else-if order, so only the first enabled type among
            // kill, checkpoint and rescue updates its flag.
            if (levelInfo.killEnemyMission)
            {
                if (KilledEnemies >= levelInfo.enemiesToKill)
                {
                    allEnemiesKilled = true;
                }
            }
            else if (levelInfo.checkPointMission)
            {
                if (reachedCheckPoints >= levelInfo.checkPointsToReach)
                {
                    allCheckPointsReached = true;
                }
            }
            else if (levelInfo.rescueMission)
            {
                if (savedHostage >= levelInfo.hostageToSave)
                {
                    allHostageSaved = true;
                }
            }
            // A win needs one of: all enemies killed, all checkpoints reached, the target killed
            // with no other kills on an assassination mission, or all hostages saved on a rescue
            // mission.
            if ((gameStarted && allEnemiesKilled) || (gameStarted && allCheckPointsReached) || (levelInfo.assassinationMission && KilledEnemies == 0 && targetKilled) || (levelInfo.rescueMission && allHostageSaved))
            {
                gameStarted = false;
                // Stars and reward are computed once, at the moment gameStarted is cleared, so
                // CheckWin is not run again.
                CalculateStars();
                missionCompleted = true;
                StartCoroutine(ShowGameComplete());
            }
        }

        void CheckGameOver()
        {

            // Each failure branch ends the game and schedules the game-over panel 4 s later.
            if (levelInfo.dontKillMission && KilledEnemies > 0)
            {
                gameStarted = false;
                missionFailed = true;
                StartCoroutine(UIScript.Instance.ShowNotification("You must not kill any enemy", 3f));
                Invoke("ShowGameOverPanel", 4f);
            }
            if (levelInfo.timeMission && timer <= 0)
            {
                gameStarted = false;
                missionFailed = true;
                StartCoroutine(UIScript.Instance.ShowNotification("Times up", 3f));
                Invoke("ShowGameOverPanel", 4f);
            }
            if(hostageKilled > 0)
            {
                gameStarted = false;
                missionFailed = true;
                GiveNotification("Hostage killed", 3f);
                Invoke("ShowGameOverPanel", 4f);
            }
            // The gameStarted check keeps the death line from playing once another branch has
            // already ended the game this frame.
            if(selectedUnit.health <= 0 && gameStarted)
            {
                AudioManager.instance.Play(voices[6]);
                gameStarted = false;
                missionFailed = true;
                Invoke("ShowGameOverPanel", 4f);
            }

        }

        void ShowGameOverPanel()
        {
            UIScript.Instance.ActivateGameOverPanel(true);
        }

        /// <summary>
        /// The panel appears 3.5 s after the win and the stars 1.5 s later. Stars come from the
        /// saved best for this level, not just this run; without Scores, 3 are shown.
        /// </summary>
        IEnumerator ShowGameComplete()
        {
            yield return new WaitForSeconds(3.5f);
            UIScript.Instance.ActivateGameCompletePanel(true);
            yield return new WaitForSeconds(1.5f);
            if (Scores.Instance)
            {
                UIScript.Instance.ShowStar(Scores.Instance.settings.Stars[playerInfo.currentLevel]);
            }
            else
            {
                UIScript.Instance.ShowStar(3);
            }
            CountMoney();
        }

        /// <summary>
        /// Gold shows this run's reward, or 100 without Scores. The time uses the fields last
        /// written by CalculateGameplayTime.
        /// </summary>
        void CountMoney()
        {
            UIScript.Instance.ActivateBonusHolder(true);
            if (Scores.Instance)
            {
                UIScript.Instance.ShowMoney("Gold : " + currentMoney);
            }
            else
            {
                UIScript.Instance.ShowMoney("Gold : " + 100);
            }
            UIScript.Instance.ShowGameCompleteTime("Time : " + minParse + min.ToString() + " : " + secParse + sec.ToString());
        }

        /// <summary>
        /// Holds gameStarted false while each objective text plays for its objectiveWaitTime, then
        /// starts play and swaps the story panel for the main panel.
        /// </summary>
        IEnumerator ShowObjectives()
        {
            gameStarted = false;
            yield return new WaitForSeconds(1f);
            {
                int objectiveIndex = 0;
                while (objectiveIndex < objective.objectives.Length)
                {
                    StartCoroutine(UIScript.Instance.StoryText.GetComponent<Dialog>().DisplayString(objective.objectives[objectiveIndex].objectiveText));
                    yield return new WaitForSeconds(objective.objectives[objectiveIndex].objectiveWaitTime);
                    objectiveIndex++;
                }
            }
            gameStarted = true;
            UIScript.Instance.ActivateStoryPanel(false);
            UIScript.Instance.ActivateMainPanel(true);
        }

        /// <summary>
        /// Toggles the theme while the game runs: it plays the theme if silent and pauses it if
        /// playing.
        /// </summary>
        void HandlePlay()
        {
            if (gameStarted && !AudioManager.instance.CheckPlay("Theme"))
            {
                AudioManager.instance.Play("Theme");
            }
            else if (gameStarted && AudioManager.instance.CheckPlay("Theme"))
            {
                AudioManager.instance.Pause("Theme");
            }
        }

        /// <summary>
        /// Wraps the UI coroutine so other scripts can show a message for the given number of
        /// seconds.
        /// </summary>
        public void GiveNotification(string msg, float delay)
        {
            StartCoroutine(UIScript.Instance.ShowNotification(msg, delay));
        }


        /// <summary>
        /// Example: with threeStarTime 60 and twoStarTime 120, a 90 s run earns 2 stars and 3000
        /// gold. If 1 star was saved before, totalStars grows by 1 and the saved value becomes 2.
        /// </summary>
        void CalculateStars()
        {
            if (levelPlayTime < levelInfo.threeStarTime)
            {
                currentStar = 3;
                currentMoney = 6000;
            }
            else if (levelPlayTime < levelInfo.twoStarTime)
            {
                currentStar = 2;
                currentMoney = 3000;
            }
            else
            {
                currentStar = 1;
                currentMoney = 1000;
            }
            if(Scores.Instance)
            {
                if (currentStar > Scores.Instance.settings.Stars[playerInfo.currentLevel])
                {
                    Scores.Instance.settings.totalStars += currentStar - Scores.Instance.settings.Stars[playerInfo.currentLevel];
                    Scores.Instance.settings.Stars[playerInfo.currentLevel] = currentStar;
                }
                // Gold is added on every win, even when the star record is not beaten.
                Scores.Instance.settings.money += currentMoney;
                Scores.Instance.Save();
            }

        }

        /// <summary>
        /// Blocks further voice lines for 0.8 s after one starts.
        /// </summary>
        IEnumerator WaitforEndVoice()
        {
            canTalk = false;
            yield return new WaitForSeconds(.8f);
            canTalk = true;
        }

        /// <summary>
        /// Starts invisibility for the given seconds; CountInvisibleTime counts it down each frame.
        /// </summary>
        public void SetInvisible(int time)
        {
            invisibleTime = time;
            invisibleTimeCounter = invisibleTime;
            invisible = true;
        }

        /// <summary>
        /// Arms the one-shot sniper mode read by CheckHit and Attack.
        /// </summary>
        public void SetSniper()
        {
            invisibleTime = 20f;
            sniper = true;
        }

        /// <summary>
        /// Returns the value cached in Start; later changes to Scores are not reflected.
        /// </summary>
        public int GetMoney()
        {
            return money;
        }

        public int GetGem()
        {
            return gem;
        }

        public LevelInfo GetLevelInfo()
        {
            return levelInfo;
        }

        public float GetLevelPlayTime()
        {
            return levelPlayTime;
        }

        public int GetKilledEnemies()
        {
            return KilledEnemies;
        }

        public int GetCheckpointReached()
        {
            return reachedCheckPoints;
        }

        public int GetHostagesSaved()
        {
            return savedHostage;
        }

        public bool IsTargetKilled()
        {
            return targetKilled;
        }

        [SerializeField]
        private float invisibleTime;
        /// <summary>
        /// Remaining invisibility seconds; it keeps falling below zero until the timer text is
        /// hidden.
        /// </summary>
        [SerializeField]
        private float invisibleTimeCounter;

        /// <summary>
        /// Example: 7.6 s left shows "00:07" and 12.3 s shows "00:12". At zero, invisibility ends
        /// and "00:00" stays up until the counter passes -2 s, about two seconds later.
        /// </summary>
        public void CountInvisibleTime()
        {
            if (invisible || UIScript.Instance.IsInvisibleTimeTextActive())
            {
                invisibleTimeCounter -= Time.deltaTime;

                if(invisibleTimeCounter <= 0)
                {
                    invisible = false;
                    UIScript.Instance.ActivateInvisibleEffect(false);
                }
                if (invisibleTimeCounter <= 0)
                {
                    UIScript.Instance.SetInvisibleTimeText("00:00");
                }
                else
                {
                    string invText = "00:" + (invisibleTimeCounter < 10 ? "0" + Mathf.FloorToInt(invisibleTimeCounter).ToString() : Mathf.FloorToInt(invisibleTimeCounter).ToString());
                        
                    UIScript.Instance.SetInvisibleTimeText(invText);
                }
                if(invisibleTimeCounter < -2)
                {
                    UIScript.Instance.ActivateInvisibleTimeText(false);
                }
            }
        }

        /// <summary>
        /// Shows a video ad only when the ad manager exists.
        /// </summary>
        void ShowVideoAd()
        {
            if(AdManager_Admob.Instance)
            AdManager_Admob.Instance.ShowVideo();
        }

        /// <summary>
        /// Adds this run's reward a second time, on top of what CalculateStars credited.
        /// </summary>
        public void AddDoubleCoin()
        {
            if (Scores.Instance)
           Scores.Instance.settings.money += currentMoney; 
        }

        /// <summary>
        /// Hands off to the UI, which plays the revive video.
        /// </summary>
        public void RevivePlayer()
        {
            UIScript.Instance.ShowVideoForRevive();
        }

        /// <summary>
        /// Clears kills on a dontKillMission and refills the timer on a time mission: below 20 s it
        /// becomes 20, otherwise it is reset to totalTime. The player also gets 10 s of
        /// invisibility.
        /// </summary>
        public void Revive()
        {
            if(levelInfo.dontKillMission)
            {
                KilledEnemies = 0;
            }
            if(levelInfo.timeMission)
            {
                if (timer < 20)
                {
                    timer = 20;
                }
                else
                {
                    timer = levelInfo.totalTime;
                }
            }
            SetInvisible(10);
            selectedUnit.plControl.Revive();
            UIScript.Instance.ShowReviveEffect();
        }

        /// <summary>
        /// Restarts the per-frame checks after a revive by clearing the dead and failed states.
        /// </summary>
        public void StartGameafterRevive()
        {
            selectedUnit.dead = false;
            gameStarted = true;
            missionFailed = false;
        }

        public bool IsMissionFailed()
        {
            return missionFailed;
        }

    }
}
