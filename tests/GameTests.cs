/*
 * Drives the example's scenes through Engine directly, as the host does, and checks what each
 * script leaves visible: the scene number, Text labels, tag counts, Red's alpha, the camera
 * rotation and the "sound:" lines captured from the console. Start boots a scene into a fresh
 * StringWriter and runs one frame, Wait turns seconds into 0.02 s frames, and Touch sends
 * OnCollisionEnter to both sides like the host's collide command. The tests share the engine's
 * static state, so each begins with Boot, which forgets all objects and coroutines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state and the scripts' statics are global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of the game, through the scenes that example/ builds and the messages the host sends.</summary>
public class GameTests
{
    const float Frame = 0.02f;
    /// <summary>
    /// Replaced by each Start, so Played sees only this test's output.
    /// </summary>
    StringWriter console;

    /// <summary>
    /// The one frame runs every Start, so the level's first wave and first sounds already exist.
    /// </summary>
    void Start(int scene)
    {
        Console.SetOut(console = new StringWriter());
        Engine.Boot(Scenes.All, scene);
        Engine.Step(Frame);
    }

    static void Wait(float seconds)
    {
        // Same rounding as the host's wait: Wait(15.1f) is 755 frames.
        for (int i = (int)Math.Round(seconds / Frame); i > 0; i--) Engine.Step(Frame);
    }

    static GameObject Named(string name) => Engine.Objects.FirstOrDefault(o => o.name == name || o.tag == name);

    static int Count(string tag) => Engine.Objects.Count(o => o.tag == tag);

    /// <summary>
    /// t?.name skips objects without a Text; First throws when no label has that name.
    /// </summary>
    static string Shown(string name) => Engine.Objects.Select(o => o.GetComponent<Text>()).First(t => t?.name == name).text;

    static void Touch(string a, string b)
    {
        var (first, second) = (Named(a), Named(b));
        first.SendMessage("OnCollisionEnter", new Collision(second));
        second.SendMessage("OnCollisionEnter", new Collision(first));
    }

    /// <summary>
    /// l[7..] drops the seven characters of "sound: " and Trim removes a trailing carriage return.
    /// </summary>
    string[] Played() => console.ToString().Split('\n').Where(l => l.StartsWith("sound: ")).Select(l => l[7..].Trim()).ToArray();

    static readonly string[] BlockTags = { "car", "pig", "house", "tree", "coil", "lamp", "box", "hotel", "bush", "couch" };

    [Fact]
    public void MenuQuitsAndPlayLoadsTheLevel()
    {
        Start(0);
        // A scene change asked for during a message happens at the end of the next Step, hence the
        // Step before checking Scene.
        GameObject.Find("Menu").SendMessage("Quit");
        Assert.True(Engine.Quitting);
        GameObject.Find("Menu").SendMessage("Play");
        Engine.Step(Frame);
        Assert.Equal(1, Engine.Scene);
        Assert.NotNull(GameObject.Find("ThePlayer"));
    }

    [Fact]
    public void WavesOfTenBlocksEveryFifteenSecondsAndOnePickup()
    {
        Start(1);
        var spawnPoints = GameObject.Find("Spawner").GetComponent<SpawnItems>().SpawnPoints.Select(p => p.position);
        // After one frame there is one live block of each tag, each at a spawn point.
        Assert.All(BlockTags, tag => Assert.Equal(1, Count(tag)));
        Assert.All(BlockTags, tag => Assert.Contains(Named(tag).transform.position, spawnPoints));
        // 15.1 s reaches the second wave: two of each tag, still one pickup.
        Wait(15.1f);
        Assert.All(BlockTags, tag => Assert.Equal(2, Count(tag)));
        Assert.Equal(1, Count("pickup"));
    }

    [Fact]
    public void LandingGivesOneIntegerImpulsePerContact()
    {
        Start(1);
        Engine.Step(Frame);
        var body = Named("car").GetComponent<Rigidbody>();
        var moved = false;
        for (int landing = 0; landing < 3; landing++)
        {
            var before = body.velocity;
            Touch("Ground", "car");
            Engine.Step(Frame);
            var after = body.velocity;
            Engine.Step(Frame);
            // A second frame must not change the velocity, so one contact gives one impulse.
            Assert.Equal(after, body.velocity);
            foreach (var axis in new[] { after.x - before.x, after.y - before.y, after.z - before.z })
            {
                // Each axis change must be a whole number from -10 to 9, and at least one landing
                // must move the block.
                Assert.InRange(axis, -10, 9);
                Assert.Equal(Math.Floor(axis), axis);
                moved |= axis != 0;
            }
        }
        Assert.True(moved);
    }

    [Theory]
    [InlineData("car", "car"), InlineData("pig", "pig"), InlineData("bush", "bush"), InlineData("tree", "bush")]
    [InlineData("lamp", "lamp"), InlineData("coil", "lamp"), InlineData("house", "generic"), InlineData("hotel", "generic")]
    [InlineData("couch", "generic"), InlineData("box", null)]
    public void GroundPlaysTheClipOfTheBlocksTag(string tag, string clip)
    {
        Start(1);
        Touch("Ground", tag);
        // "earth" comes from the first frame; box adds no clip.
        Assert.Equal(clip == null ? new[] { "earth" } : new[] { "earth", clip }, Played());
    }

    [Theory]
    [InlineData("car", 20), InlineData("pig", 5), InlineData("house", 50), InlineData("tree", 10), InlineData("coil", 10)]
    [InlineData("lamp", 15), InlineData("box", 5), InlineData("hotel", 50), InlineData("Finish", 0)]
    public void HitsTakeTheTagsDamageAndFlashRed(string tag, int damage)
    {
        Start(1);
        var red = GameObject.Find("Red").GetComponent<CanvasRenderer>();
        Touch("ThePlayer", tag);
        Engine.Step(Frame);
        // Life starts at 100, so a car leaves 80; Finish does no damage.
        Assert.Equal((100 - damage).ToString(), Shown("LifeLeft"));
        Assert.Equal(damage > 0 ? 1 : 0, Played().Count(c => c == "ouch"));
        // Red must be fully shown right after a hit, still above 0 after one second and 0 by 1.2
        // s; with no damage it stays 0.
        Assert.Equal(damage > 0 ? 1 : 0, red.GetAlpha());
        Wait(1f);
        Assert.Equal(damage > 0, red.GetAlpha() > 0);
        Wait(0.2f);
        Assert.Equal(0, red.GetAlpha());
    }

    [Fact]
    public void PickupCountsRespawnsAndHoldsTheShake()
    {
        Start(1);
        var camera = GameObject.Find("Main Camera").transform;
        var pickup = Named("pickup");
        Touch("ThePlayer", "pickup");
        // The pickup leaves at once; two frames later the count shows 1 and a new pickup is live.
        Assert.DoesNotContain(pickup, Engine.Objects);
        Engine.Step(Frame);
        Engine.Step(Frame);
        Assert.Equal("1", Shown("Collected"));
        Assert.NotNull(Named("pickup"));
        var rotation = camera.rotation;
        Wait(4.9f);
        // The camera must hold still for 4.9 s after a pickup.
        Assert.Equal(rotation, camera.rotation);
    }

    [Fact]
    public void EarthquakeShakesTheCameraAndRumblesEveryFifteenSeconds()
    {
        Start(1);
        Assert.Equal(new[] { "earth" }, Played());
        Wait(1);
        Assert.NotEqual(Quaternion.identity, GameObject.Find("Main Camera").transform.rotation);
        // 750 more frames pass a second 15-second rumble.
        Wait(15);
        Assert.Equal(new[] { "earth", "earth" }, Played());
    }

    [Fact]
    public void ClockShowsMinutesAndSecondsAndStopsAtDeath()
    {
        Start(1);
        Wait(5);
        Assert.Equal("0:05", Shown("Clock"));
        Wait(60);
        Assert.Equal("1:05", Shown("Clock"));
        // House and hotel take 50 each, 100 in all; the Clock label must still be live in scene 2,
        // showing the time of death.
        Touch("ThePlayer", "house");
        Touch("ThePlayer", "hotel");
        Wait(2);
        Assert.Equal(2, Engine.Scene);
        Assert.Equal("1:05", Shown("Clock"));
    }

    [Fact]
    public void DeathShowsTheTimeAndAmountOnTheEndScreen()
    {
        Start(1);
        Touch("ThePlayer", "pickup");
        Wait(1);
        Touch("ThePlayer", "house");
        Touch("ThePlayer", "house");
        Engine.Step(Frame);
        Assert.Equal(2, Engine.Scene);
        // One frame in Start, 50 in Wait(1) and this Step make 52 frames, or 1.04 s, allowed 0.03
        // either way.
        Assert.Equal(1.04f, float.Parse(Shown("FinalTime")), 0.03f);
        Assert.Equal("1", Shown("FinalAmount"));
    }

    [Fact]
    public void FinishEndsTheRunOnlyPastZ45()
    {
        Start(1);
        Touch("ThePlayer", "pickup");
        Engine.Step(Frame);
        Touch("ThePlayer", "pickup");
        Engine.Step(Frame);
        var player = GameObject.Find("ThePlayer").transform;
        player.position = new Vector3(0, 0, 45);
        // At z 45 the click must not end the run; at z 50 it does, with the time read just before.
        GameObject.Find("Finish").SendMessage("OnMouseDown");
        Engine.Step(Frame);
        Assert.Equal(1, Engine.Scene);
        player.position = new Vector3(0, 0, 50);
        var time = Timer.timer.ToString();
        GameObject.Find("Finish").SendMessage("OnMouseDown");
        Engine.Step(Frame);
        Assert.Equal(2, Engine.Scene);
        Assert.Equal("2", Shown("FinalAmount"));
        Assert.Equal(time, Shown("FinalTime"));
    }

    [Fact]
    public void EndScreenFreesTheCursor()
    {
        // Cursor is static and keeps values between tests, so it is locked first to show the end
        // scene frees it.
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        Start(2);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }

    [Fact]
    public void ILoveBallsRemovesItsOwnObject()
    {
        Start(1);
        var pickup = Named("pickup");
        pickup.SendMessage("ILoveBalls");
        // GameObject.Find searches only live objects, so null means the object was removed.
        Assert.Null(GameObject.Find(pickup.name));
    }
}
