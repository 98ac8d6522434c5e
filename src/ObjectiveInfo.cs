/// <summary>
/// A level's briefing texts and the message its pause panel shows.
/// </summary>
[System.Serializable]
public class ObjectiveInfo
{
    public Objectives[] objectives;
    public string pauseMessage;
}
