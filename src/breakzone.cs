/*
 * Trigger that flags a Car as inside a brake zone while it overlaps, which slows civilian cars.
 */
using UnityEngine;

public class breakzone : MonoBehaviour {
	
	void OnTriggerEnter ( Collider coll ) {
		if (coll.GetComponent<Car>())
			coll.GetComponent<Car>().inBrakeZone = true;
	}
	void OnTriggerExit ( Collider coll ) {
		if (coll.GetComponent<Car>())
			coll.GetComponent<Car>().inBrakeZone = false;
	}
}
