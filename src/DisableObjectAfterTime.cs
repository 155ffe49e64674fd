/*
 * Each time the object is enabled, a coroutine waits disableAfter scaled seconds and then
 * deactivates it.
 */
using UnityEngine;
using System.Collections;

public class DisableObjectAfterTime : MonoBehaviour {

	[Header("Disable this object after (seconds)")]
	public float disableAfter = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable(){
		StartCoroutine(disableAfterTime());
	}

	IEnumerator disableAfterTime(){
		yield return new WaitForSeconds (disableAfter);
		gameObject.SetActive (false);
	}
}
