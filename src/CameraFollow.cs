using UnityEngine;

/// <summary>
/// On the camera mover, whose child 0 is the camera. Keeps the mover on the selected unit unless
/// dragCamera is on; then a tap pans it to the tapped ground point (how the sniper is aimed).
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public static CameraFollow Instance;
    public bool dragCamera;
    public bool shake;

    private Vector3 cameraRest;         // the camera's local position between shakes
    private float shakeEndTime;

    private void Awake()
    {
        Instance = this;
        cameraRest = transform.GetChild(0).localPosition;
    }

    private void Update()
    {
        if (dragCamera)
        {
            // Top-down view: screen x, y are world x, z.
            if (Input.GetMouseButtonUp(0))
            {
                transform.position = new Vector3(Input.mousePosition.x, transform.position.y, Input.mousePosition.y);
            }
        }
        else
        {
            // No GameManager in the tutorial.
            CharacterStates unit = AI.GameManager.Instance ? AI.GameManager.Instance.selectedUnit : TutorialScript.Instance.selectedUnit;
            transform.position = unit.transform.position;
        }
        if (shake)
        {
            Shake();
        }
    }

    /// <summary>
    /// Jolts the camera for 0.3 s, then puts it back and clears shake.
    /// </summary>
    private void Shake()
    {
        Transform cam = transform.GetChild(0);
        if (shakeEndTime == 0)
        {
            shakeEndTime = Time.time + 0.3f;
        }
        if (Time.time < shakeEndTime)
        {
            cam.localPosition = cameraRest + new Vector3(Random.Range(-0.3f, 0.3f), 0, Random.Range(-0.3f, 0.3f));
        }
        else
        {
            cam.localPosition = cameraRest;
            shake = false;
            shakeEndTime = 0;
        }
    }

    /// <summary>
    /// The HUD's camera button.
    /// </summary>
    public void DragCameraPressed()
    {
        dragCamera = !dragCamera;
    }
}
