using UnityEngine;

namespace AI
{
    /// <summary>
    /// Goes where the player was last seen, looks around there for searchTime seconds, then goes
    /// back to normal. Chases the player if it is seen meanwhile.
    /// </summary>
    public class AI_State_Search : MonoBehaviour
    {
        private const float searchTime = 3f;
        private EnemyAI ai;
        private float giveUpTime;

        private void Awake()
        {
            ai = GetComponent<EnemyAI>();
        }

        private void OnEnable()
        {
            giveUpTime = Time.time + searchTime;
        }

        private void Update()
        {
            if (ai.SeesPlayer())
            {
                ai.ChangeAIBehaviour("AI_State_Chase", 0);
            }
            else if (Vector3.Distance(transform.position, ai.lastSeen) > 0.5f)
            {
                // The wait starts once the enemy is there.
                ai.states.MoveToPosition(ai.lastSeen);
                giveUpTime = Time.time + searchTime;
            }
            else if (Time.time >= giveUpTime)
            {
                ai.states.ChangeToNormal();
            }
        }
    }
}
