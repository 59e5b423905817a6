// Stand-in for the engine player: it builds the levels and assets on the engine stand-in and feeds typed input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game and reads the commands wait S, tap X Y and look from standard input.
/// </summary>
public static class Program
{
    /// <summary>
    /// Last number passed to Build, shown by Look; only Build sets it.
    /// </summary>
    private static int level;

    public static void Main()
    {
        // Setup has to come first: Build loads the stored "Pigeon" asset, and the host needs
        // LevelBuilder to rebuild a level after Application.LoadLevel.
        Setup();
        Build(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Every word after the first is parsed as an invariant-culture float, and any word
            // that fails becomes NaN, so one bad word makes the line non-numeric; "tap 400 x"
            // gives [400, NaN] and is reported as not understood.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
            bool numeric = !numbers.Any(float.IsNaN);
            // An empty line also falls through: it has no numbers, so numeric is true, but it
            // matches no command.
            if (numeric && words.Length == 2 && words[0] == "wait")
                Host.Run(numbers[0]);
            else if (numeric && words.Length == 3 && words[0] == "tap")
            {
                // The touch lasts only until the end of the next frame, so running one frame here
                // lets the scripts see it exactly once.
                Host.Tap(numbers[0], numbers[1]);
                Host.Frame();
            }
            else if (line.Trim() == "look")
                Look();
            else
                Console.WriteLine("not understood: " + line);
        }
    }

    /// <summary>
    /// Stores the assets and hands the level builder to the host.
    /// </summary>
    public static void Setup()
    {
        // Store takes each asset out of the scene as soon as it is made, but components added
        // afterwards still attach to it, and copies made by Instantiate get clones of them.
        GameObject pigeon = Asset("Pigeon", "Pigeon");
        pigeon.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box(pigeon, 1, 0.6f);
        pigeon.AddComponent<AudioSource>();
        pigeon.AddComponent<AudioSource>();
        pigeon.AddComponent<PigeonInputTouch>();
        Pigeon flight = pigeon.AddComponent<Pigeon>();
        flight.maxSpeed = 0.1f;
        flight.featherCount = 5;
        GameObject police = Asset("Police", "Enemy");
        police.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box(police, 0.5f, 1);
        police.AddComponent<Police>();
        GameObject collectable = Asset("Collectable", "Collectable");
        collectable.AddComponent<Rigidbody2D>();
        // Box returns the collider it added, so the trigger flag can be set in the same statement.
        Box(collectable, 0.4f, 0.4f).isTrigger = true;
        Asset("Cage", "Untagged").AddComponent<Rigidbody2D>();
        GameObject feather = Asset("FeatherOld", "Untagged");
        feather.AddComponent<SpriteRenderer>();
        feather.AddComponent<Rigidbody2D>();
        feather.AddComponent<BlurAndDestroy>();
        GameObject hole = Asset("BulletHole", "Untagged");
        hole.AddComponent<SpriteRenderer>();
        hole.AddComponent<BlurAndDestroy>();
        // The host calls Build with the requested index after it has emptied the scene, cleared
        // pending invokes and reset the overlap set.
        Host.LevelBuilder = Build;
    }

    /// <summary>
    /// Builds level 0 (loading), 1 (menu) or 2 (game) into the scene.
    /// </summary>
    public static void Build(int number)
    {
        // Build adds objects without clearing anything, so it relies on the host having emptied
        // the scene before a rebuild.
        level = number;
        Console.WriteLine("level " + number);
        GameObject camera = Make("Main Camera", 0, 0);
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        // Resources.Load returns null for a name that was never stored, so without Setup this is
        // null.
        GameObject pigeonAsset = (GameObject)Resources.Load("Pigeon");
        if (number == 0)
            Make("Loading", 0, 0).AddComponent<Loading>();
        else if (number == 1)
        {
            GameObject button = Make("PlayBtn", 3, -2);
            button.tag = "PlayBtn";
            Box(button, 2, 1);
            button.AddComponent<PlayBtn>().pigeon = pigeonAsset;
            GameObject stats = Make("Stats", -4, 2);
            stats.AddComponent<Stats>();
            Make("lastScore", -4, 2, stats).AddComponent<TextMesh>();
            Make("highScore", -4, 1.5f, stats).AddComponent<TextMesh>();
            Scroller<Clouds>("Clouds1", 3.5f);
            Make("Ad", 0, 0).AddComponent<DispAd>();
        }
        else if (number == 2)
        {
            camera.AddComponent<MainCamera>();
            // The three bounds are children of the camera and start at its position with the
            // default 1×1 box.
            foreach (string bound in new[] { "leftBound", "rightBound", "topBound" })
                Make(bound, 0, 0, camera).AddComponent<BoxCollider2D>();
            // Instantiate copies the stored asset, with clones of its components, into the scene
            // at (-5, 2).
            GameObject pigeon = (GameObject)UnityEngine.Object.Instantiate(pigeonAsset, new Vector3(-5, 2, 0), Quaternion.identity);
            for (int i = 1; i <= 2; i++)
            {
                // Both fences get the same pigeon copy and the same stored Police asset.
                Fence fence = Scroller<Fence>("Fence" + i, -4);
                fence.instanceNo = i;
                fence.policeMen = new[] { (GameObject)Resources.Load("Police") };
                fence.pigeon = pigeon;
            }
            GameObject target = Make("Target", 5, 3);
            target.tag = "Target";
            target.AddComponent<SpriteRenderer>();
            target.AddComponent<AudioSource>();
            target.AddComponent<Rigidbody2D>().gravityScale = 0;
            // The target carries a 2×2 trigger and a solid 0.5×0.5 box; Physics2D never pairs two
            // boxes on one object, so they never report against each other.
            Box(target, 2, 2).isTrigger = true;
            Box(target, 0.5f, 0.5f);
            target.AddComponent<Target>().follow = pigeon;
            GameObject score = Make("Score", 0, 4.5f);
            score.AddComponent<TextMesh>();
            score.AddComponent<Score>().pigeon = pigeon;
            GameObject hint = Make("Hint", 0, 0);
            hint.tag = "Hint";
            hint.AddComponent<BoxCollider2D>();
            hint.AddComponent<HowToPlay>();
            for (int i = 1; i <= 2; i++)
                Scroller<Clouds>("Clouds" + i, 3.5f).instanceNo = i;
        }
    }

    /// <summary>
    /// The parent is set after the position, and the parent setter keeps the world position, so (x,
    /// y) is always a world point; lastScore at (-4, 2) under Stats at (-4, 2) ends up with offset
    /// zero.
    /// </summary>
    private static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        made.transform.position = new Vector3(x, y, 0);
        made.transform.parent = parent?.transform;
        return made;
    }

    /// <summary>
    /// An object that scrolls, with its child "endCheck".
    /// </summary>
    private static T Scroller<T>(string name, float y) where T : Component, new()
    {
        GameObject scroller = Make(name, 0, y);
        // endCheck starts at the scroller's own position, with an offset of zero.
        Make("endCheck", 0, y, scroller);
        return scroller.AddComponent<T>();
    }

    private static BoxCollider2D Box(GameObject owner, float width, float height)
    {
        BoxCollider2D box = owner.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    /// <summary>
    /// An object kept out of the scene, for Resources.Load.
    /// </summary>
    private static GameObject Asset(string name, string tag)
    {
        // The tag is set before Store; a second asset with the same name replaces the first one
        // under that name.
        GameObject asset = new GameObject(name) { tag = tag };
        Host.Store(asset);
        return asset;
    }

    private static void Look()
    {
        // Time.time is the frame count divided by 60; for example, 90 frames prints "1.50 s".
        Console.WriteLine("level " + level + " at " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s");
        // Stored assets are not in the scene, so they are never listed.
        foreach (GameObject root in Host.Scene.Where(o => o.transform.parent == null))
            Print(root.transform, "");
    }

    /// <summary>
    /// Prints the name, the world position to one decimal and any TextMesh text, then recurses with
    /// two more spaces of indent.
    /// </summary>
    private static void Print(Transform shown, string indent)
    {
        TextMesh text = shown.GetComponent<TextMesh>();
        Console.WriteLine(indent + shown.name + " (" + shown.position.x.ToString("0.0", CultureInfo.InvariantCulture) + ", "
            + shown.position.y.ToString("0.0", CultureInfo.InvariantCulture) + ")" + (text != null ? " \"" + text.text + "\"" : ""));
        // Children are found by scanning the whole scene, so they print in scene order, not in the
        // order they were parented.
        foreach (GameObject child in Host.Scene.Where(o => o.transform.parent == shown))
            Print(child.transform, "  " + indent);
    }
}
