/*
 * Builds whole scenes through the Scene helper, starts them, then checks the cloned Cell and Block
 * objects they spawn and simulates screen clicks to test highlight toggling. Started does Build
 * then Start; the RectWorld test does those steps itself so it can set the height map in between.
 * Cells is reused by the triangle tests.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RectSceneTests
{
    static Scene Started(string script)
    {
        Scene scene = Scene.Build(script);
        scene.Start();
        return scene;
    }

    /// <summary>
    /// Only objects named with a "(Clone)" suffix count, so only instantiated copies are checked.
    /// </summary>
    internal static Cell[] Cells() { return Object.FindObjectsOfType<Cell>().Where(c => c.name.EndsWith("(Clone)")).ToArray(); }

    [Fact]
    public void RectWorldRaisesEachColumnByTheRedOfItsPixel()
    {
        // Grey rises with the column, 0 to 199, so the red of pixel (4X, 3Y) is 4X / 199.
        string path = Path.GetTempFileName();
        // Writes a plain-text PGM (P2) image, 200 by 150 with maximum 199, where every row runs 0
        // to 199, so each pixel's grey equals its column.
        File.WriteAllLines(path, new[] { "P2", "200 150", "199" }
            .Concat(Enumerable.Range(0, 150).Select(_ => string.Join(" ", Enumerable.Range(0, 200)))));
        Scene scene = Scene.Build("RectWorld");
        scene.SetHeightMap(path);
        scene.Start();

        var blocks = Object.FindObjectsOfType<Block>().Where(b => b.name == "blockPrefab(Clone)").ToArray();
        Assert.Equal(2500, blocks.Length);
        foreach (Block block in blocks)
        {
            Vector3 position = block.transform.position;
            // Columns are 0.24 apart, and adding 0.5 before flooring rounds to the nearest one: x
            // 2.39 gives 9.96 + 0.5, so column 10.
            int x = Mathf.FloorToInt(position.x / 0.24f + 0.5f);
            Assert.InRange(x, 0, 49);
            // Column 49 gives 196 / 199 × 4 − 1.5 ≈ 2.44, expected as a z scale of −2.44; heights
            // at or below zero expect −0.01.
            float height = 4 * x / 199f * 4 - 1.5f;
            Assert.Equal(height <= 0 ? -0.01f : -height, block.transform.localScale.z, 3);
        }
        // The last block is expected to be at column 49, row 49.
        Block highest = blocks.Last();
        Assert.Equal(new Vector3(49 * 0.24f, 0, 49 * 0.207f).ToString(), highest.transform.position.ToString());
        Assert.Equal(ExampleUtils.colors[1].ToString(), highest.renderer.sharedMaterial.color.ToString());
    }

    [Fact]
    public void RectTestTogglesTheClickedCellOnly()
    {
        Scene scene = Started("RectTest");
        Cell[] cells = Cells();
        Assert.Equal(25, cells.Length);
        Cell corner = cells.Single(c => c.Text == "(0, 0)");
        Assert.Equal(ExampleUtils.colors[0].ToString(), corner.Color.ToString());
        // (0, 0) sits 120 left of and below the screen's centre (512, 384).
        Assert.Equal(new Vector3(-120, -120, 0).ToString(), corner.transform.position.ToString());
        // Pixel (392, 264) is the screen centre minus 120 on both axes, over cell (0, 0).
        scene.Click(392, 264);
        Assert.Equal(new[] { "(0, 0)" }, Cells().Where(c => c.HighlightOn).Select(c => c.Text));
        scene.Click(392, 264);
        Assert.DoesNotContain(Cells(), c => c.HighlightOn);
        // (1, 0) is not in the checkerboard.
        scene.Click(432, 264);
        Assert.DoesNotContain(Cells(), c => c.HighlightOn);
    }

    [Fact]
    public void RectTestCopyClicksThroughTheLargeMap()
    {
        Scene scene = Started("RectTestCopy");
        Assert.Equal(50, Cells().Length);
        // The large (0, 0) sits at (-240, -240); the small one at (-120, -120).
        scene.Click(272, 144);
        Cell lit = Cells().Single(c => c.HighlightOn);
        Assert.Equal("(0, 0)", lit.Text);
        Assert.Equal(new Vector3(-240, -240, 0).ToString(), lit.transform.position.ToString());
        // The large (1, 0), at (-160, -240), is not in the checkerboard.
        scene.Click(352, 144);
        Assert.Single(Cells(), c => c.HighlightOn);
    }
}
