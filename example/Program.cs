/*
 * Drives the game from a console. Main picks a prefs file under the user's application data,
 * starts the named scene (splash when no argument is given) and then hands each input line to Do
 * until input ends or Engine.quit is set. Do splits a line into a command word and an argument,
 * where an optional " by NAME" suffix makes another object the actor instead of the player's
 * vehicle. It turns the command into engine calls and then settles frames. Start must run before
 * Do, because it resets the engine and the static state that Do, Turn and the trigger-stay hook
 * share.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Example
{
    /// <summary>
    /// Plays the engine's part: loads a scene, runs frames at a fixed step and turns each typed
    /// command into the call or event that Unity would make of the user's act.
    /// </summary>
    public static class Play
    {
        /// <summary>
        /// Pairs of (body, trigger zone) that currently overlap. enter adds a pair and leave
        /// removes it. The physics hook also drops a pair once either side is destroyed or
        /// inactive.
        /// </summary>
        static readonly List<(GameObject a, GameObject b)> inside = new List<(GameObject, GameObject)>();
        /// <summary>
        /// Angle of the simulated finger on the wheel's rim, in degrees clockwise from the top; it
        /// is only meaningful while touching is true.
        /// </summary>
        static float finger;
        /// <summary>
        /// While a pointer is down on the wheel, a later wheel command drags on from the last angle
        /// instead of pressing again. release only sends PointerUp when something was pressed.
        /// </summary>
        static bool touching;
        /// <summary>
        /// Counter for objects that Find creates, giving each a distinct name suffix; Start resets
        /// it.
        /// </summary>
        static int made;

        public static void Main(string[] args)
        {
            // SpecialFolderOption.Create makes the application data folder if it is missing; the
            // game's own subfolder is made on the next line so the prefs file can be written
            // there.
            string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "bus-game-example", "PlayerPrefs.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(prefs));
            Start(args.Length > 0 ? args[0] : "splash", prefs);
            string line;
            // Console.ReadLine gives null at end of input, which ends the loop just as a quit
            // does.
            while (!Engine.quit && (line = Console.ReadLine()) != null)
                Do(line);
        }

        // Starts afresh at a scene, with PlayerPrefs kept in the file (none: empty ones).
        public static void Start(string scene, string prefsFile)
        {
            Engine.Reset(prefsFile);
            Engine.scenes = Scenes.Build;
            // Start can run again for a fresh run, so pairs and the touch from the previous run
            // are dropped here; otherwise stale pairs would keep getting OnTriggerStay.
            inside.Clear();
            touching = false;
            made = 0;
            // A body inside a trigger is told so at each physics step, as Unity does.
            Engine.physics = () =>
            {
                // Pairs whose objects are destroyed (Unity's bool conversion gives false) or
                // deactivated are removed first, so no stay message goes to an object that is
                // gone.
                inside.RemoveAll(p => !p.a || !p.b || !p.a.activeInHierarchy || !p.b.activeInHierarchy);
                inside.ToList().ForEach(p => Engine.Trigger(p.a, p.b, "OnTriggerStay"));
            };
            Engine.Load(scene);
            // Settling here lets the scene's first frames run, including any scene loads they
            // start, before the first command is read.
            Settle();
        }

        // Runs a frame, and more while they load scenes.
        static void Settle()
        {
            // The body is empty because Frame does the work; the loop stops when Frame returns
            // false or the game quits.
            while (Engine.Frame() && !Engine.quit)
            {
            }
        }

        public static void Do(string line)
        {
            // Split(' ', 2) keeps everything after the first space as one argument, so names with
            // spaces survive: "enter Bus Stop by Bus2" gives "enter" and "Bus Stop by Bus2".
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1] : "";
            // With "Bus Stop by Bus2", by[0] is "Bus Stop", the object the command is about, and
            // the actor is Find("Bus2"). With no " by ", the actor is the player's vehicle.
            string[] by = arg.Split(" by ");
            GameObject actor = by.Length > 1 ? Find(by[1]) : Player();
            // Only these vehicle commands need an actor. Commands such as wait, show or a button
            // press still run when no vehicle is in the scene.
            if (!actor && new[] { "stick", "wheel", "speed", "ground", "hit", "enter", "leave" }.Contains(words[0]))
            {
                Console.WriteLine("No vehicle here for " + words[0]);
                return;
            }
            switch (words[0])
            {
                // A blank line returns without settling frames, as do wait, prefs, show and
                // gizmos, which only report state or run time themselves.
                case "":
                    return;
                case "wait":
                    Engine.Run(Number(arg));
                    return;
                case "prefs":
                    Console.WriteLine(Engine.Prefs());
                    return;
                case "show":
                    GameObject shown = Engine.Named(arg);
                    Console.WriteLine(shown ? Engine.Describe(shown) : "No object named " + arg);
                    return;
                case "gizmos":
                    // The editor's scene view: each script draws its gizmos.
                    int before = Engine.Drawn.Count;
                    // Drawn only grows, so the count taken before this pass marks where this
                    // pass's lines start, and only those are printed.
                    Engine.Scripts.ToList().ForEach(s => Engine.Call(s, "OnDrawGizmos"));
                    Engine.Drawn.Skip(before).ToList().ForEach(Console.WriteLine);
                    return;
                case "key":
                    Engine.Key(arg, true);
                    break;
                // This guarded case must come before the plain release case: "release wheel" lifts
                // the simulated finger, and any other release lets go of a key.
                case "release" when arg == "wheel":
                    if (touching)
                        Engine.Touch(Steering().wheelEvents, EventTriggerType.PointerUp, Finger());
                    touching = false;
                    break;
                case "release":
                    Engine.Key(arg, false);
                    break;
                case "tilt":
                    Engine.Tilt(Number(arg));
                    break;
                case "stick":
                    // Fakes the joystick by setting the stick's local x to the argument, with y
                    // and z at zero.
                    actor.GetComponent<BusDrive>().stick.localPosition = new Vector3(Number(arg), 0f, 0f);
                    break;
                case "wheel":
                    Turn(Number(arg));
                    break;
                case "speed":
                    // Converts km/h to m/s: 36 gives 10.
                    float metres = Number(arg) / 3.6f;
                    // The vehicle is given that speed along its local right axis, which is the
                    // direction the vehicles drive.
                    actor.GetComponent<Rigidbody>().velocity = actor.transform.right * metres;
                    foreach (WheelCollider wheel in actor.GetComponentsInChildren<WheelCollider>())
                        Engine.Spin(wheel, metres * 60f / (2f * (float)Math.PI * wheel.radius));
                    break;
                case "ground":
                    // "none" takes every wheel off the ground. Any other name finds that object,
                    // or creates a new object tagged with the name beside the player.
                    GameObject ground = arg == "none" ? null : Find(arg, true);
                    foreach (WheelCollider wheel in actor.GetComponentsInChildren<WheelCollider>())
                        Engine.Ground(wheel, ground ? Engine.ColliderOf(ground) : null);
                    break;
                case "hit":
                    // The other body is found by name or made on the spot with the name as its
                    // tag, so "hit AICAR" collides with a new object tagged AICAR when none is
                    // active.
                    Engine.Collide(actor, Find(by[0], true));
                    break;
                case "enter":
                case "leave":
                    GameObject zone = Find(by[0]);
                    if (!zone)
                        return;
                    bool enter = words[0] == "enter";
                    Engine.Trigger(actor, zone, enter ? "OnTriggerEnter" : "OnTriggerExit");
                    // Any earlier pair of these two objects is removed first, so the list never
                    // holds duplicates. An enter then adds the pair back and a leave keeps it out.
                    inside.RemoveAll(p => p.a == actor && p.b == zone);
                    if (enter)
                        inside.Add((actor, zone));
                    break;
                default:
                    Press(words[0]);
                    break;
            }
            // Every command that gets this far changes the scene, so frames run until it settles
            // before the next line is read.
            Settle();
        }

        // A button or touch handler: a public method of a script in the scene, "Script.method"
        // where two scripts have it.
        static void Press(string command)
        {
            // The last dotted part is the method name. A first part, when given, limits the search
            // to scripts whose type has that name.
            string[] name = command.Split('.');
            string method = name[^1];
            List<MonoBehaviour> scripts = Engine.Scripts.Where(s => (name.Length == 1 || s.GetType().Name == name[0])
                && s.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes) != null).ToList();
            // Type names are counted once each: several objects with the same script form one
            // answer and all of them get the call. Two different script types make the command
            // ambiguous.
            string[] types = scripts.Select(s => s.GetType().Name).Distinct().ToArray();
            if (types.Length == 0)
                Console.WriteLine("Nothing in the scene answers " + command);
            else if (types.Length > 1)
                Console.WriteLine(command + " is on " + string.Join(" and ", types) + ": say which, as Script." + method);
            else
                scripts.ForEach(s => Engine.Call(s, method));
        }

        // The player's vehicle: the active bus, or the car in the car scene.
        static GameObject Player() => GameObject.FindWithTag("Bus") ?? GameObject.FindWithTag("UserCar");

        // An object of the scene by name; with orNew, else a new one with that tag beside the player,
        // named after the tag and a count.
        static GameObject Find(string name, bool orNew = false)
        {
            // GameObject.Find only sees active objects, so an inactive object counts as missing
            // here.
            GameObject g = GameObject.Find(name);
            if (g || !orNew)
            {
                if (!g)
                    Console.WriteLine("No active object named " + name);
                return g;
            }
            // The tag is the given name and the object name adds the counter, so the first object
            // made for AICAR is named "AICAR 1".
            g = new GameObject(name + " " + ++made) { tag = name };
            // Placed 2 units along the player's right axis, so a player vehicle must exist.
            g.transform.position = Player().transform.position + Player().transform.right * 2f;
            return g;
        }

        static SteeringWheel Steering() => GameObject.Find("Main Camera").GetComponent<SteeringWheel>();

        static Vector2 Finger()
        {
            // Gives a point 100 units from the wheel's centre at angle finger, clockwise from the
            // top; at 90 degrees the point is 100 to the right. This matches SteeringWheel's
            // Atan2(x, y) angle.
            Vector2 centre = Steering().wheel.rectTransform.position;
            float radians = finger * (float)Math.PI / 180f;
            return new Vector2(centre.x + 100f * (float)Math.Sin(radians), centre.y + 100f * (float)Math.Cos(radians));
        }

        // A finger on the wheel's rim turns it to the angle, clockwise from the top, in small steps.
        static void Turn(float angle)
        {
            EventTrigger events = Steering().wheelEvents;
            if (!touching)
            {
                // A new touch always starts at the top of the rim, so the turn is counted from 0.
                finger = 0f;
                touching = true;
                Engine.Touch(events, EventTriggerType.PointerDown, Finger());
            }
            while (finger != angle)
            {
                // Each step is at most 30 degrees, so no drag jumps more than 180, which
                // DeltaAngle would read as a turn the other way. For example, turning to 75 from 0
                // drags to 30, 60 and then 75; the last step lands exactly on the angle, which
                // ends the loop.
                finger = angle > finger ? Math.Min(angle, finger + 30f) : Math.Max(angle, finger - 30f);
                Engine.Touch(events, EventTriggerType.Drag, Finger());
            }
        }

        /// <summary>
        /// Parses with the invariant culture, so "1.5" reads the same everywhere. An empty or
        /// non-numeric argument throws FormatException.
        /// </summary>
        static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
    }
}
