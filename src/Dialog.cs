using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types messages into the Text it sits on, one letter at a time. Callers start a new message
/// without stopping the old one, so a newer message supersedes one still typing.
/// </summary>
public class Dialog : MonoBehaviour
{
    public static Dialog Instance;
    public float letterDelay = 0.02f;
    // Counts the messages started; a typing loop stops once a newer one has begun.
    private int messageCount;

    private void Awake()
    {
        Instance = this;
    }

    public IEnumerator DisplayString(string message)
    {
        int thisMessage = ++messageCount;
        Text text = GetComponent<Text>();
        text.text = "";
        foreach (char letter in message)
        {
            if (thisMessage != messageCount)
            {
                yield break;
            }
            text.text += letter;
            yield return new WaitForSeconds(letterDelay);
        }
    }
}
