using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;

using TMPro;

/// <summary>
/// The game's three scenes, assembled in code as the editor would have set them up, since engine
/// scene files are not written here; art is a blank placeholder. Keeps the scripts whose state the
/// screen shows.
/// </summary>
public static class Scenes
{
    public static Probe Probe;
    public static TestIndicator Sensors;
    public static ProximityIndicator Glow;
    public static SimonGameManager Simon;

    /// <summary>
    /// Names the scenes in the build settings, so that SceneManager.LoadScene can make them.
    /// </summary>
    public static void FillBuildSettings()
    {
        SceneManager.BuildSettings["Splash"] = MakeSplash;
        SceneManager.BuildSettings["Game"] = MakeGame;
        SceneManager.BuildSettings["Simon"] = MakeSimon;
    }

    private static void MakeSplash()
    {
        new GameObject("Splash").AddComponent<Splash>();
    }

    /// <summary>
    /// A corridor from x = -1 to 5 and y = -0.5 to 0.5 with a pillar at x = 2: the probe starts at
    /// the origin and the goal sits at x = 4.5. Walls are sensed, not solid.
    /// </summary>
    private static void MakeGame()
    {
        var walls = new GameObject("Walls");
        var wallTiles = walls.AddComponent<Tilemap>();
        AddBox(walls, new Vector2(2.0f, 0.75f), new Vector2(7.0f, 0.5f));
        AddBox(walls, new Vector2(2.0f, -0.75f), new Vector2(7.0f, 0.5f));
        AddBox(walls, new Vector2(-1.25f, 0.0f), new Vector2(0.5f, 1.0f));
        AddBox(walls, new Vector2(5.25f, 0.0f), new Vector2(0.5f, 1.0f));
        AddBox(walls, new Vector2(2.0f, 0.0f), new Vector2(0.2f, 0.2f));

        var goal = MakeObject("Goal", 4.5f, 0.0f);
        goal.AddComponent<GoalPoint>();
        var goalCollider = AddBox(goal, Vector2.zero, new Vector2(0.5f, 0.5f));
        goalCollider.isTrigger = true;

        new GameObject("Game Manager").AddComponent<GameManager>();

        var probeObject = MakeObject("Probe", 0.0f, 0.0f);
        probeObject.AddComponent<SpriteRenderer>();
        Probe = probeObject.AddComponent<Probe>();
        Probe.MainCollider = AddBox(probeObject, Vector2.zero, new Vector2(0.16f, 0.16f));
        Probe.Rigidbody = probeObject.AddComponent<Rigidbody2D>();
        Probe.Rigidbody.drag = 1.0f;
        Probe.WallTiles = wallTiles;
        Probe.GoalCollider = goalCollider;
        Probe.StartPointer = MakeRenderer("Start Pointer");

        Probe.Clock = new GameObject("Clock").AddComponent<Clock>();
        Probe.Clock.TextObject = Probe.Clock.gameObject.AddComponent<TextMeshProUGUI>();

        Probe.Joe = new GameObject("Joe").AddComponent<Joe>();
        Probe.Joe.Renderer = Probe.Joe.gameObject.AddComponent<SpriteRenderer>();
        Probe.Joe.OverlayRenderer = MakeRenderer("Joe Overlay");
        Probe.Joe.HandRenderer = MakeRenderer("Joe Hand");
        Probe.Joe.FrameNeutral = new Sprite { name = "neutral" };
        Probe.Joe.FrameLaugh = new Sprite { name = "laugh" };
        Probe.Joe.FrameMess = new Sprite { name = "mess" };
        Probe.Joe.Probe = Probe;

        Probe.Help = new GameObject("Help").AddComponent<Help>();
        Probe.Help.gameObject.AddComponent<SpriteRenderer>();

        Glow = MakeObject("Proximity Indicator", 2.0f, 0.5f).AddComponent<ProximityIndicator>();
        Glow.Probe = Probe;
        Glow.Indicator = Glow.gameObject.AddComponent<SpriteRenderer>();

        Sensors = new GameObject("Test Indicator").AddComponent<TestIndicator>();
        Sensors.Probe = Probe;
        Sensors.UpProximityIndicator = MakeRenderer("Up Indicator");
        Sensors.DownProximityIndicator = MakeRenderer("Down Indicator");
        Sensors.LeftProximityIndicator = MakeRenderer("Left Indicator");
        Sensors.RightProximityIndicator = MakeRenderer("Right Indicator");

        Probe.EndBox = new GameObject("End Box");
        Probe.EndStar1 = new GameObject("End Star 1");
        Probe.EndStar2 = new GameObject("End Star 2");
        Probe.EndStar3 = new GameObject("End Star 3");
        Probe.EndText1 = new GameObject("End Text 1").AddComponent<TextMeshProUGUI>();
        Probe.EndText2 = new GameObject("End Text 2").AddComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// The four objects are named after the actions whose codes index them.
    /// </summary>
    private static void MakeSimon()
    {
        Simon = new GameObject("Simon Game Manager").AddComponent<SimonGameManager>();
        Simon.SayObject = new[] { new GameObject("Up"), new GameObject("Down"), new GameObject("Left"), new GameObject("Right") };
    }

    private static GameObject MakeObject(string name, float x, float y)
    {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, y, 0.0f);
        return made;
    }

    private static SpriteRenderer MakeRenderer(string name)
    {
        return new GameObject(name).AddComponent<SpriteRenderer>();
    }

    private static BoxCollider2D AddBox(GameObject holder, Vector2 offset, Vector2 size)
    {
        var box = holder.AddComponent<BoxCollider2D>();
        box.offset = offset;
        box.size = size;
        return box;
    }
}
