/// <summary>
/// A level's mission rules and its star times, in seconds.
/// </summary>
[System.Serializable]
public class LevelInfo
{
    public bool timeMission;
    public float totalTime;
    public bool killEnemyMission;
    public int enemiesToKill;
    public bool checkPointMission;
    public int checkPointsToReach;
    public bool rescueMission;
    public int hostageToSave;
    public bool assassinationMission;
    public bool dontKillMission;
    public float threeStarTime;
    public float twoStarTime;
}
