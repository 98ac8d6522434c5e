using UnityEngine;

/// <summary>
/// One objective: a level's briefing line, or a tutorial step with its dialog text and the object
/// it highlights.
/// </summary>
[System.Serializable]
public class Objectives
{
    #region Different Objectives
    [Header ("Highlight object pass if it's dead")] 
    public GameObject HighlightedObject;
    [Header ("Pass if player dies when passing script checkpoint")] 
    public bool passIfDies;
    #endregion
    [TextArea]
    public string objectiveText;
    /// <summary>
    /// Set at runtime only: by Tutorial itself for death and crouch steps, otherwise by other
    /// scripts.
    /// </summary>
    [HideInInspector]
    public bool objectivePassed;
    public bool checkPoint;
    public float objectiveWaitTime;
    /// <summary>
    /// Camera focus settings for this objective. Serializable, so they are edited in the Inspector
    /// alongside it.
    /// </summary>
    [SerializeField] public ObjectHilight CameraFocus;
}

[System.Serializable]
public class ObjectHilight
{
    public bool isCameraFocused;
    public Transform focusedPosition;
    public float cameraFlowSpeed;
}
