/*
 * Keeps the GameObject it is attached to alive across scene loads.
 */
using UnityEngine;

public class GVAllPluginsDonotDestroy : MonoBehaviour
{
	void Start ()
	{
		DontDestroyOnLoad (this.gameObject);
	}
}
