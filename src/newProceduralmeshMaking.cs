using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The tunnel's head: it flies forward at speed and every ratio seconds adds a ring and a mesh
/// segment behind it, recording the ring centre in path for the player to follow.
/// </summary>
[System.Serializable]
public class newProceduralmeshMaking : TunelFragment {

	public float speed;
	public float ratio;
	public Vector3 omega;

	public List<Vector3> path = new List<Vector3>();

	private bool _sinus;
	private bool _spiral;
	private float _roll;

	public override void Start () {
		base.Start();
		UnPauseInvokes();
	}

	public override void Update () {
		transform.position += transform.forward * speed * Time.deltaTime;

		if (_spiral)
			_roll += omega.z * Time.deltaTime;

		Vector3 heading = new Vector3(0, 0, _roll);
		// The sine mode sways the heading by omega degrees either way.
		if (_sinus)
			heading += omega * Mathf.Sin(Time.time);
		transform.eulerAngles = heading;
	}

	public void AddRing()
	{
		// With NoTunel the ring is still taken, but no visible segment is made from it.
		if (NoTunel)
			GetPoints();
		else
			CreateAMesh();
		path.Add(centrePos);
	}

	public override void CreateAMesh()
	{
		base.CreateAMesh();
		// A built segment stays where it was laid, not riding along with the head.
		mf.transform.parent = null;
	}

	public void SinusMovement(bool on)
	{
		_sinus = on;
	}

	public void Spiral(bool on)
	{
		_spiral = on;
	}

	public void PauseInvokes()
	{
		CancelInvoke("AddRing");
	}

	public void UnPauseInvokes()
	{
		InvokeRepeating("AddRing", ratio, ratio);
	}
}
