// The start: plays the engine's part. It builds the scenes "mainmenu" and "RingRunway" from the
// project's components (in place of the engine's scene files), runs frames and feeds input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Static, so every method here works on the one shared engine state; Load must come first, because
/// the frame calls expect a built scene.
/// </summary>
public static class Game
{
    /// <summary>
    /// Events accumulate across frames until cleared, so the command loop prints and clears them
    /// after each command.
    /// </summary>
    public static List<string> Events => Engine.events;

    public static void Load(string scene)
    {
        // The builder is set before loading because Engine.Load clears the scene and then calls
        // it, and every later scene change reuses it.
        Engine.build = Build;
        Engine.Load(scene);
    }

    public static void Wait(float seconds)
    {
        // Frames are 1/60 s, so Wait(0.5) runs 30 frames and a wait of 1/120 s or less runs none.
        for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.Frame();
    }

    // A press, then a release, at GUI units (top-left origin).
    static void Mouse(float x, float y, float releaseY)
    {
        // Input y runs up from the bottom, so a tap at GUI y 300 is stored as 500 on the 800-high
        // screen, and GUI.Button turns it back. The press and the release take a frame each, as
        // the engine clears both flags at the end of every frame.
        Input.mousePosition = new Vector3(x, Screen.height - y, 0);
        Input.pressed = true;
        Engine.Frame();
        Input.mousePosition = new Vector3(x, Screen.height - releaseY, 0);
        Input.released = true;
        Engine.Frame();
    }

    public static void Tap(float x, float y) => Mouse(x, y, y);
    public static void Swipe(bool up) => Mouse(640, 400, up ? 200 : 600);

    public static void Escape()
    {
        Input.keyUp = KeyCode.Escape;
        Engine.Frame();
    }

    public static string Show()
    {
        var lines = new List<string> { "scene " + Application.loadedLevelName };
        lines.AddRange(Engine.drawn);
        // Components of inactive objects, such as a collected coin, are left out of every list
        // below.
        var all = GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components).ToList();
        lines.AddRange(all.OfType<GUIText>().Select(t => "guitext " + t.text));
        var runner = GameObject.Find("Turtle");
        if (runner) lines.Add($"runner {runner.transform.position} {((Animator)runner.GetComponent(typeof(Animator))).state}");
        foreach (var f in all.OfType<SmoothFollow>()) lines.Add($"camera {f.transform.position} Cam_y {f.Cam_y} dis_ {f.dis_}");
        lines.AddRange(all.OfType<AudioSource>().Where(a => a.isPlaying && a.loop && !a.mute).Select(a => "loop " + a.clip.name));
        lines.Add("timeScale " + Time.timeScale);
        return string.Join("\n", lines);
    }

    static void Build(string scene)
    {
        if (scene == "mainmenu") Menu(); else RingRunway();
        // Blank placeholders, named after their fields, for the art and sound.
        foreach (var c in GameObject.scene.SelectMany(g => g.components))
            foreach (var f in c.GetType().GetFields().Where(f => f.GetValue(c) == null))
                if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle { name = f.Name });
                else if (new[] { typeof(Texture), typeof(GUISkin), typeof(AudioClip) }.Contains(f.FieldType))
                {
                    // Only public fields still null after building get a placeholder, so values
                    // set above, such as the running clip, stay; the field name becomes the object
                    // name, which is how a Main_Menu style shows as "button play".
                    var o = (UnityEngine.Object)Activator.CreateInstance(f.FieldType);
                    o.name = f.Name;
                    f.SetValue(c, o);
                }
    }

    static void Menu()
    {
        var cam = new GameObject("Main Camera", typeof(AudioSource), typeof(menu)) { tag = "MainCamera" };
        cam.AddComponent<Camera>().orthographic = true;
        cam.AddComponent<Main_Menu>().ShowPopup = true;
        new GameObject("Backdrop", typeof(BackdropScaler));
        var target = new GameObject("Planet");
        var moon = new GameObject("Moon");
        moon.transform.position = new Vector3(10, 0, 0);
        moon.AddComponent<RotateAround>().target = target.transform;
    }

    /// <summary>
    /// The box is centred on (x, y, z) with full sizes w, h, d. Trigger boxes are the default: they
    /// raise trigger messages but are not solid, so nothing lands on them or hits them with a ray.
    /// </summary>
    static GameObject Box(string name, string tag, float x, float y, float z, float w, float h, float d, bool trigger = true)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, z);
        var box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(w, h, d);
        box.isTrigger = trigger;
        return g;
    }

    static void RingRunway()
    {
        // Ground tops at y 0; a gap at z 180 to 200 on the first side, where the bridge runs.
        Box("Ground", "Untagged", 50, -0.5f, 75, 120, 1, 210, false);
        // The box above spans x -10 to 110 and z -30 to 180. This one covers z 200 to 260, and the
        // next fills x 40 to 110 of the gap, leaving x -10 to 40 open.
        Box("Ground", "Untagged", 50, -0.5f, 230, 120, 1, 60, false);
        Box("Ground", "Untagged", 75, -0.5f, 190, 70, 1, 20, false);
        // It is solid and tagged Moving_Bridge, so GroundHit parents the runner to it when its
        // downward cast lands here.
        Box("Bridge", "Moving_Bridge", 0, -0.5f, 190, 30, 1, 20, false).AddComponent<Bridge_Hurdle>();
        var waypoints = new[] { new Vector3(0, 0, 250), new Vector3(100, 0, 250), new Vector3(100, 0, -20), new Vector3(0, 0, -20) }
            .Select(p => { var w = new GameObject("Waypoint"); w.transform.position = p; return w.transform; }).ToArray();
        new GameObject("PlayerSpawn");

        Box("fsj", "Untagged", 0, 1, 10, 20, 2, 2);
        Box("Coin", "Untagged", 0, 0.75f, 40, 1, 1.5f, 1).AddComponent<Coins>();
        Box("Coin", "Untagged", 0, 0.75f, 45, 1, 1.5f, 1).AddComponent<Coins>();
        var sparkle = new GameObject("Sparkle");
        GameObject.scene.Remove(sparkle);
        // Taken out of the scene list, so it is never updated or shown and serves only as the
        // star's particlePrefab.
        Box("Star", "Untagged", 0, 1, 55, 1, 2, 1).AddComponent<star>().particlePrefab = sparkle;
        Box("Checkpoint", "regen_point", 0, 1, 65, 20, 2, 2);
        // The hurdle spans y 0 to 0.6 and the bar y 1 to 3, so the standing runner, about y 0 to
        // 1.25, overlaps both.
        Box("Hurdle", "Hurdle", 0, 0.3f, 85, 20, 0.6f, 1);
        Box("fsd", "Untagged", 0, 1, 100, 20, 2, 2);
        Box("Bar", "Hurdle", 0, 2, 105, 20, 2, 1);
        Box("Turn", "trig_rot", 0, 1, 130, 20, 2, 10);
        Box("Turn back", "trig_rot_back", 0, 1, 150, 20, 2, 10);
        Box("fdj", "Untagged", 100, 1, 150, 20, 2, 2);

        // Layer 2 makes the runner's colliders non-solid, so its own ground cast and Move never
        // land on its own boxes.
        var runner = new GameObject("Turtle") { layer = 2 };
        var body = runner.AddComponent<CharacterController>();
        body.height = 1.25f;
        body.center = new Vector3(0, 0.62f, 0);
        var anim = runner.AddComponent<Animator>();
        // The rows are checked in order on each animated frame and at most one fires. The null row
        // lets dead override every other state, and a roll ends after 1 s of scaled time.
        anim.controller.AddRange(new (string, string, Func<Animator, bool>)[] {
            (null, "Dead", a => a.GetBool("dead")),
            ("Dead", "Idle", a => !a.GetBool("dead")),
            ("Idle", "Run Cat", a => a.GetFloat("Run") >= 1),
            ("Run Cat", "Jump Up Cat", a => a.GetBool("Jump")),
            ("Jump Up Cat", "Run Cat", a => !a.GetBool("Jump")),
            ("Run Cat", "Rolling Cat", a => a.GetBool("Roll")),
            ("Rolling Cat", "Run Cat", a => a.stateTime >= 1) });
        runner.AddComponent<AudioSource>();
        runner.AddComponent<AIScript>().waypoints = waypoints;
        runner.AddComponent<death_collider>();
        var player = runner.AddComponent<PlayerRelativeControl1>();
        player.gameCharacter = runner;
        player.Ground_ = runner.AddComponent<GroundHit>();
        player.jumpSpeed = 40;
        // This child box is not a trigger, so hurdles and coins overlap it too, while layer 2
        // keeps it out of casts and landing.
        var gladiator = Box("gladiator", "Untagged", 0, 0.6f, 0, 0.8f, 1, 0.8f, false);
        gladiator.layer = 2;
        gladiator.transform.parent = runner.transform;

        var cam = new GameObject("Main Camera", typeof(Camera), typeof(ShowFps)) { tag = "MainCamera" };
        var follow = cam.AddComponent<SmoothFollow>();
        follow.target = runner.transform;
        // Disabled, so its LateUpdate is skipped and the camera stays put until something enables
        // it.
        follow.enabled = false;
        player.cameraFollow = follow;
        player.moveJoystick = new GameObject("Move Joystick").AddComponent<Joystick>();
        player.rotateJoystick = new GameObject("Rotate Joystick").AddComponent<Joystick>();

        var sound = new GameObject("Running Sound");
        var source = sound.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = "running" };
        // Marked as playing without calling Play, so no "play running" event is logged at load.
        source.loop = source.isPlaying = true;
        sound.AddComponent<running_sound>().banda = runner;
    }
}
