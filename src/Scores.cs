using System.IO;
using UnityEngine;

/// <summary>
/// The player's saved progress, kept across scene loads. Awake reads it from settings.json under
/// Application.persistentDataPath and Save writes it back.
/// </summary>
public class Scores : MonoBehaviour
{
    public static Scores Instance;
    public Settings settings;

    private void Awake()
    {
        // A second copy in a newly loaded scene removes itself, so the first one's settings stay.
        if (Instance && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        // No file yet means a new player.
        string path = SavePath();
        settings = File.Exists(path) ? JsonUtility.FromJson<Settings>(File.ReadAllText(path)) : new Settings();
    }

    public void Save()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(SavePath(), JsonUtility.ToJson(settings));
    }

    private static string SavePath()
    {
        return Path.Combine(Application.persistentDataPath, "settings.json");
    }
}

/// <summary>
/// Everything that is saved: balances, the sound choice, upgrade levels and, for 24 levels (four
/// sets of six), the stars earned and whether each is unlocked.
/// </summary>
[System.Serializable]
public class Settings
{
    public int money;
    public int gem;
    public bool sound = true;
    public int speedUpgrade;
    public int healthUpgrade;
    public int attackUpgrade;
    public int shootrangeUpgrade;
    public int totalStars;
    public int[] Stars = new int[24];
    public bool[] IsLevelUnlocked = new bool[24];
}
