using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Flies the player along the path the tunnel's head records, at speed, facing its way.
/// </summary>
public class CameraMove : MonoBehaviour {

	public float speed;
	public newProceduralmeshMaking myTunel;

	public void Update () {
		List<Vector3> path = myTunel.path;
		float step = speed * Time.deltaTime;

		while (step > 0) {
			// Points already behind the player are passed over.
			while (path.Count > 0 && Vector3.Dot(path[0] - transform.position, transform.forward) <= 0)
				path.RemoveAt(0);

			if (path.Count == 0) {
				transform.position += transform.forward * step;
				return;
			}

			Vector3 toNext = path[0] - transform.position;
			transform.rotation = Quaternion.LookRotation(toNext);
			if (toNext.magnitude > step) {
				transform.position += toNext.normalized * step;
				return;
			}
			step -= toNext.magnitude;
			transform.position = path[0];
			path.RemoveAt(0);
		}
	}
}
