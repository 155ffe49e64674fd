using UnityEngine;

namespace IxviDor
{
	/// <summary>
	/// Added to the player's car at spawn; hands each road checkpoint it meets to its track's
	/// controller.
	/// </summary>
	public class FRoadDistCalVehical : MonoBehaviour {

		public FRoadDistCalController fRoadDistCalScript;

		void OnTriggerEnter (Collider other) {
			FRoadDistCheckpointInfo checkpoint = other.gameObject.GetComponent<FRoadDistCheckpointInfo> ();
			if (checkpoint != null) {
				fRoadDistCalScript.checkpointPassed (checkpoint);
			}
		}
	}
}
