using UnityEngine;

/// <summary>
/// One asset shared by the menu and the level scenes: the level being played and each level's
/// unlock threshold and button sprites.
/// </summary>
public class PlayerInfo : ScriptableObject
{
    public int currentLevel;
    public LevelData[] levels;
}

[System.Serializable]
public class LevelData
{
    public int starsNeesdedToUnlock;
    public Sprite UnlockedSprite;
    public Sprite LockedSprite;
}
