/*
 * Handles the player's trigger contacts. Hurdles kill the player by messaging
 * PlayerRelativeControl1 on the same object, and tagged zones swing the camera. Named tutorial
 * triggers freeze time and raise hint flags, and regen points store the checkpoint that the revive
 * panel reads back.
 */
using System;
using UnityEngine;
using System.Collections;
[Serializable]
public class death_collider:MonoBehaviour {
  public float mytime;
  public virtual void Start() {anim=(Animator)gameObject.GetComponent("Animator");}
    private Animator anim;
  public virtual void Update() {
    }
public AudioClip murda;
/// <summary>
/// AI index at the last checkpoint, copied back into AIScript.index on revive.
/// </summary>
[NonSerialized] public static int regen_index;
public virtual IEnumerator play_sound()
 {
	 audio.PlayOneShot(murda);
	 yield return new WaitForSeconds(5);
	 sound_playing=false;
	 }
private bool sound_playing=false;
  public virtual void OnTriggerEnter(Collider other) {
	  if(other.gameObject.tag.Equals("Hurdle"))
	  	 {
	  	 	 Debug.Log("uuuuuu");
	  	 mytime=Time.time +0.1f;
	  	 if(Time.time >mytime)
	  	 	 { 
	  	 	 Time.timeScale=0; 
	  	 	  
	  	 	  }
	  	 // sound_playing blocks repeat death sounds for 5 seconds after the sound starts.
	  	 if(PlayerPrefs.GetInt("sound")==0&&!sound_playing)
	  	 {
	  	 	 sound_playing=true;
	  	StartCoroutine(play_sound());
	  	 }
	  	 // These messages reach methods on PlayerRelativeControl1, so both components must sit on
	  	 // the same object. death is sent last, after motion is zeroed and the camera swung.
	  	 gameObject.SendMessage("Stop");
		 gameObject.SendMessage("abc");
		 gameObject.SendMessage("cam_rot");
	  	 anim.SetBool("dead",true);
	  	 gameObject.SendMessage("death");
	  	 }
		 if(other.gameObject.tag.Equals("trig_rot"))gameObject.SendMessage("cam_rot");
		if(other.gameObject.tag.Equals("trig_rot_back"))gameObject.SendMessage("cam_rot_back");
		// A stored 0 means the hint is unseen; the swipe handler in PlayerRelativeControl1 sets
		// "fsd" and "fsj" to 1.
		if(other.gameObject.name.Equals("fsd")&& PlayerPrefs.GetInt("fsd")==0)
		{
				Time.timeScale=0;
			 PlayerRelativeControl1.showSlideDownHint=true;
		}
		if(other.gameObject.name.Equals("fsj")&& PlayerPrefs.GetInt("fsj")==0)
		{
				Time.timeScale=0;
			 PlayerRelativeControl1.showSingleJumpHint=true;
		}
		if(other.gameObject.name.Equals("fdj")&& PlayerPrefs.GetInt("fdj")==0)
		{
				 Time.timeScale=0;
			 PlayerRelativeControl1.showDoubleJumpHint=true;
		}
		
		 	// Saves position and rotation into the statics that the revive button restores.
		 	if(other.gameObject.tag.Equals("regen_point"))
		 		{
		 			regen_index=AIScript.index;
		 			PlayerRelativeControl1.last_position=transform.position;
		 			PlayerRelativeControl1.last_rotation.x=transform.eulerAngles.x;
		 			PlayerRelativeControl1.last_rotation.y=transform.eulerAngles.y;
		 			PlayerRelativeControl1.last_rotation.z=transform.eulerAngles.z;
		 			
		 		}

  }
public virtual void OnTriggerExit(Collider other)
{
	if(other.gameObject.tag.Equals("trig_rot"))gameObject.SendMessage("cam_orig");
		if(other.gameObject.tag.Equals("trig_rot_back"))gameObject.SendMessage("cam_orig");
}
}
