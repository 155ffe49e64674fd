/*
 * Time bar that scales fill's width by a fraction; Start caches the full width, e.g. 300 with
 * progress 0.5 gives 150.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeProgressController : MonoBehaviour {

	public RectTransform fill;
	public float width;

	void Start () {
		width = fill.sizeDelta.x;
	}
	
	void OnEnable(){
	}

	public void setProgress(float prog){
		if (width != 0) {
			fill.sizeDelta = new Vector2 (width * prog, fill.sizeDelta.y);
		}
	}

	public float getProgress(){
		return fill.sizeDelta.x/width;
	}
}
