using System;
using UnityEngine;


[Serializable]
[ExecuteInEditMode]
public class ShowFps : MonoBehaviour
{
    private GUIText gui;
    private float updateInterval;

    private double lastInterval;

    private int frames;

    public ShowFps()
    {
        updateInterval = 1;
    }

    public virtual void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    public virtual void OnDisable()
    {
        if (gui)
        {
            // The component runs in edit mode, where Destroy is not allowed.
            UnityEngine.Object.DestroyImmediate(gui.gameObject);
        }
    }

    public virtual void Update()
    {
        frames++;
        // realtimeSinceStartup ignores Time.timeScale, so the readout keeps updating while the
        // game is paused.
        float now = Time.realtimeSinceStartup;
        if (now > lastInterval + updateInterval)
        {
            if (!gui)
            {
                GameObject go = new GameObject("FPS Display", new Type[] { typeof(GUIText) })
                ;
                // The display object stays out of the hierarchy and is never saved with the scene.
                go.hideFlags = HideFlags.HideAndDontSave;
                go.transform.position = new Vector3(0, 0, 0);
                gui = go.guiText;
                gui.pixelOffset = new Vector2(5, 55);
            }
            // Average over the elapsed window: 60 frames in 1.02 s gives about 58.8 FPS, which is
            // about 17.0 ms per frame.
            float fps = (float)(frames / (now - lastInterval));
            float ms = 1000.0f / Mathf.Max(fps, 0.00001f);
            gui.text = $"{ms.ToString("f1")}ms {fps.ToString("f2")}FPS";
            frames = 0;
            lastInterval = now;
        }
    }
}



[Serializable]
public class Bridge_Hurdle : MonoBehaviour
{
    private float z_Max;
    private float z_Min;
    public bool change_;

    public Bridge_Hurdle()
    {
    }

    public virtual void Start()
    {
        // The bridge sweeps 12 units either side of its start x. At 3 units/s, crossing the
        // 24-unit span takes 8 s.
        z_Max = gameObject.transform.position.x + 12;
        z_Min = gameObject.transform.position.x - 12;
    }

    public virtual void Update()
    {
        // While change_ is true the bridge moves toward z_Min, otherwise toward z_Max. The last
        // step can overshoot a limit by one frame's movement.
        if (change_)
        {
            if (gameObject.transform.position.x > z_Min)
            {
                float next_Point = gameObject.transform.position.x - Time.deltaTime * 3;
                Vector3 temp = gameObject.transform.position;
                temp.x = next_Point;
                gameObject.transform.position = temp;
            }
            else
                change_ = false;
        }
        else if (gameObject.transform.position.x < z_Max)
        {
            float next_Point = gameObject.transform.position.x + Time.deltaTime * 3;
            Vector3 temp = gameObject.transform.position;
            temp.x = next_Point;
            gameObject.transform.position = temp;
        }
        else
            change_ = true;
    }

}



[Serializable]
public class Coins : MonoBehaviour
{
    private float time;

    public Coins()
    {
    }

    public virtual void Start()
    {
        // A random 0 to 3 s delay keeps coins from spinning in step.
        time = UnityEngine.Random.Range(0f, 3f);
    }

    public virtual void Update()
    {
        if (time > 0)
            time -= Time.deltaTime;
        else
            transform.RotateAround(transform.position, Vector3.up, Time.deltaTime * 120);

    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // The collider's object must be named exactly "Turtle".
        if (other.gameObject.name.Equals("Turtle"))
        {
            other.gameObject.SendMessage("coin_audio", string.Empty);
            PlayerRelativeControl1.coinCount++;
            PlayerRelativeControl1.time += 2;
            gameObject.SetActive(false);
            // regen re-enables the coin 90 s after pickup.
            Invoke("regen", 90.0f);
        }
    }

    public virtual void regen()
    {
        gameObject.SetActive(true);
    }

}



[Serializable]
public class GroundHit : MonoBehaviour
{
    public bool ground_hit;

    public GroundHit()
    {
        ground_hit = true;
    }

    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        float distance = GetDistancce();
        // The ray starts 10 units above the object, so 10.3 allows 0.3 units of gap before
        // ground_hit clears.
        if (!(distance > 10.3))
            ground_hit = true;
        else if (ground_hit)
            ground_hit = false;
    }

    public virtual float GetDistancce()
    {
        RaycastHit hit = default(RaycastHit);
        Debug.DrawRay(new Vector3(transform.position.x, transform.position.y + 10, transform.position.z), Vector3.down * 100, Color.green);
        Physics.Raycast(new Vector3(transform.position.x, transform.position.y + 10, transform.position.z), Vector3.down, out hit, 100);
        if (hit.transform != null)
        {
            if (hit.transform.tag.Equals("Moving_Bridge"))
                gameObject.transform.parent = hit.transform;
            else if (gameObject.transform.parent != null)
                gameObject.transform.parent = null;
        }
        // If nothing is hit within 100 units, distance stays 0, so GroundHit counts the object as
        // grounded.
        return hit.distance;
    }

}



[Serializable]
public class Boundary
{
    public Vector2 min;
    public Vector2 max;

    public Boundary()
    {
        min = Vector2.zero;
        max = Vector2.zero;
    }
}


[Serializable]
public class Main_Menu : MonoBehaviour
{
    public bool ShowPopup;
    public Texture MainMenu_popup;
    public GUIStyle play;
    public GUIStyle help;
    public GUIStyle share;
    public GUIStyle more;
    public GUIStyle sound;
    public GUIStyle music;

    public float ButtonWidth;
    public float MenuWidth;
    public float gap;

    public Main_Menu()
    {
    }

    public virtual void Start()
    {
        ButtonWidth = Screen.width * 0.1f;
        MenuWidth = Screen.width / 1.2f;
        gap = ButtonWidth / 5;
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        if (ShowPopup)
        {
            GUI.DrawTexture(new Rect(ButtonWidth * 1.2f, ButtonWidth * 0.5f, MenuWidth * 2.3f, MenuWidth), MainMenu_popup);
            if (GUI.Button(new Rect(Screen.width / 2, Screen.height / 1.5f, ButtonWidth * 2, ButtonWidth * 2), string.Empty, play))
            {
                Application.LoadLevel("RingRunway");
                // Resets timeScale so the loaded level runs at normal speed.
                Time.timeScale = 1;
            }
        }
    }

}
