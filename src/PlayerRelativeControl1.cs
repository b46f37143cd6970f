/*
 * Drives a tap-and-swipe runner. A tap starts the run, an upward swipe jumps and a downward swipe
 * rolls, and Update moves the CharacterController from the jump velocity plus a strong gravity.
 * death_collider reaches this class in two ways: by SendMessage (abc, cam_rot, death) and through
 * the static checkpoint and hint fields it writes. death freezes time and sets the game-over
 * state, which OnGUI draws as either a plain result panel or a paid revive panel. Banked coins,
 * best score and the sound and hint flags live in PlayerPrefs, where 0 means on or not yet seen.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable,RequireComponent(typeof(CharacterController))]
public class PlayerRelativeControl1:MonoBehaviour{

  /// <summary>
  /// Statics outlive a scene reload, so restarting resets the coin count, timer and checkpoint
  /// here. timeScale is reset because death and pause leave it at 0.
  /// </summary>
  public virtual void Start() {
     Time.timeScale=1;
	 coinCount=0;
   high=PlayerPrefs.GetInt("high");
	 time=0;
	 last_position=Vector3.zero;
	 last_rotation=Vector3.zero;
	 thisTransform=(Transform)GetComponent(typeof(Transform));
	 character=(CharacterController)GetComponent(typeof(CharacterController));
	 anim=(Animator)gameCharacter.GetComponent("Animator");
	var spawnPosition=GameObject.Find("PlayerSpawn");
	// Without an object named PlayerSpawn, the player keeps its placed position.
	if(spawnPosition)thisTransform.position=spawnPosition.transform.position;
    }
 /// <summary>
 /// GetInt returns 0 for a missing key, so sound plays until the player turns it off.
 /// </summary>
 public virtual void coin_audio() { if(PlayerPrefs.GetInt("sound")==0)audio.PlayOneShot(coin);}
 public Texture coin_bg;
 public Texture score_bg;
 public Texture bscore_bg;
  public Texture gameover;
  public Texture gamepaused;
  public Texture revive;
  public Texture s_jump;
  public Texture d_jump;
  public Texture slide_down;
  public GUIStyle pause;
  public GUIStyle mainmenu;
  public GUIStyle resume;
  public GUIStyle restart;
public GUIStyle yes;
public GUIStyle no;
public Joystick moveJoystick;
public Joystick rotateJoystick;

public virtual void OnEndGame()
{
	// Disable joystick when the game ended
	moveJoystick.Disable();
	rotateJoystick.Disable();
	// Don't allow any more control changes when the game ended

	enabled = false;
}
 private Vector3 jumpDirection;
 [System.NonSerialized]public static Vector3 last_position;
 [System.NonSerialized]public static Vector3 last_rotation;
 private float slowdown;
 private float high;
 private int jnum;//2 number allowed for dual jump
 private int score;
 [System.NonSerialized]public static int coinCount;
 private bool slowingDown;
 private bool running;
 private bool isPaused;
 private bool isGameOver;
 private bool jumpLocked;
 [System.NonSerialized] public static bool halka;
 [System.NonSerialized] public static bool showSlideDownHint;
 [System.NonSerialized] public static bool showSingleJumpHint;
 [System.NonSerialized] public static bool showDoubleJumpHint;
 [System.NonSerialized] public static bool ft;

 /// <summary>
 /// Reached by SendMessage from death_collider. Waits 2.2 s of scaled time, then banks this run's
 /// coins into "cc" and scores the run (12 s of running gives ceil(50.004) = 51). It stores the
 /// score as the best if it is higher, then freezes time so OnGUI's game-over panel takes over.
 /// </summary>
 public virtual System.Collections.IEnumerator death()
 {
	 running=false;
yield return new WaitForSeconds(0.2f);

 yield return new WaitForSeconds (2);
 PlayerPrefs.SetInt("cc",coinCount + PlayerPrefs.GetInt("cc"));
 isGameOver=true;
score=Mathf.CeilToInt(time*4.167f);
if(score>high)
 PlayerPrefs.SetInt("high",score);
 Time.timeScale=0;
}public virtual float GetDistance() {
	 // Casts 100 units straight down; if nothing is hit, the default RaycastHit gives a distance
	 // of 0.
	 RaycastHit hit=new RaycastHit();
	 Debug.DrawRay(transform.position, Vector3.down * 100, Color.green);
	 Physics.Raycast(transform.position, Vector3.down, out hit, 100);
	 return hit.distance;
	 }

 
 public GUIStyle labelStyle;
 
 public AudioClip coin;
 public AudioClip jump;
 public AudioClip jump2;
 public AudioClip duck;

 public Transform cameraPivot = null;
 public float forwardSpeed;
 public float backwardSpeed = 1;
 public float sidestepSpeed = 1;
 /// <summary>
 /// Initial upward jump velocity. With the ×15 gravity in Update and a gravity.y of -9.81, a jump
 /// of 75 peaks after about 0.51 s.
 /// </summary>
 public float jumpSpeed = 75;
 public float inAirMultiplier = 0.25f;
 public Vector2 rotationSpeed = new Vector2(10, 5);

 private Transform thisTransform;
 private CharacterController character;
 private Vector3 cameraVelocity;
 private Vector3 velocity;
	public GameObject gameCharacter;
	private Animator anim;
    public SmoothFollow cameraFollow;
 /// <summary>
 /// Zeroes the jump velocity so a death stops the character's motion.
 /// </summary>
 public virtual void abc() {
 velocity=Vector3.zero;
 }
 /// <summary>
 /// Camera offsets for rotation trigger zones; cam_orig restores the default 25 and 75 when the
 /// zone is left.
 /// </summary>
 public virtual void cam_rot() {
cameraFollow.Cam_y=140;
cameraFollow.dis_=110;
 }
 public virtual void cam_rot_back() {
cameraFollow.Cam_y=0;
cameraFollow.dis_=75;
 }
 public virtual void cam_orig() {
cameraFollow.Cam_y=25;
cameraFollow.dis_=75;
 }
private float dis_down;
/// <summary>
/// The delay is in scaled time, so pausing within the 0.55 s also delays the sound.
/// </summary>
public virtual IEnumerator jump_sound()
 {
	 yield return new WaitForSeconds(0.55f);
	 audio.PlayOneShot(jump);
	 }
 // Update is called once per frame
 public virtual void Update () {
	 	// After a jump, forward speed falls from 50 times the facing direction to zero over half a
	 	// second (slowdown rises by 2 per second).
	 	if(slowingDown)
	 		{
	 			// Lerp clamps t at 1, so after 0.25 s the speed is 25 times the facing direction.
	 			// Both components then reach exactly 0, which lets the equality check end the
	 			// phase.
	 			slowdown+=Time.deltaTime*2;
	 			velocity.x=Mathf.Lerp(jumpDirection.x*50, 0, slowdown);
	 			velocity.z=Mathf.Lerp(jumpDirection.z*50, 0, slowdown);
	 			if(velocity.x==0&&velocity.z==0)
	 			{
	 				slowdown=0;
	 				slowingDown=false;
	 			}
	 		}
	 		// Escape is ignored once the game is over, so the frozen result panel cannot be
	 		// unfrozen this way.
	 		if(Input.GetKeyUp(KeyCode.Escape)){
	 			if(!isGameOver){
	 			if(isPaused){
	 			Time.timeScale=1;
	 			isPaused=false;
	 		}
	 			else if(!isPaused){
	 			Time.timeScale=0;
	 			isPaused=true;
	 		}
	 			}
	 		}
	 	// The timer advances only while running, and both the live and final scores are computed
	 	// from it.
	 	if(running)time+=Time.deltaTime;
 // Before the run starts, a press sets Run to 1, sends EableRun and enables the camera follow.
 // Once running, a press only records its position for the swipe test on release.
 if (Input.GetMouseButtonDown(0)) {
	 if(anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Idle"))running=true;
		if(anim.GetFloat("Run")>=1)pos=Input.mousePosition;
		else{
			anim.SetFloat("Run", 1.0f);	
			gameObject.SendMessage("EableRun");
			((SmoothFollow)GameObject.Find("Main Camera").GetComponent(typeof(SmoothFollow))).enabled=true;
		}
	 
	 }
	 	if (Input.GetMouseButtonUp(0)&&pos.y!=0)
	 {
	// A swipe counts as vertical only when its y change exceeds its x change. Pressing at
	// (100,100) and releasing at (110,300) gives (10,200): an upward swipe and a jump attempt.
	Vector2 mag=Input.mousePosition-(Vector3)pos;
	var key=Vector2.zero;
	if(Mathf.Abs(mag.x)<Mathf.Abs(mag.y))
	{
		
		// jnum counts jumps in progress; only jnum 0 starts one below, and landing returns it to
		// 0.
		if(pos.y<Input.mousePosition.y&&jnum<=1&&!isGameOver&&!isPaused)
		{
			 velocity=character.velocity;
			 jumpDirection=gameCharacter.transform.forward;
			// Acting on the frozen single-jump hint unfreezes time, marks the hint seen in "fsj"
			// and forces jnum to 0 so the jump goes through.
			if(showSingleJumpHint){Time.timeScale=1;
					PlayerPrefs.SetInt("fsj",1);
					showSingleJumpHint=false;
					jnum=0;
				}
			if(jnum==0)
			{
				// jumpLocked stays true until ytrewq runs 0.02 s after landing, which blocks a new
				// jump on the landing frame.
				if(anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Run Cat") && !anim.GetBool("Jump")&&!anim.GetBool("jump2") && !jumpLocked)
				{
				jnum++;
				anim.SetBool("Jump",true);
				jumpLocked=true;
				// The jump carries 40 times the facing direction horizontally; landing zeroes it
				// again.
				velocity.x=jumpDirection.x*40;
				velocity.z=jumpDirection.z*40;velocity.y=jumpSpeed;
				if(PlayerPrefs.GetInt("sound")==0)
				StartCoroutine(jump_sound());
				}
				
			}
			
	}
	else if(pos.y>Input.mousePosition.y&&!isGameOver&&!isPaused){
			// Same handling as the jump hint, stored under "fsd".
			if(showSlideDownHint){Time.timeScale=1;
						PlayerPrefs.SetInt("fsd",1);
						showSlideDownHint=false;
					}
					if(PlayerPrefs.GetInt("sound")==0)
			audio.PlayOneShot(duck);
		// Roll is cleared again once the Rolling Cat state is entered below, so one swipe gives
		// one roll.
		anim.SetBool("Roll",true);
			}
		}
		
	// Zero marks that no press is pending, which the pos.y check above relies on.
	pos=Vector2.zero;
	}
	 // This direction comes from a zero vector and stays zero, so the frame's motion comes only
	 // from the velocity and gravity added below.
	 Vector3 forwardVelocity = thisTransform.TransformDirection(Vector3.zero);
	 forwardVelocity.y = 0;
	 forwardVelocity.Normalize();
	 Vector3 targetVelocity = Vector3.zero;
	 
	 
	 	// While rolling, the collider shrinks to a height of 0.9 with its centre at 0.5. Other
	 	// states restore 1.25 and 0.62, and only when the height differs, so these values are not
	 	// rewritten every frame.
	 	if(anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Rolling Cat")){
	 		if(anim.GetBool("Roll"))anim.SetBool("Roll" , false);
	 				character.height=anim.GetFloat("ColliderHeight");
	 				character.height=0.9f;
	 				var all=character.center;
	 				all.y=0.5f;
	 				character.center=all;
	 		}
	 	else
	 	{
	 		if(character.height != 1.25f )
			{
				var all=character.center;
				all.y=0.62f;
				character.center=all;
	 				character.height=1.25f;
			}
	 	}
		// Landing counts only once the animator is in Jump Up Cat with Jump set. It resets jnum,
		// drops the horizontal speed and unlocks jumping 0.02 s later through qwerty.
		if (Ground_.ground_hit){
			  if(anim.GetBool("Jump"))
		{
			if(anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Jump Up Cat"))
			{
				jnum=0;
				
				velocity.x=0;
				velocity.z=0;
				anim.SetBool("Jump" , false);
				qwerty();
			}
		}
		}
		else if(!anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Rolling Cat"))
		{
      // While airborne and not rolling, gravity acts on the jump velocity 15 times stronger.
      velocity.y = velocity.y + Physics.gravity.y * Time.deltaTime*15;
			targetVelocity.z=-jumpSpeed*0.25f;
		}
			// While rolling nothing is added, so Move receives a zero vector.
			if(!anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Rolling Cat"))
			{
			// Gravity is added once more, unscaled, as a constant downward pull before the sum
			// becomes this frame's displacement.
			forwardVelocity += velocity;
		forwardVelocity += Physics.gravity ;
				forwardVelocity *= Time.deltaTime;
			}
	 
	 character.Move(forwardVelocity);
 }
  private bool stop_;
  		bool hurdle_;

 /// <summary>
 /// qwerty and asdf unlock jumping after 0.02 s and 1 s respectively, through Invoke by method
 /// name.
 /// </summary>
 public virtual void qwerty()=>Invoke("ytrewq", 0.02f);
public virtual void ytrewq()
{
Debug.Log("Single");
jumpLocked=false;
 }
public virtual void asdf()=>Invoke("fdsa", 1.0f);
public virtual void fdsa()
{
Debug.Log("Double");
jumpLocked=false;
 }
	
	public GUISkin gui;
	public int Swidth=1280;
	public int Sheight=800;
    public GroundHit Ground_;
	public Vector2 pos=Vector2.zero;
 [System.NonSerialized]public static float time;
 public float JUMP_time=1;
private float j_time;

 /// <summary>
 /// Everything below is drawn in a fixed 1280×800 space scaled to the screen, so all rects are in
 /// those units.
 /// </summary>
 public virtual void OnGUI () {
 	//load new Scaling
 	AutoResize (1280,800);
 	if(isGameOver)
 	{
 		// The revive panel needs a checkpoint saved by a regen_point trigger and at least 100
 		// banked coins. Otherwise the result panel shows the run's coins, the banked coins and the
 		// score.
 		if((last_position==Vector3.zero&&last_rotation==Vector3.zero) || PlayerPrefs.GetInt("cc")<100)
 		{
 			GUI.DrawTexture(new Rect(640-gameover.width/2,400-gameover.height/2,gameover.width,gameover.height),gameover);
 			GUI.Label(new Rect(355,303,200,40),coinCount.ToString(),labelStyle);
 			GUI.Label(new Rect(1030,303,200,40),PlayerPrefs.GetInt("cc").ToString(),labelStyle);
       GUI.Label(new Rect(670,303,200,40),score.ToString(),labelStyle);
 			if(GUI.Button(new Rect(420, 420, 120, 115),"",mainmenu))
 				Application.LoadLevel("mainmenu");
 			if(GUI.Button(new Rect(720, 420, 120, 115),"",restart))
 				Application.LoadLevel(Application.loadedLevelName);
 	 	}
 	 	else{
		GUI.DrawTexture(new Rect(640-revive.width/2,400-revive.height/2,revive.width,revive.height),revive);
		// Restores the AI index and the checkpoint pose, and clears the animator flags so the next
		// tap takes the start-run path. It charges 100 coins plus the coins banked at death: with
		// 250 banked and 30 from this run, 120 remain.
		if(GUI.Button(new Rect(400, 570, 164, 84),"",yes))
		{
			Time.timeScale=1;
				AIScript.index=death_collider.regen_index;
				anim.SetBool("dead",false);
				anim.SetBool("Jump",false);
				anim.SetBool("jump2",false);
				anim.SetBool("Roll",false);
				anim.SetFloat("Run",0);
				gameObject.transform.position=last_position;
				var rot=gameObject.transform.eulerAngles;
				rot.x=last_rotation.x;
				gameObject.transform.eulerAngles=rot;
				rot=gameObject.transform.eulerAngles;
				rot.y=last_rotation.y;
				gameObject.transform.eulerAngles=rot;
				rot=gameObject.transform.eulerAngles;
				rot.z=last_rotation.z;
				gameObject.transform.eulerAngles=rot;
				PlayerPrefs.SetInt("cc",PlayerPrefs.GetInt("cc")-100-coinCount);
				isGameOver=false;
        cameraFollow.Cam_y=25;
        cameraFollow.dis_=75;
		}
		// Declining clears the checkpoint, so the next frame draws the plain result panel instead.
		if(GUI.Button(new Rect(800, 570, 119, 84),"",no))
		{
			 last_position=Vector3.zero;
 				last_rotation=Vector3.zero;
		}
	}
		
 	}
 	else{
 		// These buttons reload scenes without resetting timeScale here; each scene's Start sets it
 		// back to 1.
 		if(isPaused)
		{
			GUI.DrawTexture(new Rect(640-gameover.width/2,400-gameover.height/2,gameover.width,gameover.height),gamepaused);
			if(GUI.Button(new Rect(320, 430, 120, 115),"",mainmenu))
				Application.LoadLevel("mainmenu");
			if(GUI.Button(new Rect(580, 440, 120, 115),"",restart))
				Application.LoadLevel(Application.loadedLevelName);
			if(GUI.Button(new Rect(870, 440, 120, 115),"",resume))
			{
				isPaused=false;
				Time.timeScale=1;
			}
		}
		else{
      GUI.DrawTexture(new Rect((1280-score_bg.width), 10, score_bg.width, score_bg.height), score_bg);
      
			// Uses the same formula as death, so the live score matches the final one.
			GUI.Label(new Rect(1090,70,210,100), Mathf.CeilToInt(time*4.167f).ToString(),labelStyle);
      GUI.DrawTexture(new Rect((1280-bscore_bg.width),140, bscore_bg.width, bscore_bg.height), bscore_bg);
      GUI.Label(new Rect(1090,197,210,100), high.ToString(),labelStyle);

      GUI.DrawTexture(new Rect(10, 10, coin_bg.width, coin_bg.height), coin_bg);
      GUI.Label(new Rect(170,47,100,coin_bg.height), coinCount.ToString(),labelStyle);
			if(GUI.Button(new Rect(10,200,100,100),"",pause))
			{
				 Time.timeScale=0;
				 isPaused=true;	
			}
      // death_collider raises these overlays and freezes time until the matching swipe clears
      // them.
      if(showSlideDownHint)GUI.DrawTexture(new Rect(0, 0, 1280, 800),slide_down);
      if(showSingleJumpHint)GUI.DrawTexture(new Rect(0, 0, 1280, 800),s_jump);
      if(showDoubleJumpHint)GUI.DrawTexture(new Rect(0, 0, 1280, 800),d_jump);

        }
 		
 		
 	}
 }
	
 	/// <summary>
 	/// At 1920×1200 the ratio is 1.5 on both axes, so a button at x 420 is drawn at 630.
 	/// </summary>
 	public static void AutoResize(int screenWidth, int screenHeight){
 		
 		var resizeRatio=new Vector2(Screen.width / (float)screenWidth, Screen.height / (float)screenHeight);
 		GUI.matrix=Matrix4x4.TRS( Vector3.zero , Quaternion.identity , new Vector3(resizeRatio.x , resizeRatio.y , 1.0f) );
 	}

}
