using UnityEngine;

/// <summary>
/// Holds the enemy's overhead UI, which the tutorial hides at start.
/// </summary>
public class EnemyUI : MonoBehaviour
{
    public GameObject enUI;
}
