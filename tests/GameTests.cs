/*
 * Plays the example scene through Game.Step and checks the result on the scene's objects and on
 * everything written to the console. xUnit builds a new GameTests for each test, so the
 * constructor resets the host, clears the GameTiles singleton, captures the console and builds the
 * scene before each one. Helpers find the road tilemap, the player and the camera through the
 * stub's object lookups, and Count tallies whole logged lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in engine and GameTiles.instance are static: one session at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a new session of the example's scene through input lines, as the game runs.
/// The road is a ring of cells from (2, 2) to (9, 7); screen pixel (702, 380) is over cell (2, 2).
/// </summary>
public class GameTests
{
    /// <summary>
    /// Collects every Console line, including Debug.Log output and "sound played".
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        // The reset has to come before Build; otherwise the last test's objects would still be in
        // Host.objects.
        Host.Reset();
        GameTiles.instance = null;
        Console.SetOut(log);
        Game.Build();
    }

    /// <summary>
    /// Returns the road map, because the Map object is created before Generated and the lookup
    /// walks objects in creation order.
    /// </summary>
    static Tilemap Map => Object.FindObjectOfType<Tilemap>();
    static Transform Player => Object.FindObjectOfType<Loop>().transform;
    static Vector3 Cam => Camera.main.transform.position;

    /// <summary>
    /// Matches whole lines after Trim, which also drops a trailing '\r', so "2,2" does not count
    /// lines that only contain it.
    /// </summary>
    int Count(string line) => log.ToString().Split('\n').Count(logged => logged.Trim() == line);

    /// <summary>
    /// An empty cell gives a null name, which is false.
    /// </summary>
    static bool OnRoad(Vector3 position) => Map.GetTile(Vector3Int.FloorToInt(position))?.name == "Road";

    [Fact]
    public void StartPutsThePlayerOnARoadCellUnderASpawnFlag()
    {
        // Ten frames let Awake and Start run; all 24 ring cells get logged once each.
        Game.Step("x10");
        Assert.Equal(24, Count("added road position"));
        Assert.True(OnRoad(Player.position));
        Assert.Contains(Host.objects, go => go.name == "SpawnFlag(Clone)" && go.transform.position == Player.position);
    }

    [Fact]
    public void WalkingFollowsTheRoadWithoutTurningBackAndCountsEachReturn()
    {
        Game.Step("x10");
        Vector3 spawn = Player.position;
        // Without Mouse1 the player does not leave the spawn cell.
        Game.Step("x60");
        Assert.Equal(spawn, Player.position);
        Assert.Equal(0, Player.GetComponent<Loop>().loopCount);

        // The first Mouse1 starts the walk; the one further down stops it.
        Game.Step("Mouse1");
        var cells = new System.Collections.Generic.List<Vector3Int> { Vector3Int.FloorToInt(spawn) };
        // 24 cells at 4 a second: one loop takes 6 s.
        for (int frame = 0; frame < 400; frame++)
        {
            Game.Step("");
            Assert.True(OnRoad(Player.position));
            if (Vector3Int.FloorToInt(Player.position) != cells[^1])
            {
                cells.Add(Vector3Int.FloorToInt(Player.position));
            }
        }
        Assert.Equal(1, Player.GetComponent<Loop>().loopCount);
        Assert.True(cells.Count > 24);
        // No cell equals the one two entries back, so the path never goes A, B, A.
        Assert.All(Enumerable.Range(2, cells.Count - 2), i => Assert.NotEqual(cells[i - 2], cells[i]));

        Game.Step("Mouse1");
        Vector3 stopped = Player.position;
        Game.Step("x30");
        Assert.Equal(stopped, Player.position);
    }

    [Fact]
    public void EachTenSecondsOfWalkingAddsADay()
    {
        // Standing still for 700 frames (about 11.7 s) leaves the count at 1; then 610 frames of
        // walking (about 10.2 s) raise it to 2.
        Game.Step("x700");
        Assert.Equal(1, Object.FindObjectOfType<TimeManager>().dayCount);
        Game.Step("Mouse1 x610");
        Assert.Equal(2, Object.FindObjectOfType<TimeManager>().dayCount);
    }

    [Fact]
    public void SpaceTogglesDoubleTime()
    {
        Game.Step("Space");
        Assert.Equal(2f, Time.timeScale);
        Game.Step("Space");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void HudFollowsTheCountsAndF1TogglesTheControls()
    {
        Assert.Contains("day 1 loops 0 speed 1x controls shown", Game.Step(""));
        Assert.Contains("speed 2x controls hidden", Game.Step("Space F1"));
        Assert.Contains("controls shown", Game.Step("F1"));
        // At 2x, 310 frames are 10.3 s: a day and one 6 s loop.
        Assert.Contains("day 2 loops 1", Game.Step("Mouse1 x310"));
    }

    [Fact]
    public void KeysPanTheCameraAndADragMovesItInsideTheMap()
    {
        // 60 frames are 1 s and x goes from 6 to 16; the 30 frames with UpArrow take y from 5 to
        // 10, the same 10 units a second.
        Game.Step("D x60");
        Assert.Equal(16f, Cam.x, 2);
        Game.Step("UpArrow x30");
        Assert.Equal(10f, Cam.y, 2);

        // 300 pixels are 300 / 28.125 units at orthographic size 16.
        Game.Step("Mouse0 @800,450 @1100,450");
        Assert.Equal(16f - 300 / 28.125f, Cam.x, 2);
        // The map is 80 wide around x 6; the view's half width is 16 * 16 / 9.
        Game.Step("Mouse0 @1600,450 @0,450");
        Assert.Equal(46f - 16 * 16 / 9f, Cam.x, 2);
    }

    [Fact]
    public void ZoomStepsThroughTheValuesAndStopsAtTheEnds()
    {
        Assert.EndsWith("ppu 16", Game.Step("Wheel-"));
        Assert.EndsWith("ppu 17", Game.Step("Wheel+"));
        Assert.EndsWith("ppu 31", Game.Step("Z x60"));
        Assert.EndsWith("ppu 31", Game.Step("Wheel+"));
        Assert.EndsWith("ppu 30", Game.Step("X"));
    }

    [Fact]
    public void FFollowsThePlayerButNotDuringADrag()
    {
        Game.Step("x10");
        // F arrives while Mouse0 is held, so following does not begin and the camera stays put
        // while the player walks.
        Game.Step("Mouse0 F");
        Game.Step("Mouse1 x30");
        Assert.Equal(new Vector3(6, 5, -10), Cam);

        Game.Step("F");
        Game.Step("x60");
        // Compares x and y only, since the camera keeps z at -10.
        Assert.Equal((Player.position.x, Player.position.y), (Cam.x, Cam.y));
    }

    [Fact]
    public void IPrintsTheTileUnderThePlayerAndTheHeldButtonLogsTheTileUnderThePointer()
    {
        // Before the spawn the player stands on an empty cell.
        Game.Step("I");
        Game.Step("x10");
        Game.Step("I");
        Assert.Equal(1, Count("The player is standing on a Road"));

        // The UI token marks the pointer as over the UI, so the held button logs no cell.
        Game.Step("UI Mouse0 @702,380 x10");
        Assert.Equal(0, Count("2,2"));
        Game.Step("Mouse0 @702,380 x10");
        Assert.True(Count("2,2") > 0);
    }

    [Fact]
    public void TheHeldButtonHitsEveryThirdOfASecondAndTheThirdHitRemovesTheTile()
    {
        var cell = new Vector3Int(2, 2, 0);
        // Two hits land within the 0.5 s hold. Releasing stops them, and the next press gives the
        // third, which removes the cell from both the map and GameTiles.
        Game.Step("@702,380 Mouse0 x30");
        Assert.Equal(2, Count("sound played"));
        Game.Step("x60");
        Assert.Equal(2, Count("sound played"));
        Assert.True(Map.HasTile(cell));

        Game.Step("Mouse0");
        Assert.Equal(3, Count("sound played"));
        Assert.False(Map.HasTile(cell));
        Assert.False(GameTiles.instance.tiles.ContainsKey(cell));
    }

    [Fact]
    public void PRaisesEveryColumnOfTheGeneratedMapFromTheBottom()
    {
        // Taken from GenerateMap's own field, so this is the terrain map, not the road map.
        Tilemap terrain = Object.FindObjectOfType<GenerateMap>().tilemap;
        Game.Step("");
        Assert.False(terrain.HasTile(new Vector3Int(0, 0, 0)));

        Game.Step("P");
        for (int x = 0; x < 10; x++)
        {
            // Counts the filled cells in the column and then requires them to be the bottom ones,
            // with no gaps.
            int height = Enumerable.Range(0, 6).Count(y => terrain.HasTile(new Vector3Int(x, y, 0)));
            Assert.True(height > 0);
            Assert.All(Enumerable.Range(0, height), y => Assert.True(terrain.HasTile(new Vector3Int(x, y, 0))));
        }
    }

    [Fact]
    public void WalkingSpeedIsTheTileDataSpeedAndOneOnAnEmptyCell()
    {
        Game.Step("");
        var manager = Object.FindObjectOfType<TilemapManager>();
        // (2.5, 2.5) is in road cell (2, 2), which has a TileData speed of 0.5; (5.5, 4.5) lies
        // inside the ring, where the cell is empty.
        Assert.Equal(0.5f, manager.GetTileWalkingSpeed(new Vector2(2.5f, 2.5f)));
        Assert.Equal(1f, manager.GetTileWalkingSpeed(new Vector2(5.5f, 4.5f)));
    }

    [Fact]
    public void EnemyDataPrintsItsNameAndHealth()
    {
        // Called directly with no frame run, so only Print writes this line.
        Object.FindObjectOfType<Bunny>().bunny.Print();
        Assert.Equal(1, Count("I am a Bunny with 3 health"));
    }
}
