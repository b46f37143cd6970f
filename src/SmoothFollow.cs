using System;
using UnityEngine;
[Serializable]
public class SmoothFollow:MonoBehaviour {
	public Transform target;
	// Degrees around the target's up axis from behind it, and the distance.
	public float Cam_y=25;
	public float dis_=75;
	public float height=30;
	public virtual void LateUpdate() {
	if(!target)return;
	var rot=transform.eulerAngles;
	rot.y=target.eulerAngles.y+Cam_y;
	transform.eulerAngles=rot;
	var pos=target.position-transform.forward*dis_;
	pos.y+=height;
	transform.position=pos;
	}
}
