using UnityEngine;

/// <summary>
/// Holds the expected seconds to reach this checkpoint, read when the player's car enters its
/// trigger.
/// </summary>
public class CheckpointInf : MonoBehaviour {

	[Header("Checkpoint Time in Seconds")]
	public float checkpointTime = 50.0f;
	// Use this for initialization
	void Start () {
	
	}
}
