/*
 * Drives the game from typed commands. Start installs Scenes.Build into Host and loads a scene,
 * and Do turns each line into aiming the gaze, tapping buttons, advancing frames, or printing
 * every text and fill amount. Tap and wait advance time only through Frame. Frame turns the gaze's
 * firePos toward the looked-at object, places each PUNCH collider, then calls Host.Frame. The
 * looked-at name is kept in lookAt and looked up again every frame, so it may name an object that
 * appears only later.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The engine's part that is not a script: the frame loop at 60 frames a second, the player's head
/// (the gaze, which carries FireCtrl's or Upfire's firePos), the headset's trigger on menu buttons,
/// and the monsters' attack animation, which swings each PUNCH collider into its target.
/// </summary>
public static class Game
{
    public static readonly Vector3 PunchRest = new Vector3(0, 1.5f, 1f), PunchAway = new Vector3(0, 10f, 0);
    static string lookAt;

    /// <summary>Starts the game at its first scene.</summary>
    public static void Start(string scene = "scmain")
    {
        Host.Build = Scenes.Build;
        // Clears any aim left from an earlier start.
        lookAt = null;
        Host.Load(scene);
    }

    /// <summary>Runs one typed command: look NAME, tap NAME [N], wait SECONDS, show.</summary>
    public static void Do(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string name = words.Length > 1 ? string.Join(' ', words.Skip(1)) : null;
        switch (words.FirstOrDefault())
        {
            case null: break;
            case "look" when name != null:
                lookAt = name;
                if (GameObject.Find(name) == null) Console.WriteLine("nothing named " + name + " yet");
                break;
            case "tap" when name != null:
                int taps = 1;
                // A numeric last word is a count: "tap Start Button 3" gives three taps on "Start
                // Button". Otherwise the whole tail is the name. A count of zero or less taps
                // nothing.
                if (words.Length > 2 && int.TryParse(words[^1], out int n)) (taps, name) = (n, string.Join(' ', words.Skip(1).SkipLast(1)));
                for (int i = 0; i < taps && !Host.Quitting; i++)
                {
                    EventTrigger button = GameObject.Find(name)?.GetComponent<EventTrigger>();
                    // The button is looked up again before each tap, so a tap that changes the
                    // scene ends the run here.
                    if (button == null) { Console.WriteLine("no button " + name); break; }
                    button.OnPointerClick();
                    Frame();
                }
                break;
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                // One frame per sixtieth of a second, rounded: "wait 0.5" runs 30 frames. Parsing
                // is invariant, so the decimal point is always ".".
                for (int i = 0; i < Math.Round(seconds * 60) && !Host.Quitting; i++) Frame();
                break;
            case "show":
                Console.WriteLine("scene: " + Host.Scene);
                foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
                    Console.WriteLine(t.name + ": " + Regex.Replace(t.text, "<[^>]*>", "").Replace("\n", ", "));
                foreach (Image i in UnityEngine.Object.FindObjectsOfType<Image>())
                    Console.WriteLine(i.name + ": " + i.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
                break;
            default:
                Console.WriteLine("commands: look NAME | tap NAME [N] | wait SECONDS | show");
                break;
        }
    }

    static void Frame()
    {
        GameObject gaze = GameObject.Find("Gaze"), target = lookAt == null ? null : GameObject.Find(lookAt);
        Transform firePos = gaze?.GetComponent<FireCtrl>()?.firePos ?? gaze?.GetComponent<Upfire>()?.firePos;
        // Skipped when the target is firePos itself, whose direction to itself would be zero.
        if (firePos != null && target != null && target.transform != firePos)
            firePos.rotation = Quaternion.LookRotation(target.transform.position - firePos.position);
        foreach (GameObject punch in GameObject.FindGameObjectsWithTag("PUNCH"))
        {
            bool attacking = punch.transform.parent.GetComponent<Animator>().GetBool("Attack");
            // An attacking monster's punch sits at PunchRest for the first half of each game
            // second and away otherwise. Leaving between swings lets a fresh overlap begin.
            punch.transform.localPosition = attacking && Time.time % 1f < 0.5f ? PunchRest : PunchAway;
        }
        Host.Frame();
    }
}
