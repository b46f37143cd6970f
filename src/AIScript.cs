using System;
using UnityEngine;
[Serializable]
public class AIScript:MonoBehaviour {
	// The waypoint the runner runs to; saved at a checkpoint and restored on revive.
	[NonSerialized] public static int index;
	public Transform[] waypoints;
	public float speed=10;
	private bool run;
	private CharacterController character;
	public virtual void Start() {
	index=0;
	character=(CharacterController)GetComponent(typeof(CharacterController));
	}
	public virtual void EableRun() {run=true;}
	public virtual void Stop() {run=false;}
	// Faces the waypoint and moves to it; after the last one it starts again at 0, as the runway is a ring.
	public virtual void Update() {
	if(!run)return;
	var to=waypoints[index].position-transform.position;
	to.y=0;
	var rot=transform.eulerAngles;
	rot.y=Mathf.Atan2(to.x,to.z)*Mathf.Rad2Deg;
	transform.eulerAngles=rot;
	var step=speed*Time.deltaTime;
	if(to.magnitude<=step){character.Move(to);index=(index+1)%waypoints.Length;}
	else character.Move(transform.forward*step);
	}
}
