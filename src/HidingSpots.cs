using UnityEngine;

/// <summary>
/// An empty component: both Start and Update do nothing.
/// </summary>
public class HidingSpots : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
