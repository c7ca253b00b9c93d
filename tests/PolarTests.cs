using System.Collections.Generic;
using System.Linq;
using Gamelogic.Grids;
using UnityEngine;
using Xunit;

public class PolarTests
{
    static MeshCell[] Cells() { return Object.FindObjectsOfType<MeshCell>().Where(c => c.name.EndsWith("(Clone)")).ToArray(); }
    static string Label(MeshCell cell) { return cell.GetComponentInChildren<TextMesh>().text; }
    static string[] Lit() { return Sorted(Cells().Where(c => c.HighlightOn).Select(Label)); }
    static string[] Sorted<T>(IEnumerable<T> items) { return items.Select(i => i.ToString()).OrderBy(s => s, System.StringComparer.Ordinal).ToArray(); }

    static Vector3 Polar(float radius, float degrees)
    {
        return new Vector3(Mathf.Cos(degrees * Mathf.Deg2Rad), Mathf.Sin(degrees * Mathf.Deg2Rad), 0) * radius;
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 0.01);
        Assert.Equal(expected.y, actual.y, 0.01);
    }

    /// <summary>
    /// Starts the scene and checks cell `label`: its mesh the sector between the radii and angles
    /// (degrees) in `segments`, its colour, its label's pivot at the sector's middle. Then clicks
    /// that pivot, inside the inner radius and past the ring, then the pivot again, which turns off
    /// what the first click lit; returns what that lit.
    /// </summary>
    static string[] CheckCellAndClick(string script, string label, float inner, float outer, float start, float end, int segments, int colour)
    {
        Scene scene = Scene.Build(script);
        scene.Start();
        MeshCell cell = Cells().Single(c => Label(c) == label);
        Mesh mesh = cell.GetComponent<MeshFilter>().sharedMesh;
        Assert.Equal(2 * segments + 2, mesh.vertexCount);
        for (int i = 0; i < mesh.vertexCount; i++)
            Near(Polar(i % 2 == 0 ? inner : outer, start + (end - start) * (i / 2) / segments), mesh.vertices[i]);
        Assert.Equal(6 * segments, mesh.triangles.Length);
        Assert.Equal(new[] { 0, 1, 3, 0, 3, 2 }, mesh.triangles.Take(6));
        Assert.All(mesh.colors, c => Assert.Equal(ExampleUtils.colors[colour], c));
        Vector3 pivot = Polar((inner + outer) / 2, (start + end) / 2);
        Near(pivot, cell.GetComponentInChildren<TextMesh>().transform.localPosition);

        scene.Click(pivot.x + 512, pivot.y + 384);
        string[] lit = Lit();
        scene.Click(512 + 45, 384);
        scene.Click(512, 384 + 355);
        Assert.Equal(lit, Lit());
        scene.Click(pivot.x + 512, pivot.y + 384);
        Assert.Empty(Lit());
        return lit;
    }

    [Fact]
    public void PolarRectRingTogglesTheClickedCell()
    {
        // Bands of 60 from 50; 12 segments round a circle of radius 170; GetColor(6, 3, 1) = -3 mod 6.
        Assert.Equal(new[] { "(0, 1)" }, CheckCellAndClick("PolarRectGridMain", "(0, 1)", 110, 170, 0, 60, 12, 3));
    }

    [Fact]
    public void PolarFlatBrickRingTogglesTheClickedCell()
    {
        // 3.5 bands of 250 / 3.5 between 50 and 300, odd columns half a band out; (1 - 0) mod 3.
        Assert.Equal(new[] { "(1, 0)" }, CheckCellAndClick("PolarFlatBrickGridMain", "(1, 0)", 50 + 250 / 7f, 50 + 750 / 7f, 60, 120, 15, 1));
    }

    [Fact]
    public void PolarPointyBrickRingTogglesTheNeighboursAcrossTheSeam()
    {
        // (5, 1) ends the odd row 1, half a sector on from row 0, so it spans the seam at 0°.
        string[] lit = CheckCellAndClick("PolarPointyBrickGridMain", "(5, 1)", 110, 170, 330, 390, 12, 5);
        Assert.Equal(new[] { "(-1, 2)", "(0, 0)", "(0, 1)", "(4, 1)", "(4, 2)", "(5, 0)" }, lit);
    }

    [Fact]
    public void MeshCellColoursEveryVertexHalfWhiteWhileHighlighted()
    {
        Scene.Build("PolarRectGridMain").Start();
        MeshCell cell = Cells().First();
        Mesh mesh = cell.GetComponent<MeshFilter>().sharedMesh;
        cell.HighlightOn = true;
        Assert.All(mesh.colors, c => Assert.Equal(ExampleUtils.Blend(0.5f, ExampleUtils.colors[0], Color.white), c));
        cell.Color = Color.black;
        Assert.Equal(Enumerable.Repeat(new Color(0.5f, 0.5f, 0.5f), mesh.vertexCount), mesh.colors);
        cell.HighlightOn = false;
        Assert.Equal(Enumerable.Repeat(Color.black, mesh.vertexCount), mesh.colors);
    }

    static void CentresMapBackAndOffRingPointsMapOffGrid<T>(AbstractMap<T> map, IGrid<bool, T> grid, float outer)
    {
        Assert.All(grid, p => Assert.Equal(p, map[map[p]]));
        for (int degrees = 0; degrees < 360; degrees += 15)
        {
            Assert.False(grid.Contains(map[Polar(49, degrees)]));
            Assert.False(grid.Contains(map[Polar(outer + 1, degrees)]));
        }
    }

    [Fact]
    public void PolarMapsTakeACellsCentreBackToItAndPointsOffTheRingOffTheGrid()
    {
        CentresMapBackAndOffRingPointsMapOffGrid(new PolarRectMap(Vector2.zero, 50, 350, new VectorPoint(6, 5)), RectGrid<bool>.HorizontallyWrappedParallelogram(6, 5), 350);
        CentresMapBackAndOffRingPointsMapOffGrid(new PolarFlatBrickMap(Vector2.zero, 50, 300, new VectorPoint(6, 3)), FlatHexGrid<bool>.HorizontallyWrappedRectangle(6, 3), 300);
        CentresMapBackAndOffRingPointsMapOffGrid(new PolarPointyBrickMap(Vector2.zero, 50, 350, new VectorPoint(6, 5)), PointyHexGrid<bool>.HorizontallyWrappedRectangle(6, 5), 350);
    }

    [Fact]
    public void FlatHexNeighboursWrapAcrossTheSeamBothWays()
    {
        // Column 5 stands half a cell above column 0: (5, -2) touches (0, 0) and (0, 1).
        var grid = FlatHexGrid<bool>.HorizontallyWrappedRectangle(6, 3);
        Assert.Equal(new[] { "(0, 1)", "(1, 0)", "(5, -2)" }, Sorted(grid.GetNeighbors(new FlatHexPoint(0, 0))));
        Assert.Equal(new[] { "(0, 0)", "(0, 1)", "(4, -1)", "(4, -2)", "(5, -1)" }, Sorted(grid.GetNeighbors(new FlatHexPoint(5, -2))));
    }
}
