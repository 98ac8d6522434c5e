using System.Collections;
using UnityEngine;

namespace AI
{
    /// <summary>
    /// On each enemy: adds its six behaviours and keeps exactly one of them enabled, the normal one
    /// first. The behaviours share what this holds: the player and where it was last seen.
    /// </summary>
    public class EnemyAI : MonoBehaviour
    {
        public float viewDistance = 10f;
        public AI_State_Normal commonBehaviour;
        public AI_State_Chase chaseBehaviour;
        public AI_State_Search searchBehaviour;
        public AI_State_Attack attackBehaviour;
        public AI_State_Allies alliesBehavior;
        public AI_State_Alert alertBehaviour;

        internal CharacterStates states;
        internal CharacterStates player;
        internal Vector3 lastSeen;
        private MonoBehaviour[] behaviours;

        private void Awake()
        {
            states = GetComponent<CharacterStates>();
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterStates>();
            commonBehaviour = GetOrAdd<AI_State_Normal>();
            chaseBehaviour = GetOrAdd<AI_State_Chase>();
            searchBehaviour = GetOrAdd<AI_State_Search>();
            attackBehaviour = GetOrAdd<AI_State_Attack>();
            alliesBehavior = GetOrAdd<AI_State_Allies>();
            alertBehaviour = GetOrAdd<AI_State_Alert>();
            behaviours = new MonoBehaviour[] { commonBehaviour, chaseBehaviour, searchBehaviour, attackBehaviour, alliesBehavior, alertBehaviour };
            ChangeAIBehaviour("AI_State_Normal", 0);
        }

        private T GetOrAdd<T>() where T : MonoBehaviour
        {
            T behaviour = GetComponent<T>();
            return behaviour ? behaviour : gameObject.AddComponent<T>();
        }

        /// <summary>
        /// Enables the behaviour whose class has this name, after delay seconds if above 0, and
        /// disables the others.
        /// </summary>
        public void ChangeAIBehaviour(string behaviourName, float delay)
        {
            if (delay > 0)
            {
                StartCoroutine(ChangeAfter(behaviourName, delay));
                return;
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                behaviour.enabled = behaviour.GetType().Name == behaviourName;
            }
        }

        private IEnumerator ChangeAfter(string behaviourName, float delay)
        {
            yield return new WaitForSeconds(delay);
            ChangeAIBehaviour(behaviourName, 0);
        }

        /// <summary>
        /// Sends the enemy to poi on alert. Once there it searches around poi.
        /// </summary>
        public void GoOnAlert(Vector3 poi)
        {
            ChangeAIBehaviour("AI_State_Alert", 0);
            lastSeen = poi;
            states.MoveToPosition(poi);
        }

        /// <summary>
        /// The player is alive and not invisible. No GameManager in the tutorial: never invisible.
        /// </summary>
        internal bool PlayerVisible()
        {
            return !player.dead && player.health > 0 && !(AI.GameManager.Instance && AI.GameManager.Instance.invisible);
        }

        /// <summary>
        /// The player is visible, within viewDistance and within viewAngleLimit degrees of where
        /// this enemy faces. Remembers where it was seen.
        /// </summary>
        internal bool SeesPlayer()
        {
            Vector3 toPlayer = player.transform.position - transform.position;
            if (PlayerVisible() && toPlayer.magnitude <= viewDistance && Vector3.Angle(transform.forward, toPlayer) <= states.viewAngleLimit)
            {
                lastSeen = player.transform.position;
                return true;
            }
            return false;
        }
    }
}
