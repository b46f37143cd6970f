/*
 * A joystick object whose Disable hides its whole GameObject.
 */
using System;
using UnityEngine;
[Serializable]
public class Joystick:MonoBehaviour {
	public virtual void Disable() {gameObject.SetActive(false);}
}
