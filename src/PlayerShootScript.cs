using UnityEngine;

/// <summary>
/// Holds the enemy the tutorial's player has selected.
/// </summary>
public class PlayerShootScript : MonoBehaviour
{
    public CharacterStates enemy;
}
