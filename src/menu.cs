/*
 * Runs the main menu as play, help and quit screens with at most one flag set at a time, and
 * Escape and the buttons move between them. Play starts an asynchronous load of RingRunway and
 * shows a loading label until the scene replaces this one. Music and sound toggles are stored in
 * PlayerPrefs, where 0 means on.
 */
using System;
using UnityEngine;
[Serializable]
public class menu:MonoBehaviour {
float native_width = 1280;
	float native_height = 800;
	 AsyncOperation async = null;
	 float progress;
public Texture progressBar;
public Texture empty_progressBar;
private bool loading;
	private bool isplay;
	private bool isquit;
	private bool ishelp;
public Texture title;
public Texture quit_bg;
public Texture help_bg;
public GUIStyle play_btn;
public GUIStyle help_btn;
public GUIStyle music_off;
public GUIStyle music_on;
public GUIStyle sound_on;
public GUIStyle sound_off;
public GUIStyle yes;
public GUIStyle no;
public GUIStyle ls;
public AudioClip bg_music;
public AudioClip click_sound;
public Texture load_text;
  public virtual void Start () {
	// Returns time to normal, since the game scene may have left it frozen on game over or pause.
	Time.timeScale=1;
  	if(PlayerPrefs.GetInt("music")==0){
		audio.loop=true;audio.clip=bg_music;audio.Play();}
	isplay=true;
  }
  
  // Update is called once per frame
  public virtual void Update () {
  	if(Input.GetKeyUp(KeyCode.Escape)){
		  if(PlayerPrefs.GetInt("sound")==0)
						audio.PlayOneShot(click_sound);

  		// Escape opens the quit prompt from the play screen and returns to play from help or quit.
  		// During loading no flag is set, so only the click sound plays.
  		if(isplay){isquit=true;ishelp=false;isplay=false;}
  	else if(ishelp){isquit=false;ishelp=false;isplay=true;}
  	else if(isquit){isquit=false;ishelp=false;isplay=true;}
  	}
  }
	
  public virtual void OnGUI()
  {
	  // Compute a scale factor based on the actual screen width.
		float scaleX = Screen.width / native_width;
		float scaleY = Screen.height / native_height;
		
		// Scale the GUI using a transformation matrix.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scaleX, scaleY, 1)); 
	if(isplay){
		GUI.DrawTexture(new Rect(20,50,title.width*2,title.height*2),title);
 	if(GUI.Button(new Rect(360, 400, 335, 276),"",play_btn))
 					{
						if(PlayerPrefs.GetInt("sound")==0)
						audio.PlayOneShot(click_sound);
						// Clearing isplay hides the menu buttons while the scene loads.
						async=Application.LoadLevelAsync("RingRunway");
						isplay=false;
						loading=true;
						
					}
						
	// Each toggle shows the button for the current state and writes the opposite value.
	if(PlayerPrefs.GetInt("music")==0)
 					{
 						if(GUI.Button(new Rect(1170, 400, 95, 85),"",music_on))
 						{
							 if(PlayerPrefs.GetInt("sound")==0)
							audio.PlayOneShot(click_sound);
 							PlayerPrefs.SetInt("music",1);
 							audio.Stop();
 						}
 					}
 					else
 					{
 						if(GUI.Button(new Rect(1170, 400, 95, 85),"",music_off))
 						{
							if(PlayerPrefs.GetInt("sound")==0)
							audio.PlayOneShot(click_sound);
 							PlayerPrefs.SetInt("music",0);
 							audio.loop=true;audio.clip=bg_music;audio.Play();
 						}
 					}
					
					if(PlayerPrefs.GetInt("sound")==0)
 					{
 						if(GUI.Button(new Rect(1170, 500, 95, 85),"",sound_on))
 						{PlayerPrefs.SetInt("sound",1);}
						
					}
 					else
 					{
 						if(GUI.Button(new Rect(1170, 500, 95, 85),"",sound_off))
 						{
							if(PlayerPrefs.GetInt("sound")==0)
							audio.PlayOneShot(click_sound);
							PlayerPrefs.SetInt("sound",0);}
 					}
 					
 				if(GUI.Button(new Rect(1170, 600, 95, 85),"",help_btn))
					{
						if(PlayerPrefs.GetInt("sound")==0)
						audio.PlayOneShot(click_sound);
						ishelp=true;
						isplay=false;
						isquit=false;
					}
					}
					else if(ishelp)
					{
						// The help screen is one full-screen button, so a tap anywhere returns to
						// the play screen.
						GUI.DrawTexture(new Rect(0,0,native_width,native_height),help_bg);
						if(GUI.Button(new Rect(0,0,native_width,native_height),"",ls))
					{
						isquit=false;
						ishelp=false;
						isplay=true;
					}
					}
					else if(isquit)
					{
						GUI.DrawTexture(new Rect(640-quit_bg.width/2,400-quit_bg.height/2,quit_bg.width,quit_bg.height),quit_bg);
						if(GUI.Button(new Rect(400, 420, 164, 84),"",yes))
					{
						Application.Quit();
					}
					if(GUI.Button(new Rect(800, 420, 119, 84),"",no))
					{
						if(PlayerPrefs.GetInt("sound")==0)
						audio.PlayOneShot(click_sound);
						isquit=false;
						ishelp=false;
						isplay=true;
					}
					}
	if(async !=null && loading){
	GUI.DrawTexture(new Rect(native_width-load_text.width , native_height-load_text.height ,load_text.width, load_text.height),load_text);
	}	
	
	
	}

}
