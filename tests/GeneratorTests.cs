using System;
using System.Collections.Generic;
using System.Linq;
using Gamelogic.Grids;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

// The level generators RectWorld_Edits … RectWorld_Edits13, each through its own Start. Where a
// level rests on numbers drawn up front, the test seeds Random again, draws the same numbers and
// builds the level the generator's rule gives from them.
public class GeneratorTests
{
    /// <summary>The blocks the script parents under gridRoot, in the order placed; Random is then seeded again.</summary>
    static List<GameObject> Placed(string script, int seed = 1)
    {
        Scene scene = Scene.Build(script);
        Random.InitState(seed);
        scene.Start();
        Random.InitState(seed);
        Transform root = GameObject.Find("gridRoot").transform;
        // Every block the script makes is placed: none is left beside gridRoot.
        Assert.All(scene.Objects.Where(g => g.name.StartsWith("blockPrefab")), g => Assert.Equal(root, g.transform.parent));
        return Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == root).ToList();
    }

    static string Prefab(int n) { return n == 1 ? "blockPrefab" : "blockPrefab" + n; }

    static string Line(string name, RectPoint p, float size, float lift) { return name + " " + new Vector3(p.X * size, lift, p.Y * size); }

    static string Colour(GameObject block) { return block.renderer.sharedMaterial.color.ToString(); }

    /// <summary>The cell under the block, asserting it sits on the lattice of that cell size.</summary>
    static (int x, int y) Cell(GameObject block, float size)
    {
        Vector3 at = block.transform.position;
        (int x, int y) cell = ((int)Math.Round(at.x / size), (int)Math.Round(at.z / size));
        Assert.Equal(new Vector3(cell.x * size, at.y, cell.y * size).ToString(), at.ToString());
        return cell;
    }

    /// <summary>Each block turns 90° about y further than the one placed before it, the first by 90°.</summary>
    static void AssertTurns(List<GameObject> blocks)
    {
        for (int i = 0; i < blocks.Count; i++)
        {
            float off = (blocks[i].transform.rotation.eulerAngles.y - 90 * (i + 1)) % 360;
            Assert.InRange(Math.Min(Math.Abs(off), 360 - Math.Abs(off)), 0, 0.5);
        }
    }

    static void AssertLevel(List<string> expected, List<GameObject> blocks)
    {
        Assert.Equal(expected, blocks.Select(b => b.name + " " + b.transform.position));
        AssertTurns(blocks);
    }

    /// <summary>
    /// The blocks stamps (x, y, type) give on a w × d grid with cells 10 apart: each stamp raises
    /// the cells it reaches by one and gives its type to the cells it marks; a cell raised twice
    /// or more gets a block of its type's prefab, 3 units up a level.
    /// </summary>
    static List<string> Stamped(int w, int d, List<(int x, int y, int t)> stamps, Func<int, int, bool> reaches, Func<int, int, bool> marks, Func<int, string> prefab)
    {
        var expected = new List<string>();
        foreach (RectPoint p in RectGrid<Block>.Rectangle(w, d))
        {
            int height = stamps.Count(s => reaches(p.X - s.x, p.Y - s.y));
            int type = stamps.LastOrDefault(s => marks(p.X - s.x, p.Y - s.y)).t;
            if (height >= 2) expected.Add(Line(prefab(type), p, 10, 3 * height));
        }
        return expected;
    }

    static Func<int, int, bool> Diamond(int r) { return (dx, dy) => Math.Abs(dx) + Math.Abs(dy) <= r; }

    static Func<int, int, bool> Square(int r) { return (dx, dy) => Math.Max(Math.Abs(dx), Math.Abs(dy)) <= r; }

    /// <summary>
    /// A pass over the 30 × 30 cells: a draw of 0..5 (of 0..7) places blockPrefab, blockPrefab2 or
    /// blockPrefab3 as a second draw gives 5, 6 or 7, lifted as given.
    /// </summary>
    static List<string> Spawned(Func<int> lift)
    {
        var expected = new List<string>();
        foreach (RectPoint p in RectGrid<Block>.Rectangle(30, 30))
        {
            int place = Random.Range(0, 8), kind = Random.Range(5, 8);
            if (place <= 5) expected.Add(Line(Prefab(kind - 4) + "(Clone)", p, 10, lift()));
        }
        return expected;
    }

    [Fact]
    public void EditsPlacesBlocksOnThreeQuartersOfTheCellsInEachOfAHundredPasses()
    {
        List<GameObject> blocks = Placed("RectWorld_Edits");
        // Two draws 0..4: their product halved, then doubled by the lift.
        AssertLevel(Enumerable.Range(0, 100).SelectMany(_ => Spawned(() => Random.Range(0, 5) * Random.Range(0, 5) / 2 * 2)).ToList(), blocks);
    }

    [Fact]
    public void Edits1LiftsEveryBlockByItsTerrainTypeOne()
    {
        List<GameObject> blocks = Placed("RectWorld_Edits1");
        AssertLevel(Spawned(() => 1), blocks);
    }

    [Fact]
    public void Edits2AddsACoarseLayerTenUpAndTurnsOnAcrossBoth()
    {
        List<GameObject> blocks = Placed("RectWorld_Edits2");
        List<string> expected = Spawned(() => 1);
        foreach (RectPoint p in RectGrid<Block>.Rectangle(10, 10)) expected.Add(Line("blockPrefab(Clone)", p, 30, 10));
        AssertLevel(expected, blocks);
    }

    [Fact]
    public void Edits3PlacesBlocksWhereTwoDiamondBumpsOverlap()
    {
        List<GameObject> blocks = Placed("RectWorld_Edits3");
        var bumps = Enumerable.Range(0, 140).Select(_ => (Random.Range(0, 30), Random.Range(0, 30), 0)).ToList();
        AssertLevel(Stamped(30, 30, bumps, Diamond(2), Diamond(2), _ => "blockPrefab(Clone)"), blocks);
    }

    [Fact]
    public void Edits4KeepsItsSmallerBumpsFiveCellsInside()
    {
        List<GameObject> blocks = Placed("RectWorld_Edits4");
        var bumps = new List<(int, int, int)>();
        for (int i = 0; i < 140; i++)
        {
            bumps.Add((Random.Range(5, 45), Random.Range(5, 15), 0));
            // The type draw for each of the bump's five cells.
            for (int cell = 0; cell < 5; cell++) Random.Range(1, 2);
        }
        AssertLevel(Stamped(50, 20, bumps, Diamond(1), Diamond(1), _ => "blockPrefab(Clone)"), blocks);
    }

    [Fact]
    public void Edits5TakesThePrefabOfTheLastOverlappingCluster()
    {
        List<GameObject> blocks = Placed("RectWorld_Edits5");
        var clusters = Enumerable.Range(0, 100).Select(_ => (Random.Range(4, 36), Random.Range(4, 16), Random.Range(1, 4))).ToList();
        AssertLevel(Stamped(40, 20, clusters, Square(1), Square(1), t => Prefab(t) + "(Clone)"), blocks);
    }

    [Fact]
    public void Edits6RaisesDiamondsButTypesSquaresInSixRegions()
    {
        List<GameObject> blocks = Placed("RectWorld_Edits6");
        var clusters = new List<(int, int, int)>();
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                int x = Random.Range(33 * i + 4, 33 * i + 29), y = Random.Range(35 * j + 4, 35 * j + 31);
                for (int k = 0; k < 50; k++) clusters.Add((Random.Range(x - 10, x + 10), Random.Range(y - 10, y + 10), Random.Range(1, 4)));
            }
        }
        // Raised cells outside every square keep type 0 and get blockPrefab2, as type 2 does.
        AssertLevel(Stamped(100, 70, clusters, Diamond(2), Square(1), t => Prefab(t == 0 ? 2 : t) + "(Clone)"), blocks);
    }

    [Fact]
    public void Edits7PlacesEachPickedPrefabOnItsOwnRaisedCell()
    {
        List<GameObject> blocks = Placed("RectWorld_Edits7");
        var cells = blocks.Select(b => Cell(b, 30)).ToList();
        Assert.Equal(cells.Count, cells.Distinct().Count());
        Assert.All(blocks, b => Assert.Equal(0, b.transform.position.y % 10));
        Assert.DoesNotContain(blocks, b => b.transform.position.y < 10);
        Assert.Equal(new[] { "blockPrefab(Clone)", "blockPrefab2(Clone)", "blockPrefab3(Clone)" }, blocks.Select(b => b.name).Distinct().OrderBy(n => n));
        // The first path starts at (0, 15); the cells round it are raised.
        for (int x = 0; x < 2; x++) for (int y = 14; y < 17; y++) Assert.Contains((x, y), cells);
        AssertTurns(blocks);
    }

    [Fact]
    public void Edits8PutsAGroundBlockOnEveryCellUnderItsTerrainBlock()
    {
        List<GameObject> blocks = Placed("RectWorld_Edits8");
        const string ground = "blockPrefab4(Clone)";
        var cells = blocks.Where(b => b.name == ground).Select(b => Cell(b, 10)).ToList();
        Assert.Equal(7000, cells.Distinct().Count(c => c.x >= 0 && c.x < 100 && c.y >= 0 && c.y < 70));
        Assert.All(blocks, b => Assert.Equal(0, b.transform.position.y % 3));
        var terrain = Enumerable.Range(0, blocks.Count).Where(i => blocks[i].name != ground).ToList();
        Assert.NotEmpty(terrain);
        foreach (int i in terrain)
        {
            Assert.Contains(blocks[i].name, new[] { "blockPrefab(Clone)", "blockPrefab2(Clone)", "blockPrefab3(Clone)" });
            // Placed just before its cell's ground block, at the same height, 2 levels or more.
            Assert.Equal(blocks[i + 1].transform.position.ToString(), blocks[i].transform.position.ToString());
            Assert.True(blocks[i].transform.position.y >= 6);
        }
        AssertTurns(blocks);
    }

    [Fact]
    public void Edits9ColoursThePathByItsNeighboursOnThePath()
    {
        Dictionary<(int x, int y), GameObject> blocks = Placed("RectWorld_Edits9", 2).ToDictionary(b => Cell(b, 30));
        // Raised cells off the path are blue; the path cells are the others.
        var path = blocks.Where(b => Colour(b.Value) != Color.blue.ToString()).ToDictionary(b => b.Key, b => b.Value.transform.position.y);
        Assert.Contains((0, 15), path.Keys);
        foreach (var (cell, block) in blocks)
        {
            (int x, int y) = cell;
            // Only path cells look at their neighbours.
            bool on = path.ContainsKey(cell);
            bool l = on && path.ContainsKey((x - 1, y)), r = on && path.ContainsKey((x + 1, y)), d = on && path.ContainsKey((x, y - 1)), u = on && path.ContainsKey((x, y + 1));
            bool ladder = new[] { (x - 1, y), (x + 1, y), (x, y - 1), (x, y + 1) }.Any(n => path.TryGetValue(n, out float h) && h > block.transform.position.y);
            (int prefab, Color colour) = !on ? (1, Color.blue)
                : new[] { l, r, d, u }.Count(n => n) == 1 ? (ladder ? (3, Color.cyan) : (1, Color.red))
                : (l || r) && (d || u) ? (ladder ? (3, Color.cyan) : (2, Color.green))
                : ladder ? (4, Color.cyan) : (1, Color.yellow);
            Assert.Equal(Prefab(prefab) + "(Clone) " + colour, block.name + " " + Colour(block));
            float turn = r && d ? 270 : r && u ? 180 : l && d ? 0 : l && u ? 90 : l && r ? 90 : 0;
            Assert.Equal(turn, block.transform.rotation.eulerAngles.y, 2);
            Assert.True(block.transform.position.y >= 10 && block.transform.position.y % 10 == 0);
        }
        // Seed 2 gives path ends with no ladder up to them: red.
        Assert.Contains(blocks.Values, b => Colour(b) == Color.red.ToString());
    }

    [Theory]
    [InlineData("RectWorld_Edits10")]
    [InlineData("RectWorld_Edits11")]
    [InlineData("RectWorld_Edits12")]
    [InlineData("RectWorld_Edits13")]
    public void ShapeGeneratorsPickAndTurnEachPieceByItsNeighboursHeights(string script)
    {
        Dictionary<(int x, int y), GameObject> blocks = Placed(script).ToDictionary(b => Cell(b, 30));
        int Height(int x, int y) { return blocks.TryGetValue((x, y), out GameObject b) ? (int)b.transform.position.y / 10 : 0; }
        foreach (var (cell, block) in blocks)
        {
            int h = Height(cell.x, cell.y);
            var sides = new[] { ('W', -1, 0), ('S', 0, -1), ('E', 1, 0), ('N', 0, 1) }
                .Where(s => cell.x + s.Item2 >= 0 && cell.x + s.Item2 < 50 && cell.y + s.Item3 >= 0 && cell.y + s.Item3 < 30)
                .Select(s => (side: s.Item1, height: Height(cell.x + s.Item2, cell.y + s.Item3))).ToList();
            string equal = string.Concat(sides.Where(s => s.height == h).Select(s => s.side));
            string up = string.Concat(sides.Where(s => s.height >= h).Select(s => s.side));
            // Alone: 8; one equal side: 7; with two or more, all four sides level or higher: 9,
            // three: a slope turned by the side lower or off the grid, just the two: a corner or
            // a straight.
            (int type, int turn) = equal.Length == 0 ? (8, 0) : equal.Length == 1 ? (7, 0) : up.Length == 4 ? (9, 0)
                : up.Length == 3 ? (4, 90 * "NESW".IndexOf("NESW".Single(s => !up.Contains(s))))
                : "WS WN EN SE".Contains(equal) ? (2, 30 * "WS WN EN SE".IndexOf(equal)) : (5, equal == "SN" ? 0 : 90);
            Color colour = Color.white;
            if (script == "RectWorld_Edits10" && type == 7) (type, colour) = (0, Color.red);
            if (script == "RectWorld_Edits11") colour = h == 1 ? Color.red : h == 2 ? Color.green : h == 3 ? Color.blue : Color.white;
            int prefab = type == 2 ? 1 : type == 4 ? 3 : type == 5 ? 5 : type == 8 || type == 7 ? 7 : 9;
            Assert.Equal(Prefab(prefab) + "(Clone) " + colour, block.name + " " + Colour(block));
            Assert.Equal(turn, block.transform.rotation.eulerAngles.y, 2);
        }
    }

    [Fact]
    public void EachGeneratorRepeatsItsLevelForASeedAndChangesItForAnother()
    {
        foreach (string script in Enumerable.Range(0, 14).Select(n => "RectWorld_Edits" + (n == 0 ? "" : n.ToString())))
        {
            string Level(int seed) { return string.Join("\n", Placed(script, seed).Select(Scene.Describe)); }
            string level = Level(3);
            Assert.Equal(level, Level(3));
            Assert.NotEqual(level, Level(4));
        }
    }
}
