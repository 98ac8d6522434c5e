using UnityEngine;

namespace AI
{
    /// <summary>
    /// Shoots the player through this enemy's own PlayerControl attack, which closes in and fires.
    /// Stops when the player dies (back to normal) or turns invisible (search).
    /// </summary>
    public class AI_State_Attack : MonoBehaviour
    {
        private EnemyAI ai;

        private void Awake()
        {
            ai = GetComponent<EnemyAI>();
        }

        private void Update()
        {
            // Health is read, not dead: this enemy's own shot may have just emptied it.
            if (!ai.PlayerVisible())
            {
                ai.ChangeAIBehaviour(ai.player.health > 0 ? "AI_State_Search" : "AI_State_Normal", 0);
                return;
            }
            ai.lastSeen = ai.player.transform.position;
            ai.states.plControl.enemy = ai.player;
            ai.states.attack = true;
        }

        // Any switch away from this behaviour ends the shooting.
        private void OnDisable()
        {
            ai.states.attack = false;
        }
    }
}
