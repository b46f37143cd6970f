/*
 * Unmutes this object's audio only while the referenced character is in the Run Cat state, time is
 * running and music is on.
 */
using System;
using UnityEngine;
[Serializable]
public class running_sound:MonoBehaviour {
	private Animator anim;
	public GameObject banda;
	public virtual void Start () {
    anim=(Animator)banda.GetComponent("Animator");
	}
	
	// Update is called once per frame
	public virtual void Update () {
		  	if(anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Run Cat") && Time.timeScale>0 && PlayerPrefs.GetInt("music")==0)
   			{
			audio.mute=false;
		}
		else {audio.mute=true;}
	}
}
