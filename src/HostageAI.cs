using UnityEngine;

/// <summary>
/// On a hostage: once the selected player unit comes within followDistance it follows that unit,
/// and on reaching GameManager.safePoint it counts once as saved and stays there.
/// </summary>
public class HostageAI : MonoBehaviour
{
    public float followDistance = 3f;

    private CharacterStates states;
    private bool following;
    private bool saved;

    private void Awake()
    {
        states = GetComponent<CharacterStates>();
    }

    private void Update()
    {
        if (states.dead || saved)
        {
            return;
        }
        CharacterStates player = AI.GameManager.Instance.selectedUnit;
        float distance = Vector3.Distance(transform.position, player.transform.position);
        if (!following && distance <= followDistance)
        {
            following = true;
            AI.GameManager.Instance.currentHostage = this;
        }
        if (!following)
        {
            return;
        }
        if (Vector3.Distance(transform.position, AI.GameManager.Instance.safePoint.position) <= 2f)
        {
            saved = true;
            AI.GameManager.Instance.savedHostage++;
            states.StopMoving();
        }
        // Keeps about 1.5 behind the player.
        else if (distance > 1.5f)
        {
            states.MoveToPosition(player.transform.position);
        }
        else
        {
            states.StopMoving();
        }
    }
}
