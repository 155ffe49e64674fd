using UnityEngine;

namespace IxviDor
{
	/// <summary>
	/// One per track: its road checkpoints in road order, the first at the start and the last at
	/// the finish; reports how much of the road the car has covered to the game manager.
	/// </summary>
	public class FRoadDistCalController : MonoBehaviour {

		public FRoadDistCheckpointInfo[] distCheckpoints;
		public GameManager gameManager;

		void Awake () {
			for (int i = 0; i < distCheckpoints.Length; i++) {
				distCheckpoints [i].index = i;
			}
		}

		public void resetDistCheckpoints () {
			for (int i = 0; i < distCheckpoints.Length; i++) {
				distCheckpoints [i].isPassed = false;
			}
		}

		public void checkpointPassed (FRoadDistCheckpointInfo checkpoint) {
			if (checkpoint.isPassed) {
				return;
			}
			checkpoint.isPassed = true;
			if (checkpoint.index == distCheckpoints.Length - 1) {
				gameManager.progressComplete ();
			} else {
				gameManager.progressVal (roadLength (checkpoint.index) / roadLength (distCheckpoints.Length - 1));
			}
		}

		/// <summary>
		/// The road's length from the first checkpoint to the one at that index.
		/// </summary>
		float roadLength (int index) {
			float length = 0;
			for (int i = 1; i <= index; i++) {
				length += Vector3.Distance (distCheckpoints [i - 1].transform.position, distCheckpoints [i].transform.position);
			}
			return length;
		}
	}
}
