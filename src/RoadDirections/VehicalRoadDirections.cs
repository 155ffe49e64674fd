using UnityEngine;

namespace RoadDirections
{
	/// <summary>
	/// Added to the player's car at spawn; hands what it meets to its track's road directions.
	/// </summary>
	public class VehicalRoadDirections : MonoBehaviour {

		public RoadDirectionsController roadDirectionsScript;

		void OnTriggerEnter (Collider other) {
			roadDirectionsScript.vehicalEntered (other.gameObject);
		}
	}
}
