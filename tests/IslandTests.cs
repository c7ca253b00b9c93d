/*
 * Builds the two island generators from their scenes and checks where their blocks land, how they
 * are named and recorded, and what the lookup and raise calls return. ProcJam_IslGen_01 reads its
 * layout as digits from a file. Island01 writes that file to a temp path before Start and deletes
 * it afterwards, even when Start throws. ProcJam_IslGen_02 draws its pattern from Random, so its
 * test seeds Random again and replays the draws to know the expected layout. Placed finds the
 * blocks by their numeric names, and the tests pair them with digits by index, so their order
 * matters.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class IslandTests
{
    /// <summary>
    /// Eight rows of 2, 0, 1, 3 make 32 digits, 24 of them non-zero, so 24 cubes are expected.
    /// </summary>
    static readonly string Digits = string.Concat(Enumerable.Repeat("2013", 8));

    static Scene Island01(string digits)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, digits);
        try
        {
            Scene scene = Scene.Build("ProcJam_IslGen_01");
            scene.Set("islandFile", path);
            scene.Start();
            return scene;
        }
        finally { File.Delete(path); }
    }

    // The placed blocks: the builders name each after its instance ID.
    static GameObject[] Placed() { return Object.FindObjectsOfType<GameObject>().Where(g => int.TryParse(g.name, out _)).ToArray(); }

    /// <summary>
    /// Passes when the two points lie within 0.01 of each other, that is, a squared distance of at
    /// most 1e-4.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Vector3 d = expected - actual;
        Assert.InRange(d.x * d.x + d.y * d.y + d.z * d.z, 0, 1e-4f);
    }

    [Fact]
    public void IslGen01PlacesACubePerNonZeroDigitAndTurnsTheRootPerRow()
    {
        var island = (ProcJam_IslGen_01)Island01(Digits).Script;
        // A step is 360 / (80π / 0.6) degrees; the root turns to k steps after row k, so row r
        // (from 0) ends 8 - r steps round.
        float step = 360 / (80 * Mathf.PI / 0.6f);
        Assert.Equal(8 * step, island.gridRoot.transform.rotation.eulerAngles.y, 3);
        GameObject[] cubes = Placed();
        int k = 0;
        // Each row is four digits. Column i % 4 sets the radius 380 + 90 × column and the digit
        // sets the height 30 × digit. For example, i = 3 with digit 3 gives (650, 90, 0) before
        // the turn.
        for (int i = 0; i < 32; i++)
        {
            int digit = Digits[i] - '0';
            if (digit == 0) continue;
            GameObject cube = cubes[k++];
            Quaternion turn = Quaternion.AngleAxis((8 - i / 4) * step, Vector3.up);
            Near(turn * new Vector3(380 + 90 * (i % 4), 30 * digit, 0), cube.transform.position);
            Assert.Equal(cube.GetInstanceID().ToString(), cube.name);
            // Records are numbered from 1 in chunk 1, so the k-th cube, counted after the
            // increment, is record [1, k].
            Assert.Equal(cube.name, island.cellChunkRDinf[1, k].ID);
        }
        Assert.Equal(24, k);
        Assert.Equal(k, cubes.Length);
    }

    [Fact]
    public void IslGen01LooksUpRecordsAndRaisesABlock()
    {
        Scene scene = Island01(Digits);
        // Record [1, 3] is the 3 of the first row.
        string third = Placed()[2].name;
        Assert.Equal(third, scene.Call("getNameCell", "1", "3"));
        // Record 30 lies past the 24 filled ones, so the lookup returns an empty name.
        Assert.Equal("", scene.Call("getNameCell", "1", "30"));
        ((ProcJam_IslGen_01)scene.Script).cellChunkRDinf[1, 3].timeRaised = 5;
        Assert.Equal(5, scene.Call("getTimeCell", "1", "3"));
        // The digit 3 gives a height of 30 × 3 = 90, and a name with no block gives 0.
        Assert.Equal(90, scene.Call("getHeightCell", third));
        Assert.Equal(0, scene.Call("getHeightCell", "none"));
        scene.Call("raiseBlock", third, "90");
        // With the argument 90, the block must end between 390 and 390.05 on y.
        Assert.InRange(GameObject.Find(third).transform.position.y, 390, 390.05f);
    }

    [Fact]
    public void IslGen01FailsOnAShortFileOrANonDigit()
    {
        // With 31 digits the file runs out before all 32 cells are read, and a letter in place of
        // a digit fails as a format error.
        Assert.Throws<System.ArgumentOutOfRangeException>(() => Island01(Digits.Substring(1)));
        Assert.Throws<System.FormatException>(() => Island01("x" + Digits.Substring(1)));
    }

    [Theory]
    [InlineData("TestItUpBitches")]
    [InlineData("TimeTracker_01")]
    public void IslGen02SweepsTenRowsOfAPatternRoundTheOrigin(string starter)
    {
        Scene scene = Scene.Build(starter);
        var island = GameObject.Find("RectWorld").GetComponent<ProcJam_IslGen_02>();
        var store = GameObject.Find("VariStore").GetComponent<VariStore>();
        // One count is added before Start, and the build must leave the count at 0.
        store.addspawnedCount();
        // Block prefab n is marked by its scale, n + 1 wide.
        for (int n = 0; n < 26; n++)
            ((GameObject)island.GetType().GetField("block_" + n.ToString("00")).GetValue(island)).transform.localScale = new Vector3(n + 1, 1, 1);
        scene.Start();
        Assert.Equal(0, store.getSpawnedCount());
        // Replays the build's draws: the pick it ignores, then chunkL's own.
        Random.InitState(1);
        Random.Range(0, 9);
        string pattern = island.chunkL(0);
        // Each row turns the yaw by tan(2/40) radians, converted to degrees (about 2.87°), so row
        // i / 3 sits that many steps plus one round the origin.
        float step = Mathf.Tan(2 / 40f) * Mathf.Rad2Deg;
        GameObject[] blocks = Placed();
        int k = 0;
        for (int i = 0; i < 30; i++)
        {
            int digit = pattern[i] - '0';
            if (digit == 0) continue;
            Transform block = blocks[k++].transform;
            float yaw = (i / 3 + 1) * step;
            // Three columns per row: the radius is 300 + 60 × column and the height is 7 × digit.
            Near(Quaternion.AngleAxis(yaw, Vector3.up) * new Vector3(300 + 60 * (i % 3), 7 * digit, 0), block.position);
            Assert.Equal(yaw, block.rotation.eulerAngles.y, 3);
            // Range(1, 25) reaches block_00 to block_23 only.
            Assert.InRange(block.localScale.x, 1, 24);
            Assert.Equal(7 * digit, island.getHeightCell(block.name));
        }
        Assert.Equal(k, blocks.Length);
        Assert.Equal(0, island.getHeightCell("none"));
        // More than one width means more than one prefab was drawn.
        Assert.True(blocks.Select(b => b.transform.localScale.x).Distinct().Count() > 1);
    }

    [Fact]
    public void IslGen02RotateCheckSetsTheYawToStepTimesChunks()
    {
        Scene scene = Scene.Build("ProcJam_IslGen_02");
        scene.Turn("gridRoot", 30);
        // The yaw becomes 2.5 × 4 = 10 and replaces the earlier 30°; the first argument, 3, leaves
        // it unchanged.
        scene.Call("rotateCheck", "3", "gridRoot", "2.5", "4");
        Assert.Equal(10, GameObject.Find("gridRoot").transform.rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void GeneratedLevelRaiseLooksUpEachRecordedBlockOfTheBuiltChunk()
    {
        Scene scene = Scene.Build("generatedLevelRaise");
        scene.Start();
        scene.Call("ProcJam_IslGen_02.BuildGrid");
        var island = GameObject.Find("RectWorld").GetComponent<ProcJam_IslGen_02>();
        GameObject[] blocks = Placed();
        // Records start at 1, so the count stands one past the last block.
        Assert.Equal(blocks.Length + 1, island.cellBlockIDCount);
        for (int k = 0; k < blocks.Length; k++)
        {
            Assert.Equal(blocks[k].GetInstanceID().ToString(), blocks[k].name);
            Assert.Equal(blocks[k].name, island.cellChunkRDinf[island.currentChunk, k + 1].ID);
        }
        Assert.Equal(blocks[0].name, island.getNameCell(1, 1));
        Assert.Equal("", island.getNameCell(1, blocks.Length + 1));
        island.cellChunkRDinf[1, 2].timeRaised = 5;
        Assert.Equal(5, island.getTimeCell(1, 2));
        // Passes as long as the raise runs over the records without throwing.
        scene.Call("raiseGeneratedBlocks");
    }
}
