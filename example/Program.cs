// The start: reads commands, one a line, and runs frames (see README.md).
using System;
using UnityEngine;

Game.Load("mainmenu");
// Stops at the end of input, or once Application.Quit sets Engine.quit.
for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
{
    var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0) continue;
    switch (w[0])
    {
        case "tap": Game.Tap(float.Parse(w[1]), float.Parse(w[2])); break;
        case "swipe": Game.Swipe(w[1] == "up"); break;
        case "key": Game.Escape(); break;
        case "wait": Game.Wait(float.Parse(w[1])); break;
        case "pref": PlayerPrefs.SetInt(w[1], int.Parse(w[2])); break;
        // An object that is not found is skipped.
        case "send": GameObject.Find(w[1])?.SendMessage(w[2]); break;
        case "show": Console.WriteLine(Game.Show()); break;
        default: Console.WriteLine("commands: tap X Y, swipe up|down, key escape, wait S, pref KEY N, send OBJECT MESSAGE, show"); break;
    }
    // The events from the command's frames are printed and then cleared, so the first batch also
    // carries the "load mainmenu" from the start.
    Game.Events.ForEach(Console.WriteLine);
    Game.Events.Clear();
}
