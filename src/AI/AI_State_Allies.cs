using UnityEngine;

namespace AI
{
    /// <summary>
    /// Alerts the calm enemies within viewDistance toward the player, then chases.
    /// </summary>
    public class AI_State_Allies : MonoBehaviour
    {
        private EnemyAI ai;

        private void Awake()
        {
            ai = GetComponent<EnemyAI>();
        }

        private void Update()
        {
            foreach (EnemyAI other in FindObjectsOfType<EnemyAI>())
            {
                // Only enemies in their normal state: a dead one has every behaviour off.
                if (other != ai && other.commonBehaviour.enabled && Vector3.Distance(other.transform.position, transform.position) <= ai.viewDistance)
                {
                    other.states.ChangeToAlert(ai.player.transform.position);
                }
            }
            ai.ChangeAIBehaviour("AI_State_Chase", 0);
        }
    }
}
