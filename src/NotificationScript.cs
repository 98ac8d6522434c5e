/*
 * Each enable blocks notifications on the AI game manager for four seconds, then re-allows them
 * and deactivates itself so the next enable restarts the timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationScript : MonoBehaviour
{

    private void OnEnable()
    {
		StartCoroutine(Notify());
    }

    IEnumerator Notify()
    {
		if(AI.GameManager.Instance)
		{
			AI.GameManager.Instance.CanShowNotification = false;
			yield return new WaitForSeconds(4.0f);
			AI.GameManager.Instance.CanShowNotification = true;
			gameObject.SetActive(false);
		}

    }
}
