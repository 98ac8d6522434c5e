using UnityEngine;

namespace AI
{
    /// <summary>
    /// Watches ahead; on spotting the player it calls its allies.
    /// </summary>
    public class AI_State_Normal : MonoBehaviour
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
                ai.ChangeAIBehaviour("AI_State_Allies", 0);
            }
        }
    }
}
