/*
 * Waypoint node for Car traffic; in the editor it draws a green line, 5 units up, to each non-null
 * next waypoint.
 */
using UnityEngine;
using System.Collections.Generic;

public class WP : MonoBehaviour
{
	public List<Transform> next_wps;
	public Transform[] prev_wps;
	void OnDrawGizmos()
	{
		foreach( Transform trans in next_wps ) {
			if (trans != null)
			{
				Gizmos.color = Color.green;
				Gizmos.DrawLine(new Vector3(transform.position.x,transform.position.y+5,transform.position.z),
					new Vector3(trans.position.x,trans.position.y+5,trans.position.z));
				
			}
		}
	}
}
