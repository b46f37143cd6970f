using System;
using UnityEngine;
[Serializable]
public class RotateAround : MonoBehaviour {

	public Transform target;
	public virtual void Start() {
		
	}
	
	// Update is called once per frame
	public virtual void Update() {

// Circles the target's position at 10 degrees per second around the world up axis.
transform.RotateAround(target.position, Vector3.up, 10 * Time.deltaTime);
	}
}
