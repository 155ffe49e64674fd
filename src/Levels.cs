using UnityEngine;
using RoadDirections;
using IxviDor;

[System.Serializable]
public class LevelInfo{
	public GameObject environment;
	public Transform startingPos;
	public RoadDirectionsController roadDirectionsScript;
	public FRoadDistCalController roadDistCalScript;

	/// <summary>
	/// The countdown total for challenge mode and the divisor for the time bar, so it must not be
	/// zero.
	/// </summary>
	[Header("Challange Mode Time in Seconds")]
	public float challangeTime = 150;
}
public class Levels : MonoBehaviour {
	public LevelInfo[] levelInfos;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
