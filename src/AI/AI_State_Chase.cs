/*
 * Each frame while enabled, this refreshes the shared lastSeen that search later walks to, then
 * picks attack or pursuit.
 */
using UnityEngine;

namespace AI
{
    /// <summary>
    /// Follows the player into shooting range, then attacks. Searches if the player is lost.
    /// </summary>
    public class AI_State_Chase : MonoBehaviour
    {
        private EnemyAI ai;

        private void Awake()
        {
            ai = GetComponent<EnemyAI>();
        }

        private void Update()
        {
            if (!ai.PlayerVisible())
            {
                ai.ChangeAIBehaviour("AI_State_Search", 0);
                return;
            }
            ai.lastSeen = ai.player.transform.position;
            // Uses this enemy's own shootDistance, the same range its attack closes to.
            if (Vector3.Distance(transform.position, ai.lastSeen) <= ai.states.plControl.shootDistance)
            {
                ai.ChangeAIBehaviour("AI_State_Attack", 0);
            }
            else
            {
                // Called every frame, so the destination keeps up with a moving player.
                ai.states.MoveToPosition(ai.lastSeen);
            }
        }
    }
}
