using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// On every unit: drives its NavMeshAgent to destPosition while moveToPosition is set and, while
/// its CharacterStates.attack is set, closes on `enemy` and shoots it until it dies.
/// </summary>
public class PlayerControl : MonoBehaviour
{
    public bool moveToPosition;
    public bool run;
    public Vector3 destPosition;
    public float walkSpeed = 1f;
    public float runSpeed = 3f;
    public float crouchSpeed = 0.8f;
    public float shootDistance = 7.5f;
    public float fireRate = 0.5f;       // seconds a shot
    public CharacterStates enemy;

    private CharacterStates states;
    private NavMeshAgent agent;
    private bool pathSet;               // a destination was given to the agent
    private float nextShotTime;

    private void Awake()
    {
        states = GetComponent<CharacterStates>();
        agent = GetComponent<NavMeshAgent>();
    }

    private void Update()
    {
        if (states.attack)
        {
            Attack();
        }
        if (moveToPosition)
        {
            agent.speed = states.crouch ? crouchSpeed : states.run ? runSpeed : walkSpeed;
            agent.SetDestination(destPosition);
            // Arrival is read only once a path was set in an earlier frame.
            if (pathSet && agent.remainingDistance <= 0.1f)
            {
                moveToPosition = false;
                run = false;
                states.run = false;
            }
            pathSet = true;
        }
        // Stopped on arrival or from outside (StopMoving, ChangeToAlert, ChangeStance).
        if (!moveToPosition && pathSet)
        {
            agent.ResetPath();
            pathSet = false;
        }
    }

    /// <summary>
    /// Closes to within shootDistance, then shoots every fireRate seconds. Ends the attack when the
    /// enemy is dead or gone.
    /// </summary>
    private void Attack()
    {
        if (enemy && !enemy.dead && enemy.health > 0)
        {
            Vector3 toEnemy = enemy.transform.position - transform.position;
            if (toEnemy.magnitude > shootDistance)
            {
                moveToPosition = true;
                destPosition = enemy.transform.position;
                return;
            }
            moveToPosition = false;
            transform.forward = new Vector3(toEnemy.x, 0, toEnemy.z).normalized;
            if (Time.time >= nextShotTime)
            {
                nextShotTime = Time.time + fireRate;
                enemy.health -= states.ReduceAmount;
                states.ShowLaser();
            }
        }
        else
        {
            states.attack = false;
            // Lets the Attack button start on the next enemy. No GameManager in the tutorial.
            if (AI.GameManager.Instance && AI.GameManager.Instance.selectedUnit == states)
            {
                AI.GameManager.Instance.attacking = false;
            }
        }
    }

    public void Die()
    {
        moveToPosition = false;
        states.attack = false;
        // The agent is already off, so its path is not reset.
        pathSet = false;
    }

    /// <summary>
    /// Full health, and what KillCharacter turned off back on.
    /// </summary>
    public void Revive()
    {
        states.health = states.MaxHealth;
        GetComponent<Collider>().enabled = true;
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<NavMeshAgent>().enabled = true;
    }
}
