using UnityEngine;

public partial class TrafficCarReset : MonoBehaviour {

	/// <summary>
	/// A zero position serves as "not yet recorded", so resetPos does nothing until Start stores
	/// the real one.
	/// </summary>
	public TrafficCarReset(){
		initPos = new Vector3 (0,0,0);
	}
	// Use this for initialization
	void Start () {
		initPos = gameObject.transform.localPosition;
	}

	/// <summary>
	/// Returns the car to where it started each time it is re-enabled.
	/// </summary>
	void OnEnable(){
		resetPos ();
	}

	void resetPos(){
		if (!initPos.Equals (new Vector3(0.0f,0.0f,0.0f))) {
			gameObject.transform.localPosition = initPos;
		}
	}

	public void resetCarPos(){
		resetPos ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
