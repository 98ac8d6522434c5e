/*
 * Holds one inspector-editable text field, startMessage, and has no behavior of its own.
 */
using UnityEngine;

public class NotificationMessages : MonoBehaviour
{
    public string startMessage;
}
