/*
 * Drives the running game from text commands. Run splits a line into a verb and the rest, then
 * clicks a button or toggle, waits, starts or ends a contact with the tagged player, sends a
 * message, plays an animator state, taps, presses Escape, prints the screen, or sets Quitting for
 * Program.Main's input loop. Objects are found by the suffix of their hierarchy path among active
 * objects. Most commands then advance the engine one frame of FrameTime, so their effects show
 * before the next line runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a player does on the phone, as typed commands: taps on buttons, contacts, animation events,
/// screen taps, the back key, and a look at the screen.
/// </summary>
public static class Player
{
    /// <summary>
    /// One frame is a thirtieth of a second, and Wait turns seconds into whole frames of this
    /// length.
    /// </summary>
    public const float FrameTime = 1 / 30f;

    public static bool Quitting;

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // rest is everything after the first space, trimmed, so names with spaces such as "Level
        // Failed Dialogue/BG/Bts/Restart" reach Click whole; send reads its parts from words
        // instead.
        string rest = words.Length > 1 ? line.Substring(line.IndexOf(' ') + 1).Trim() : "";
        // words[0] needs a non-empty line, and Main skips blank and # lines before calling.
        switch (words[0])
        {
            case "click": Click(rest); break;
            case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
            case "touch": Touch(rest, true); break;
            case "leave": Touch(rest, false); break;
            case "send": Send(words[1], words[2], words.Length > 3 ? words[3] : null); break;
            case "state": State(rest); break;
            case "tap": Engine.Tap(); Engine.Frame(FrameTime); break;
            case "back": Engine.PressKey(KeyCode.Escape); Engine.Frame(FrameTime); break;
            case "show": Show(rest); break;
            case "quit": Quitting = true; break;
            default: Console.WriteLine("unknown command " + words[0]); break;
        }
    }

    public static void Wait(float seconds)
    {
        // One second gives 30 frames and 0.5 gives 15; the loop stops early once the engine asks
        // to quit.
        for (int i = 0; i < Math.Round(seconds / FrameTime) && !Engine.QuitRequested; i++) Engine.Frame(FrameTime);
    }

    // The active objects whose path ends with the given name or A/B path.
    static IEnumerable<GameObject> Named(string name)
    {
        // Prefixing "/" makes the match start at a segment boundary: "Restart" matches
        // Canvas/PauseDialogue/Restart but not QuickRestart, and "PauseDialogue/Restart" narrows
        // the match to one dialogue.
        return Engine.Roots().SelectMany(Walk).Select(t => t.gameObject)
            .Where(g => g.activeInHierarchy && ("/" + Path(g.transform)).EndsWith("/" + name));
    }

    public static bool Click(string name)
    {
        // Matches come in walk order. One without an enabled, interactable button or toggle is
        // skipped, and only the first usable one is pressed.
        foreach (var go in Named(name))
        {
            var button = go.GetComponent<Button>();
            var toggle = go.GetComponent<Toggle>();
            if (button && button.enabled && button.interactable) button.onClick.Invoke();
            else if (toggle && toggle.enabled && toggle.interactable) toggle.isOn = !toggle.isOn;
            else continue;
            Engine.Frame(FrameTime);
            return true;
        }
        Console.WriteLine("no button " + name);
        return false;
    }

    public static void Touch(string name, bool begins)
    {
        // Only the first match is used, the contact is always paired with the tagged player, and a
        // frame passes even when nothing matched.
        var other = Named(name).FirstOrDefault();
        if (other == null) Console.WriteLine("nothing named " + name);
        else Engine.Contact(GameObject.FindGameObjectWithTag("Player"), other, begins);
        Engine.Frame(FrameTime);
    }

    static void Send(string name, string message, string arg)
    {
        object value = arg;
        // A numeric argument is sent as an int; anything else goes as the string, or as null when
        // absent.
        if (int.TryParse(arg, out int number)) value = number;
        var target = Named(name).FirstOrDefault();
        if (target == null) Console.WriteLine("nothing named " + name);
        else target.SendMessage(message, value);
        Engine.Frame(FrameTime);
    }

    static void State(string state)
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().Play(state);
        Engine.Frame(FrameTime);
    }

    public static void Show(string name)
    {
        Console.WriteLine("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
        // An empty name lists every active root; otherwise only the matching subtrees are listed.
        var roots = name == "" ? Engine.Roots().Where(r => r.activeSelf) : Named(name);
        foreach (var t in roots.SelectMany(r => Walk(r.transform)).Where(t => t.gameObject.activeInHierarchy))
        {
            var text = t.GetComponent<Text>();
            if (text && text.enabled) Console.WriteLine("  " + Path(t) + ": " + text.text);
            // With a name given, objects with neither Text nor Image print their bare path, so
            // empty containers still show.
            if (name != "" && !text && !t.GetComponent<Image>()) Console.WriteLine("  " + Path(t));
            var picture = t.GetComponent<Image>();
            // Images print only when they have a sprite or a fill below 1, and not when they back
            // a Selectable, which prints its own line below.
            if (picture && (picture.sprite || picture.fillAmount < 1) && !t.GetComponent<Selectable>())
                Console.WriteLine("  " + Path(t) + " (" + (picture.sprite ? picture.sprite.name : "fill " + picture.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)) + ")");
            var button = t.GetComponent<Selectable>();
            if (button && button.enabled)
            {
                var image = t.GetComponent<Image>();
                Console.WriteLine("  [" + Path(t) + "]" + (button.interactable ? "" : " [locked]")
                    + (image && image.sprite ? " " + image.sprite.name : "") + (button is Toggle toggle && toggle.isOn ? " on" : "")
                    + (t.GetComponent<Animator>() && t.GetComponent<Animator>().enabled ? " (animated)" : ""));
            }
        }
        foreach (string label in Engine.Labels) Console.WriteLine("  gui: " + label);
        var player = GameObject.FindGameObjectWithTag("Player");
        if (player == null) return;
        var animator = player.GetComponent<Animator>();
        Quaternion q = player.transform.rotation;
        // This extracts yaw from the quaternion. A turn of θ about y gives q = (0, sin θ/2, 0, cos
        // θ/2), so the atan2 arguments become sin θ and cos θ; a 90 degree turn prints 90.
        double heading = Math.Atan2(2 * (q.w * q.y + q.x * q.z), 1 - 2 * (q.y * q.y + q.x * q.x)) * 180 / Math.PI;
        Console.WriteLine("  player at " + player.transform.position + " heading " + heading.ToString("0", CultureInfo.InvariantCulture) + ", animator " + (animator.enabled ? "on" : "off")
            + " " + string.Join(" ", animator.Parameters.Select(p => p.Key + "=" + p.Value)) + ", run layer " + animator.GetLayerWeight(1));
        var views = player.GetComponent<CameraViews>().views.Where(v => v && v.activeInHierarchy).Select(v => v.name);
        Console.WriteLine("  camera views: " + string.Join(", ", views));
    }

    public static string Path(Transform t)
    {
        // Recursion climbs to the root, so paths start at a scene root, as in
        // Canvas/PauseDialogue/Resume.
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }

    static IEnumerable<Transform> Walk(GameObject root)
    {
        return Walk(root.transform);
    }

    static IEnumerable<Transform> Walk(Transform t)
    {
        // Walks in pre-order: the transform itself, then each child's whole subtree in child
        // order.
        return new[] { t }.Concat(t.Cast<Transform>().SelectMany(Walk));
    }
}
