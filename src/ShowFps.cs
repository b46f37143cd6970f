/*
 * Counts frames, and once more than updateInterval (1 s) of real time has passed, writes the
 * average frame time and rate to a GUIText that it creates when first needed. It then restarts the
 * count. Disabling the component destroys that display object.
 */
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
            UnityEngine.Object.DestroyImmediate(gui.gameObject);
        }
    }

    public virtual void Update()
    {
        frames++;
        float now = Time.realtimeSinceStartup;
        if (now > lastInterval + updateInterval)
        {
            if (!gui)
            {
                GameObject go = new GameObject("FPS Display", new Type[] { typeof(GUIText) });
                go.hideFlags = HideFlags.HideAndDontSave;
                go.transform.position = Vector3.zero;
                gui = go.guiText;
                gui.pixelOffset = new Vector2(5, 55);
            }
            // For example, 30 frames over 0.5 s give 60.00FPS and 16.7ms.
            float fps = (float)(frames / (now - lastInterval));
            float ms = 1000.0f / Mathf.Max(fps, 0.00001f);
            gui.text = $"{ms.ToString("f1")}ms {fps.ToString("f2")}FPS";
            frames = 0;
            lastInterval = now;
        }
    }
}
