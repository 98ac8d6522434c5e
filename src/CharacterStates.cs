/*
 * Holds one character's combat and stance state and applies it to the scene each frame. Update
 * mirrors selected onto selectCube and shows or hides the enemy marker on units with EnemyAI. It
 * also clears crouch while running, raises negative morale to zero, and starts the death sequence
 * once when health reaches zero. Movement calls only set fields on the PlayerControl fetched in
 * Awake, and alert changes are passed to the EnemyAI cached in Start.
 */
using UnityEngine;
using AI;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class CharacterStates : MonoBehaviour
{
    public float health;
    [Range(0,200)]
    public float MaxHealth;
    public int unitRank;

    [Range(0,100)]
    public int morale = 100;

    [Range(0, 100)] public int suppresionLevel = 20;

    public int alertLevel;

    public bool aim;

    public bool shooting;
    public bool dead;

    public int team;

    public bool selected;
    public bool run;
    public bool crouch;
    public bool hasCover;
    public bool thisEnemySelected;
    public bool isGeneralEnemy;
    public bool target;

    [Range(0, 100)]
    public int ReduceAmount;

    public GameObject selectCube;

    EnemyAI enAI;

    public PlayerControl plControl;

    public LineRenderer laserLine;

    public bool attack;

    public float viewAngleLimit = 50f;

    public bool alert = true;
    public GameObject EnemySelectionIndicator;
    WaitForSeconds shotDuration = new WaitForSeconds(0.07f);
    private void Awake()
    {
        // Fetched in Awake rather than Start so other components can call MoveToPosition or
        // StopMoving from their own Start.
        plControl = GetComponent<PlayerControl>();
    }


    // Use this for initialization
    void Start()
    {
        // Any health value set in the inspector is replaced here, so a character always begins at
        // MaxHealth.
        health = MaxHealth;
        laserLine = GetComponent<LineRenderer>();

        // enAI stays null on characters without EnemyAI; KillCharacter tests it to pick the enemy
        // branch over the hostage branch.
        if (GetComponent<EnemyAI>())
        {
            enAI = GetComponent<EnemyAI>();
        }

    }

    // Update is called once per frame
    void Update()
    {

        selectCube.SetActive(selected);
        if (GetComponent<EnemyAI>())
        {
            EnemyIndicator();
        }

        if (run)
        {
            // Running takes priority: if run and crouch are both set, crouch is cleared on every
            // frame.
            crouch = false;
        }
        // Only the lower bound is enforced here; the 0 to 100 range attribute limits inspector
        // edits only.
        if (morale < 0)
        {
            morale = 0;
        }

        if (health <= 0)
        {
            health = 0;
            // Health stays at zero on later frames, so the dead flag makes KillCharacter run only
            // once.
            if (!dead)
            {
                dead = true;
                KillCharacter();
            }
        }
    }



    public void MoveToPosition(Vector3 position)
    {
        plControl.moveToPosition = true;
        plControl.destPosition = position;
    }

    public void StopMoving()
    {
        plControl.moveToPosition = false;
    }


    public void CallFunctionWithString(string functionIdentifier, float delay)
    {
        // Calls a method on this component by name after delay seconds, e.g. ("AlertPhase", 2)
        // toggles alert two seconds later.
        Invoke(functionIdentifier, delay);
    }

    public void ChangeStance()
    {
        crouch = !crouch;
    }


    void AlertPhase()
    {
        alert = !alert;
    }

    public void ChangeToNormal()
    {
        enAI.ChangeAIBehaviour("AI_State_Normal", 0);
        alert = false;
        crouch = false;
        run = false;
    }


    public void ChangeToAlert(Vector3 poi)
    {
        alert = true;
        plControl.moveToPosition = false;
        enAI.GoOnAlert(poi);
    }

    void KillCharacter()
    {
        GetComponent<Collider>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<NavMeshAgent>().enabled = false;
        plControl.Die();
        if (enAI)
        {
            enAI.commonBehaviour.enabled = false;
            enAI.chaseBehaviour.enabled = false;
            enAI.searchBehaviour.enabled = false;
            enAI.attackBehaviour.enabled = false;
            enAI.alliesBehavior.enabled = false;
            enAI.alertBehaviour.enabled = false;
            enAI.enabled = false;
            // With a GameManager, a general enemy adds a kill and notifies unless it is a
            // dont-kill mission. Because of the else, only a non-general target sets targetKilled.
            if (AI.GameManager.Instance)
            {
                AI.GameManager.Instance.EnemyClicked = false;
                AI.GameManager.Instance.enemySelected = false;
                if (isGeneralEnemy)
                {
                    AI.GameManager.Instance.KilledEnemies++;
                    if (!AI.GameManager.Instance.GetLevelInfo().dontKillMission)
                    {
                        StartCoroutine(UIScript.Instance.ShowNotification("Enemy killed", 2));
                    }
                }
                else if (target)
                {
                    AI.GameManager.Instance.targetKilled = true;
                }
            }
            else if (TutorialScript.Instance)
            {
                TutorialScript.Instance.EnemyClicked = false;
                TutorialScript.Instance.enemySelected = false;
            }
        }
        else if (GetComponent<HostageAI>())
        {
            AI.GameManager.Instance.hostageKilled++;
        }
    }

    //Show projectile effect from weapon to enemy
    public void ShowLaser()
    {
        laserLine.enabled = true;
        // The laser stays visible for 0.2 seconds before DisableLaser hides it.
        Invoke("DisableLaser", 0.2f);
    }
    void DisableLaser()
    {
        laserLine.enabled = false;
    }

    private void EnemyIndicator()
    {
        if (GetComponent<EnemyAI>())
        {
            if (thisEnemySelected)
            {
                // Checking activeInHierarchy first avoids calling SetActive on every frame when
                // the marker is already in the right state.
                if (!EnemySelectionIndicator.activeInHierarchy)
                {
                    EnemySelectionIndicator.SetActive(true);
                }
            }
            else if (EnemySelectionIndicator.activeInHierarchy)
            {
                EnemySelectionIndicator.SetActive(false);
            }
        }
    }
}
