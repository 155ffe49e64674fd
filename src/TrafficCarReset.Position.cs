using UnityEngine;

public partial class TrafficCarReset {

	/// <summary>
	/// Where the car stood at start, in its parent's space.
	/// </summary>
	private Vector3 initPos;
}
