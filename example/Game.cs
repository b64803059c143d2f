/*
 * Builds a fixed scene of game objects and components in code, then drives it from text. Main
 * reads standard input line by line, and Step turns each line into held keys, pointer positions
 * and wheel and UI flags on the stub Input, then runs that many host frames and reports a status
 * line. After the last line, Maps prints the tilemaps. Build fills the static fields that Step and
 * Maps read, so it has to run first. Components get their serialized fields through Add, which
 * sets them by reflection from name and value pairs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.U2D;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the scene as a scene file would, feeds typed input, runs frames.
/// </summary>
public static class Game
{
    /// <summary>
    /// Set only by Build; Step or Maps called before Build would dereference null here.
    /// </summary>
    static Transform player, cameraTransform;
    static Text dayText, loopText, speedText;
    static GameObject controls;
    static PixelPerfectCamera pixelCam;
    /// <summary>
    /// Road map first, then the generated terrain, which is the order Maps prints them in.
    /// </summary>
    static Tilemap[] maps;

    public static void Main()
    {
        Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Step(line));
        }
        Console.Write(Maps());
    }

    /// <summary>
    /// The scene: a ring of road cells from (2, 2) to (9, 7), a terrain to generate, the player, the
    /// managers and the camera, with their serialized fields.
    /// </summary>
    public static void Build()
    {
        // This one tile object is shared by the road cells, Loop's traversable tiles, Meadow and
        // the tile data.
        var road = new TileBase { name = "Road" };
        var mapObject = new GameObject("Map");
        var background = new GameObject("Background");
        var generated = new GameObject("Generated");
        var playerObject = new GameObject("Player");
        var managers = new GameObject("Managers");
        var cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };

        var map = Add<Tilemap>(mapObject);
        var collider = Add<TilemapCollider2D>(mapObject);
        for (int x = 2; x <= 9; x++)
        {
            for (int y = 2; y <= 7; y++)
            {
                // Only the border of the 8 by 6 block gets road: 8 + 8 along the bottom and top
                // rows plus 4 + 4 up the sides gives 24 cells.
                if (x == 2 || x == 9 || y == 2 || y == 7)
                {
                    map.SetTile(new Vector3Int(x, y, 0), road);
                    // The Map object sits at the origin, so cell (2, 2) gets its tagged child at
                    // (2.5, 2.5), the cell's centre.
                    Child(mapObject, "Road", x + 0.5f, y + 0.5f).gameObject.tag = "Road";
                }
            }
        }

        background.transform.position = new Vector3(6, 5, 0);
        // With its centre at (6, 5), this size spans x from -34 to 46 and y from -19 to 29, the
        // area CameraMovement gets as mapRenderer.
        var mapRenderer = Add<SpriteRenderer>(background, "size", new Vector3(80, 48, 0));
        Add<VisualizeTile>(background);

        var terrain = Add<Tilemap>(generated);
        Add<GenerateMap>(generated, "width", 10, "height", 6, "seed", 10, "tilemap", terrain, "tile", new TileBase { name = "Ground" });
        // Only these two tilemaps are printed by Maps.
        maps = new[] { map, terrain };

        player = playerObject.transform;
        // The child offsets are taken from the player at the origin, and the stub Transform keeps
        // them as the player moves.
        Add<AdjacentTiles>(playerObject, "map", map, "checkBoxPos", Child(playerObject, "CheckBox", -1, -1),
            "fourBoundsInts", new BoundsInt[4], "fourNeighbors", new TileBase[4], "fourTransforms", new[]
            {
                Child(playerObject, "Top", 0, 1), Child(playerObject, "Bottom", 0, -1),
                Child(playerObject, "Left", -1, 0), Child(playerObject, "Right", 1, 0)
            });
        // The Tilemap goes in twice, because Tilemap derives from GridLayout and also fills the
        // gridLayout field.
        var loop = Add<Loop>(playerObject, "map", map, "playerSpeed", 4f, "traversableTiles", new[] { road },
            "gridLayout", map, "spawnFlag", new GameObject("SpawnFlag"),
            "debugNextPos", new GameObject("NextPos").transform, "debugLastPos", new GameObject("LastPos").transform);
        var bunny = new GameObject("Bunny");
        Add<Bunny>(bunny, "bunny", new EnemyData { name = "Bunny", sprite = new Sprite(), health = 3 });
        Add<Meadow>(playerObject, "bunny", bunny, "roadTile", road);
        Add<InputManager>(playerObject);

        Add<TilemapManager>(mapObject, "map", map, "loop", loop, "tileDatas",
            new List<TileData> { new TileData { tiles = new[] { road }, speed = 0.5f } });
        Add<GameTiles>(mapObject, "Tilemap", map);

        dayText = Add<Text>(new GameObject("DayCount"));
        loopText = Add<Text>(new GameObject("LoopCount"));
        speedText = Add<Text>(new GameObject("TimeScale"));
        controls = new GameObject("Controls");
        Add<TimeManager>(managers);
        Add<UIManager>(managers, "dayCountText", dayText, "loopCountText", loopText, "timeScaleValueText", speedText, "controls", controls);
        Add<EnemySpawnManager>(managers);

        cameraTransform = cameraObject.transform;
        // The camera starts over the ring's centre, 10 units back.
        cameraTransform.position = new Vector3(6, 5, -10);
        var cam = Add<Camera>(cameraObject);
        pixelCam = Add<PixelPerfectCamera>(cameraObject);
        Add<AudioSource>(cameraObject);
        Add<CameraMovement>(cameraObject, "cam", cam, "pixelCam", pixelCam, "minZoom", 16, "maxZoom", 32,
            "mapRenderer", mapRenderer, "player", player);
        Add<InteractWithTile>(cameraObject, "mapColliders", new[] { collider }, "swingTime", 0.3f);
    }

    /// <summary>
    /// One input line: key names held, @X,Y pointer positions (one a frame), Wheel+ or Wheel-, UI,
    /// xN frames. Returns the status after it.
    /// </summary>
    public static string Step(string line)
    {
        // A line without an xN token runs one frame.
        int frames = 1;
        var points = new List<Vector3>();
        foreach (var token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (token[0] == '@')
            {
                // A token with no comma throws IndexOutOfRangeException, and a bad number throws
                // FormatException; invariant culture keeps "1.5" meaning one and a half.
                string[] xy = token.Substring(1).Split(',');
                points.Add(new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0));
            }
            else if (token == "Wheel+" || token == "Wheel-")
            {
                // The wheel value holds for every frame of this line until Release zeroes it.
                Input.scrollWheel = token == "Wheel+" ? 0.1f : -0.1f;
            }
            else if (token == "UI")
            {
                Input.pointerOverUI = true;
            }
            else if (token[0] == 'x' && int.TryParse(token.Substring(1), out int count))
            {
                frames = count;
            }
            else if (Enum.TryParse(token, out KeyCode key))
            {
                Input.Press(key);
            }
            else
            {
                Console.Error.WriteLine("unknown input: " + token);
            }
        }

        // Runs max(frames, points) frames: "@1,1 @2,2" runs 2, and "x5 @1,1" runs 5 with the
        // pointer left at its last point.
        for (int i = 0; i < Math.Max(frames, points.Count); i++)
        {
            if (i < points.Count)
            {
                Input.mousePosition = points[i];
            }
            Host.Frame();
        }
        // Keys stay held for every frame of the line; releasing afterwards makes them count as up
        // during the next line's first frame.
        Input.Release();

        // Invariant formatting keeps a decimal point in the numbers whatever the machine's
        // culture.
        return FormattableString.Invariant($"time {Time.time:0.00} day {dayText.text} loops {loopText.text} speed {speedText.text} ") +
            FormattableString.Invariant($"controls {(controls.activeSelf ? "shown" : "hidden")} player {player.position.x:0.00},{player.position.y:0.00} ") +
            FormattableString.Invariant($"camera {cameraTransform.position.x:0.00},{cameraTransform.position.y:0.00} ppu {pixelCam.assetsPPU}");
    }

    // Each tilemap as rows, top first: the first letter of each cell's tile, '.' where empty.
    public static string Maps()
    {
        var text = new StringBuilder();
        foreach (var map in maps)
        {
            // An empty map gives a zero size, so only its header line is printed.
            BoundsInt bounds = map.cellBounds;
            text.AppendLine($"{map.gameObject.name} from {bounds.position.x},{bounds.position.y}:");
            // Goes from the top row down, so the output reads like the map.
            for (int y = bounds.position.y + bounds.size.y - 1; y >= bounds.position.y; y--)
            {
                for (int x = bounds.position.x; x < bounds.position.x + bounds.size.x; x++)
                {
                    TileBase tile = map.GetTile(new Vector3Int(x, y, 0));
                    text.Append(tile == null ? '.' : tile.name[0]);
                }
                text.AppendLine();
            }
        }
        return text.ToString();
    }

    // Adds a component and sets its serialized fields by name, as the scene loader does.
    static T Add<T>(GameObject target, params object[] fields) where T : Component, new()
    {
        T component = target.AddComponent<T>();
        // Fields come in name and value pairs. GetField searches T alone, so a private field
        // declared in a base class is not found. A name that does not match gives null and throws
        // here.
        for (int i = 0; i < fields.Length; i += 2)
        {
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(component, fields[i + 1]);
        }
        return component;
    }

    static Transform Child(GameObject parent, string name, float x, float y)
    {
        Transform child = new GameObject(name).transform;
        // The parent is attached first; setting position afterwards places the child at the
        // parent's position plus the offset, as a world position.
        child.parent = parent.transform;
        child.position = parent.transform.position + new Vector3(x, y, 0);
        return child;
    }
}
