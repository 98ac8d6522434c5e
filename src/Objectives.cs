using UnityEngine;

[System.Serializable]
public class Objectives
{
    public GameObject HighlightedObject;
    public string objectiveText;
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
