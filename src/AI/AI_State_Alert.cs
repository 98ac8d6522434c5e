using UnityEngine;

namespace AI
{
    /// <summary>
    /// Walks to the alert point (EnemyAI.GoOnAlert sends it there), then searches. Chases the player
    /// if it is seen on the way.
    /// </summary>
    public class AI_State_Alert : MonoBehaviour
    {
        private EnemyAI ai;

        private void Awake()
        {
            ai = GetComponent<EnemyAI>();
        }

        private void Update()
        {
            if (ai.SeesPlayer())
            {
                ai.ChangeAIBehaviour("AI_State_Chase", 0);
            }
            else if (!ai.states.plControl.moveToPosition)
            {
                ai.ChangeAIBehaviour("AI_State_Search", 0);
            }
        }
    }
}
