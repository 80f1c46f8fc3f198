/*
 * Freezes game time for four real seconds, then hides itself and restores timeScale; the realtime
 * wait still advances at timeScale 0.
 */
using UnityEngine;
using System.Collections;

public class CountLoading : MonoBehaviour {

    void Start () {
        Time.timeScale = 0;

        StartCoroutine(waitForLoadCorutine());
    }
        	
	IEnumerator waitForLoadCorutine()
    {
        yield return new WaitForSecondsRealtime(4f);
        gameObject.SetActive(false);
        Time.timeScale = 1;
    }
}
