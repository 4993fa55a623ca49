/*
 * Builds each scene's objects in code for the example engine. Build takes a scene name, adds the
 * objects and scripts the game looks up by name or tag, and returns false for a name it does not
 * handle. It adds the sound and ad holders only when no active object of that name exists, so they
 * carry over between scenes. The helpers stack: Make creates a plain or UI object; Script adds a
 * component, applies the caller's links and then fills the remaining unset Unity-object fields.
 * The scene builders combine these with Engine calls for colliders, clips, particles and prefabs.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Builds each scene's objects in code, as the engine would load them: the objects the scripts
    /// look up by name or tag, with the inspector fields filled by plain objects (blank art).
    /// </summary>
    public static class Scenes
    {
        public static bool Build(string scene)
        {
            // Made once and kept across scenes.
            if (!GameObject.Find("ForSound"))
            {
                BGSound sound = Script<BGSound>(Make("ForSound"));
                // Only the two music sources and the water sound are set to loop; the other sounds
                // keep their default.
                sound.backgrnd.loop = sound.playArea.loop = sound.water.loop = true;
            }
            if (!GameObject.Find("ForAdd"))
                Script<GoogleMobileAdsDemoScript>(Make("ForAdd"));

            switch (scene)
            {
                case "splash":
                    GameObject canvas = Make("Canvas", ui: true);
                    ((RectTransform)canvas.transform).sizeDelta = new Vector2(2064f, 900f);
                    Engine.Clip(Script<splash>(Make("splash")).shareAnimation, "share", 1f);
                    // Three textures, named image1 to image3, fill imageArray.
                    Script<change>(Make("change"), c => c.imageArray = Enumerable.Range(1, 3).Select(i => Asset<Texture>("image" + i)).ToArray());
                    Script<BTScale1>(Make("play button", parent: canvas, ui: true), b =>
                    {
                        b.parentsize = (RectTransform)canvas.transform;
                        b.realwidth = 200f;
                        b.realheight = 80f;
                    });
                    Script<StartAppBackPlugin>(Make("StartAppBackPlugin"));
                    Script<GameObjectStartUp>(Make("GameObjectStartUp"));
                    return true;
                case "controller1":
                    Script<ControlChoose>(Make("ControlChoose"));
                    return true;
                case "level1":
                    Script<ChooseLevel>(Make("ChooseLevel"), l =>
                    {
                        // Ten lock and ten star images, named lock1 to lock10 and star1 to star10.
                        l.lockS = Images("lock", 10);
                        l.starS = Images("star", 10);
                    });
                    return true;
                case "Loading":
                    Script<Loading>(Make("Loading"));
                    return true;
                case "playarea1":
                    BusScene();
                    return true;
                case "playarea":
                    CarScene();
                    return true;
                default:
                    // Any other scene name gives false, after the shared sound and ad holders have
                    // already been ensured.
                    return false;
            }
        }

        static void BusScene()
        {
            // ChooseCar's object is made first, but its script is added only after the buses and
            // the map it links to exist.
            GameObject chooser = Make("ChooseCar");
            Collider road = Engine.ColliderOf(Make("Road", "Road"));
            // Two buses stand 4 units apart on x. Both are grounded on the road collider and left
            // inactive.
            GameObject[] buses = { Bus("Bus1", new Vector3(-28f, 0.47f, 32.2f), road), Bus("Bus2", new Vector3(-24f, 0.47f, 32.2f), road) };
            GameObject map = Make("map");
            Script<MapCamera>(Make("MapCam", parent: map)).transform.position = new Vector3(0f, 60f, 0f);
            // The map is deactivated only after its camera is built, so the scene starts with it
            // hidden.
            map.SetActive(false);
            Engine.Clip(Script<ChooseCar>(chooser, c =>
            {
                c.GOList = buses;
                c.bus1Animator = buses[0].GetComponent<BusDrive>().busAnimator;
                c.bus2Animator = buses[1].GetComponent<BusDrive>().busAnimator;
                c.map = map;
            }).camAnim, "intro", 0f);

            // Main Camera carries PlayArea, carcamcsharp and SteeringWheel; Program finds the
            // wheel by this name.
            GameObject camera = Make("Main Camera", "MainCamera");
            camera.AddComponent<Camera>();
            // These panels are in the order PlayArea.setControl indexes: Control 1 shows the first
            // and 4 the last, so the wheel goes under the third.
            GameObject[] panels = { Make("tilt panel", ui: true), Make("buttons panel", ui: true), Make("wheel panel", ui: true), Make("joystick panel", ui: true) };
            GameObject pickUp = Make("PickUpPoint", "CharacterPoint");
            pickUp.transform.position = new Vector3(-28f, 0f, 60f);
            // The drop point starts inactive. PlayArea's parking timer activates it once the
            // passenger has boarded at the pickup point.
            GameObject drop = Make("DropPoint", "CharcterDrop");
            drop.transform.position = new Vector3(28f, 0f, 60f);
            drop.SetActive(false);
            GameObject parkingBar = Make("parking bar", ui: true);
            Script<PlayArea>(camera, p =>
            {
                p.controls = panels;
                p.parkingbarshow = parkingBar;
                // One object serves as the bar that is shown and hidden, and also carries the
                // Scrollbar the timer fills.
                p.parkingBar = parkingBar.AddComponent<Scrollbar>();
                p.pickUpPoint = pickUp;
                p.dropPoint = drop;
            });
            Script<carcamcsharp>(camera);
            Wheel(camera, panels[2]);

            GameObject boy = Make("BusStopBoy", parent: pickUp);
            // Clips reads its arguments as name, number pairs.
            Clips(boy.AddComponent<Animation>(), "Idle", 0f, "Walving", 2f, "Deth", 3f);
            Script<BusStopBoyAnimation>(boy);
            Make("Finish", "FinishPoint").transform.position = new Vector3(30f, 0f, -20f);
            Make("CheckPoint", "CheckPoint").transform.position = new Vector3(0f, 0f, 32f);
            GameObject patient = Make("Patient");
            Clips(patient.AddComponent<Animation>(), "Idle", 0f, "Walving", 2f, "Deth", 3f);
            Script<AmbulanceGameOver>(patient);
            Walker();
            Traffic();
        }

        static GameObject Bus(string name, Vector3 position, Collider road)
        {
            // Tagged Bus, the tag that Program.Player, MapCamera, carcamcsharp and PlayArea look
            // up.
            GameObject bus = Make(name, "Bus");
            bus.transform.position = position;
            Rigidbody rb = bus.AddComponent<Rigidbody>();
            BusDrive drive = Script<BusDrive>(bus, b =>
            {
                b.rb = rb;
                b.leaves = Effect("leaves", "leavePartical");
                b.water = Effect("water", "waterPartical");
                b.fire = Effect("fire", "firePartical");
                // Unlike the other effects, cocrates stays Untagged.
                b.cocrates = Effect("cocrates", "Untagged");
                b.spark = Effect("spark", "sparkPartical");
            });
            // The life bar starts full, so PlayArea.gameComplete gives three stars to a bus with
            // no loss of life.
            drive.lifeScroll.size = 1f;
            // Every wheel collider on the bus or its children is put on the road.
            foreach (WheelCollider wheel in bus.GetComponentsInChildren<WheelCollider>())
                Engine.Ground(wheel, road);
            Script<SkidMark>(drive.RLWheelCollider.gameObject, s => s.RearWheel = drive.RLWheelCollider);
            Make("driver", "Player", bus);
            // Each bus is left inactive once built; ChooseCar holds both of them in GOList.
            bus.SetActive(false);
            return bus;
        }

        static void CarScene()
        {
            GameObject camera = Make("Main Camera", "MainCamera");
            GameObject car = Make("car", "UserCar");
            Rigidbody rb = car.AddComponent<Rigidbody>();
            p_cardrive drive = Script<p_cardrive>(car, d =>
            {
                d.rb = rb;
                d.maincamera = camera.AddComponent<Camera>();
            });
            // getStarted is set at once for the camera and the wheel, since this scene has no
            // chooser to start them.
            Script<carcamcsharp>(camera, c => c.car = car.transform).getStarted = true;
            SteeringWheel wheel = Wheel(camera, Make("wheel panel", ui: true));
            wheel.car = drive;
            wheel.getStarted = true;
            // Hooked in the scene, as the inspector does: nothing here calls assignEvent.
            Hook(wheel.wheelEvents, EventTriggerType.PointerDown, wheel.PressEvent);
            Hook(wheel.wheelEvents, EventTriggerType.Drag, wheel.DragEvent);
            Hook(wheel.wheelEvents, EventTriggerType.PointerUp, wheel.ReleaseEvent);
            // Eleven ground pieces, floor, floor1, floor2 and hil1 to hil8, each with a new
            // material named ground.
            foreach (string ground in new[] { "floor", "floor1", "floor2" }.Concat(Enumerable.Range(1, 8).Select(i => "hil" + i)))
                Make(ground).AddComponent<Renderer>().material = Asset<Material>("ground");
            foreach (WheelCollider w in car.GetComponentsInChildren<WheelCollider>())
                Engine.Ground(w, Engine.ColliderOf(GameObject.Find("floor")));
            for (int i = 1; i <= 2; i++)
                Make("pole" + i, "p").AddComponent<Renderer>().material = Asset<Material>("pole");
            Walker();
            Traffic();
        }

        static SteeringWheel Wheel(GameObject camera, GameObject panel)
        {
            GameObject image = Make("wheel", parent: panel, ui: true);
            // The wheel's centre sits at 850, 150, and Program measures its finger positions from
            // there.
            image.transform.position = new Vector3(850f, 150f, 0f);
            return Script<SteeringWheel>(camera, w =>
            {
                w.wheel = image.AddComponent<RawImage>();
                // The EventTrigger starts with no entries; Hook or SteeringWheel.assignEvent add
                // them.
                w.wheelEvents = image.AddComponent<EventTrigger>();
            });
        }

        static void Hook(EventTrigger trigger, EventTriggerType type, UnityEngine.Events.UnityAction<BaseEventData> call)
        {
            // Each call adds one entry for one event type, as SteeringWheel.hook does.
            var entry = new EventTrigger.Entry { eventID = type };
            entry.callback.AddListener(call);
            trigger.triggers.Add(entry);
        }

        // A pedestrian walking a square, and the crossing where it waits for cars.
        static void Walker()
        {
            // The path is the four corners of a 6 by 6 square. CharacterWalking skips the group
            // root at index 0, so its first target is the first corner, where the walker already
            // stands, and it then heads to the second.
            GameObject path = Path("walk path", new Vector3(0f, 0f, -5f), new Vector3(6f, 0f, -5f), new Vector3(6f, 0f, -11f), new Vector3(0f, 0f, -11f));
            GameObject walker = Make("Walker", "AICharacter");
            walker.transform.position = new Vector3(0f, 0f, -5f);
            Clips(walker.AddComponent<Animation>(), "C1", 0f, "Idle", 0f);
            Script<CharacterWalking>(walker, w => w.pathGroup = path.transform);
            // The crossing links to this walker so it can stop it for cars.
            Script<TriggerAICharacter>(Make("Crossing"), t => t.AICharcterObject = walker);
        }

        // A traffic car on a path group that draws its route in the editor.
        static void Traffic()
        {
            // The taxi starts at x -13.86, on the leg from the fourth point back to the first.
            GameObject path = Path("traffic path", new Vector3(-13.86f, 0.5f, 20f), new Vector3(10f, 0.5f, 20f), new Vector3(10f, 0.5f, -20f), new Vector3(-13.86f, 0.5f, -20f));
            // Resetpoints goes on the group so the gizmos command can print the route it draws.
            path.AddComponent<Resetpoints>();
            GameObject taxi = Make("taxi 1_1", "AICAR");
            taxi.transform.position = new Vector3(-13.86f, 0.5f, 6.38f);
            Rigidbody rb = taxi.AddComponent<Rigidbody>();
            Script<PoliceCar>(taxi, p =>
            {
                p.MyCarRB = rb;
                p.pathGroup = path.transform;
            });
        }

        static GameObject Path(string name, params Vector3[] points)
        {
            GameObject group = Make(name);
            for (int i = 0; i < points.Length; i++)
                Make(name + " " + (i + 1), parent: group).transform.position = points[i];
            return group;
        }

        // An effect prefab: a holder that goes when its particle burst has played out.
        static GameObject Effect(string name, string tag)
        {
            GameObject holder = Make(name, tag);
            holder.AddComponent<CFX_AutodestructWhenNoChildren>();
            GameObject burst = Make(name + " burst", parent: holder);
            // Set up on the burst child so the holder's auto-destruct can follow it once it has
            // played.
            Engine.Particles(burst.AddComponent<ParticleSystem>(), 1f, false);
            burst.AddComponent<CFX_AutoDestructShuriken>();
            burst.AddComponent<CFX_ShurikenThreadFix>();
            burst.AddComponent<CFX_AutoRotate>().rotation = new Vector3(0f, 180f, 0f);
            return Engine.Prefab(holder);
        }

        static void Clips(Animation animation, params object[] clips)
        {
            // Reads the arguments two at a time. An odd count, or a number boxed as an int rather
            // than a float, throws.
            for (int i = 0; i < clips.Length; i += 2)
                Engine.Clip(animation, (string)clips[i], (float)clips[i + 1]);
        }

        static RawImage[] Images(string name, int count) =>
            Enumerable.Range(1, count).Select(i => Make(name + i, ui: true).AddComponent<RawImage>()).ToArray();

        /// <summary>
        /// A bare asset of type T that has only a name.
        /// </summary>
        static T Asset<T>(string name) where T : Object, new() => new T { name = name };

        static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, bool ui = false)
        {
            // A UI object is created with a RectTransform in place of a plain Transform.
            GameObject g = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            g.tag = tag;
            // Unity's bool conversion means a null or destroyed parent counts as no parent.
            if (parent)
            {
                g.transform.parent = parent.transform;
                // Zeroed so that the child starts at its parent's origin with its parent's
                // rotation.
                g.transform.localPosition = Vector3.zero;
                g.transform.localRotation = Quaternion.identity;
            }
            return g;
        }

        // Adds a script, sets the fields the scene links, and fills each other empty inspector
        // field that takes an object with a plain one named after the field.
        static T Script<T>(GameObject g, Action<T> link = null) where T : MonoBehaviour
        {
            T script = g.AddComponent<T>();
            // The links run before the filling loop, so fields the scene sets itself are left
            // alone.
            link?.Invoke(script);
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type type = f.FieldType;
                // Skips fields that are already set, fields that are not Unity objects, and fields
                // whose type comes from the game's own assembly, such as links to other scripts,
                // which stay null.
                if (f.GetValue(script) != null || !typeof(Object).IsAssignableFrom(type) || type.Assembly == typeof(T).Assembly)
                    continue;
                // UI components and RectTransforms need their child made with a RectTransform.
                bool ui = type.Namespace == "UnityEngine.UI" || type == typeof(RectTransform);
                GameObject child = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) ? Make(f.Name, parent: g, ui: ui) : null;
                // A Text field named timeText, for example, gets a child timeText with a Text on
                // it. A Transform field gets the child's own transform. A Unity object that is not
                // a GameObject or component gets no child and is made with its parameterless
                // constructor.
                f.SetValue(script, type == typeof(GameObject) ? child
                    : typeof(Transform).IsAssignableFrom(type) ? child.transform
                    : child != null ? child.AddComponent(type)
                    : Activator.CreateInstance(type));
                // A child already carries the field's name, so only the bare objects are named
                // here.
                if (child == null)
                    ((Object)f.GetValue(script)).name = f.Name;
            }
            return script;
        }
    }
}
