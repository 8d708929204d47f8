// The host's part, which the Unity player does for a real build: the build's three scenes as code,
// the frame loop, and the user's input read as commands from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Fixed length of one Engine.Step, so one second of game time is 50 frames.
const float frame = 0.02f;
// Boot runs the menu's builder and sends Awake and OnLevelWasLoaded, but Start and Update wait for
// the first Step, so nothing updates before the first wait.
Engine.Boot(Scenes.All, 0);
string line;
// Quitting is checked only before reading the next line, so the command that made a script quit
// still gets its status line.
while (!Engine.Quitting && (line = Console.ReadLine()) != null)
{
    // RemoveEmptyEntries keeps repeated spaces from making empty words; a blank line gives no
    // words, so FirstOrDefault is null and it falls to default.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    switch (words.FirstOrDefault())
    {
        // Seconds round to whole frames: "wait 1" is 50 steps, while "wait 0.01" is 0.5 frames,
        // which Math.Round takes to 0 steps. Invariant culture makes "1.5" parse in any locale.
        case "wait" when words.Length == 2 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
            for (int i = (int)Math.Round(seconds / frame); i > 0; i--) Engine.Step(frame);
            break;
        // Every word between the first and last is the object's name, so "send Main Camera Shake"
        // targets "Main Camera" with the message "Shake", sent without an argument.
        case "send" when words.Length >= 3:
            Named(string.Join(" ", words[1..^1]))?.SendMessage(words[^1]);
            break;
        // Both objects get OnCollisionEnter with a Collision naming the other, as physics reports
        // each side; if either is missing, Named has already printed why and nothing is sent.
        case "collide" when words.Length == 3:
            var (a, b) = (Named(words[1]), Named(words[2]));
            if (a == null || b == null) break;
            a.SendMessage("OnCollisionEnter", new Collision(b));
            b.SendMessage("OnCollisionEnter", new Collision(a));
            break;
        case "move" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var z):
            var player = Named("ThePlayer");
            // Only z changes; x and y are kept from the current position.
            if (player != null) player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, z);
            break;
        // Also catches known words whose guard fails, such as "wait" without a number or "collide"
        // with one name.
        default:
            Console.WriteLine($"unknown command: {line}");
            break;
    }
    // A status line follows every command, unknown ones too.
    Console.WriteLine(Status());
}
// Printed only when a script quit, not when input ran out.
if (Engine.Quitting) Console.WriteLine("the application quits");

// The first live object with this name or tag; says so when there is none.
static GameObject Named(string name)
{
    // Matches a name or a tag, so "ground" finds the object named Ground; destroyed objects are no
    // longer in Engine.Objects and can't match.
    var found = Engine.Objects.FirstOrDefault(o => o.name == name || o.tag == name);
    if (found == null) Console.WriteLine($"no live object named or tagged {name}");
    return found;
}

// One line: scene, each Text as name=text, Red's alpha, the camera rotation, the count of live
// objects per tag, and the cursor state.
static string Status()
{
    var texts = Engine.Objects.Select(o => o.GetComponent<Text>()).Where(t => t != null).Select(t => $"{t.name}={t.text}");
    // Prints "-" when no object is named Red, as in the menu and end scenes.
    var red = GameObject.Find("Red")?.GetComponent<CanvasRenderer>().GetAlpha().ToString("0.00", CultureInfo.InvariantCulture) ?? "-";
    var q = GameObject.Find("Main Camera")?.transform.rotation;
    // With no Main Camera, q is a null Quaternion?, the pattern fails and "-" is shown.
    var camera = q is Quaternion r ? FormattableString.Invariant($"({r.x:0.000}, {r.y:0.000}, {r.z:0.000}, {r.w:0.000})") : "-";
    var tags = Engine.Objects.GroupBy(o => o.tag).Select(g => $"{g.Key}={g.Count()}");
    return $"scene {Engine.Scene} | {string.Join(" ", texts)} | Red={red} | camera {camera} | {string.Join(" ", tags)} | cursor visible={Cursor.visible} lockState={Cursor.lockState}";
}

/// <summary>The build's scenes: 0 the menu, 1 the level, 2 the end screen.</summary>
public static class Scenes
{
    /// <summary>
    /// The array index is the build index, so Engine.Load(n) and LoadScene(n) run All[n].
    /// </summary>
    public static readonly Action[] All = { Menu, Level, End };

    static void Menu() => new GameObject("Menu").AddComponent<Game>();

    static void Level()
    {
        var player = new GameObject("ThePlayer");
        player.AddComponent<AudioSource>();
        var death = player.AddComponent<PlayerDeath>();
        death.lifeLeft = Label("LifeLeft");
        death.collected = Label("Collected");
        var red = new GameObject("Red");
        red.AddComponent<CanvasRenderer>();
        death.red = red.AddComponent<Image>();
        death.ouch = Clip("ouch");
        death.celebrate = Clip("celebrate");

        var timer = new GameObject("Timer");
        // The Clock label is a Text added to the Timer object itself; Label names the component,
        // so the status shows Clock=, not Timer=.
        timer.AddComponent<Timer>().clock = Label("Clock", timer);

        var camera = new GameObject("Main Camera");
        var shake = camera.AddComponent<CameraShake>();
        shake.earth = camera.AddComponent<AudioSource>();
        shake.earth.clip = Clip("earth");

        var ground = new GameObject("Ground") { tag = "ground" };
        var sounds = ground.AddComponent<GroundShake>();
        sounds.sound = ground.AddComponent<AudioSource>();
        sounds.car = Clip("car");
        sounds.pig = Clip("pig");
        sounds.bush = Clip("bush");
        sounds.generic = Clip("generic");
        sounds.lamp = Clip("lamp");

        var spawner = new GameObject("Spawner").AddComponent<SpawnItems>();
        // Four block spawn points at height 60, at z 0, 15, 30 and 50.
        spawner.SpawnPoints = new[] { 0, 15, 30, 50 }.Select(z => Point(new Vector3(0, 60, z))).ToArray();
        spawner.Blocks = new[] { "car", "pig", "house", "tree", "coil", "lamp", "box", "hotel", "bush", "couch" }.Select(tag =>
        {
            // As prefabs the blocks stay out of Engine.Objects, so a tag is counted only once a
            // copy is instantiated.
            var block = new GameObject(tag, prefab: true) { tag = tag };
            block.AddComponent<Rigidbody>();
            block.AddComponent<ObjectShake>();
            return block;
        }).ToArray();
        // Collectible spawn points sit at height 1, at z 10, 25 and 40.
        spawner.ObjectSpawnPoints = new[] { 10, 25, 40 }.Select(z => Point(new Vector3(0, 1, z))).ToArray();
        var pickup = new GameObject("Pickup", prefab: true) { tag = "pickup" };
        pickup.AddComponent<ItemKill>();
        spawner.Collectibles = new[] { pickup };

        new GameObject("Finish").AddComponent<Level1to2>().player = player;
    }

    static void End()
    {
        var end = new GameObject("End").AddComponent<EndGame>();
        end.finalOne = Label("FinalTime");
        end.finalThing = Label("FinalAmount");
    }

    static Text Label(string name, GameObject on = null)
    {
        // With an object given, the Text joins it; otherwise a new object with the label's name
        // holds it.
        var text = (on ?? new GameObject(name)).AddComponent<Text>();
        text.name = name;
        return text;
    }

    /// <summary>
    /// AudioSource prints "sound: " and this name, which the tests read back.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// An object with only a position, returned as its Transform.
    /// </summary>
    static Transform Point(Vector3 position)
    {
        var point = new GameObject("Spawn point");
        point.transform.position = position;
        return point.transform;
    }
}
