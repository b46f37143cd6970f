/*
 * Draws the menu popup texture and a Play button while ShowPopup is set. Pressing Play requests
 * the RingRunway scene and restores timeScale to 1. OnGUI uses sizes that Start derives from the
 * screen width.
 */
using System;
using UnityEngine;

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
        // On a 1280 by 800 screen, ButtonWidth is 128 and MenuWidth about 1066.7, so the Play
        // button is 256 square at (640, 533.3).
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
                Time.timeScale = 1;
            }
        }
    }

}
