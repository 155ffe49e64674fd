/*
 * Added to the player vehicle at run start by GameManager, which sets gameManager. Finish triggers
 * complete the run, checkpoint triggers carrying a CheckpointInf report its allowed time, and
 * hitting an Enemy-tagged body fails the run.
 */
using UnityEngine;

public class VehicalFinishCollider : MonoBehaviour {

	public GameManager gameManager;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Finish") {
			gameManager.trackComplete ();
		}
		if (other.gameObject.tag == "Checkpoint" && other.gameObject.GetComponent<CheckpointInf> () != null) {
			GTSoundManager.instance_.PlayMusic (GTSoundManager.SoundName.CHECKPOINT);
			gameManager.checkpointCross (other.gameObject.GetComponent<CheckpointInf> ().checkpointTime);
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Enemy") {
			GTSoundManager.instance_.PlayMusic (GTSoundManager.SoundName.ACCIDENT);
			// The hit AI car's controller is switched off.
			collision.gameObject.GetComponent<RCC_AICarController> ().enabled = false;
			gameManager.gameover ();
		}
	}
}
