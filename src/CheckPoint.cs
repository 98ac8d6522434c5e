using UnityEngine;

/// <summary>
/// A marker the selected unit must reach. Reached, it counts once and hides itself: in a level
/// GameManager.reachedCheckPoints goes up, in the tutorial the current step passes.
/// </summary>
public class CheckPoint : MonoBehaviour
{
    public float reachDistance = 1.5f;

    private void Update()
    {
        // No GameManager in the tutorial.
        CharacterStates unit = AI.GameManager.Instance ? AI.GameManager.Instance.selectedUnit : TutorialScript.Instance.selectedUnit;
        Vector3 offset = unit.transform.position - transform.position;
        // Distance on the ground (x, z) only.
        if (new Vector3(offset.x, 0, offset.z).magnitude > reachDistance)
        {
            return;
        }
        gameObject.SetActive(false);
        GameObject effect;
        if (AI.GameManager.Instance)
        {
            AI.GameManager.Instance.reachedCheckPoints++;
            effect = AI.GameManager.Instance.checkPointReachEffect;
        }
        else
        {
            TutorialScript.Instance.tutorialSets[TutorialScript.Instance.currentObjectiveIndex].objectivePassed = true;
            effect = TutorialScript.Instance.checkPointReachEffect;
        }
        // A level may have no reach effect.
        if (effect)
        {
            effect.transform.position = transform.position;
            effect.SetActive(true);
        }
    }
}
