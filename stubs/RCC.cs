// Stand-in for the car physics asset (RCC): no physics. SpawnRCC places an active copy of the car
// and keeps it as the player's car.
using UnityEngine;

public class RCC {
	public static RCC_CarControllerV3 playerVehicle;

	public static RCC_CarControllerV3 SpawnRCC (RCC_CarControllerV3 vehiclePrefab, Vector3 position, Quaternion rotation, bool registerAsPlayerVehicle, bool isControllable, bool isEngineRunning) {
		RCC_CarControllerV3 car = Object.Instantiate (vehiclePrefab, position, rotation);
		car.gameObject.SetActive (true);
		car.engineRunning = isEngineRunning;
		if (registerAsPlayerVehicle) {
			RegisterPlayerVehicle (car, isControllable, isEngineRunning);
		}
		return car;
	}

	public static void RegisterPlayerVehicle (RCC_CarControllerV3 vehicle, bool isControllable, bool engineState) {
		playerVehicle = vehicle;
	}

	public static void DeRegisterPlayerVehicle () {
		playerVehicle = null;
	}
}

public class RCC_CarControllerV3 : MonoBehaviour {
	public bool engineRunning;
	public float steerAngle;
	public float clutchInertia;
	public float maxspeed;

	public void StartEngine (bool instantStart) {
		engineRunning = true;
		Debug.Log ("RCC: engine started");
	}
}

public class RCC_AICarController : MonoBehaviour { }
