/*
 * Thin wrapper over a Scrollbar's value; GameManager resets it to 0 at each start and sets 1 on
 * completion.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBarController : MonoBehaviour {

	public Scrollbar scrollbar;

	// Use this for initialization
	void Start () {
	}
	
	public void setProgressValue(float val){
		
		scrollbar.value = val;
	}

	public float getProgressValue(){
		return scrollbar.value;
	}

	public void resetProgressBar(){
		scrollbar.value = 0;
	}
}
