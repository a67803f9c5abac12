/*
 * Spins its object about its local forward axis at speed degrees per second.
 */
using UnityEngine;

public class LoadingIndicator : MonoBehaviour {

	public float speed;

	private Transform tform;

	void Start () {
		tform = transform;
	}

	void Update () {
		tform.Rotate (Vector3.forward, Time.deltaTime * speed, Space.Self);
	}
}
