using UnityEngine;

namespace RoadDirections
{
	/// <summary>
	/// One per track: shows the left or right arrow, with the turn sound, when the car meets one
	/// of the track's turn points.
	/// </summary>
	public class RoadDirectionsController : MonoBehaviour {

		public GameObject[] leftTurns;
		public GameObject[] rightTurns;
		public GameObject leftArrow;
		public GameObject rightArrow;

		public void vehicalEntered (GameObject other) {
			if (System.Array.IndexOf (leftTurns, other) >= 0) {
				showArrow (leftArrow);
			} else if (System.Array.IndexOf (rightTurns, other) >= 0) {
				showArrow (rightArrow);
			}
		}

		void showArrow (GameObject arrow) {
			arrow.SetActive (true);
			GTSoundManager.instance_.PlayMusic (GTSoundManager.SoundName.TURN);
		}
	}
}
