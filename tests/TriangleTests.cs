using System;
using System.Collections.Generic;
using System.Linq;
using Gamelogic.Grids;
using UnityEngine;
using Xunit;

public class TriangleTests
{
    static string[] Sorted(IEnumerable<PointyTriPoint> points) { return points.Select(p => p.ToString()).Distinct().OrderBy(s => s).ToArray(); }

    static PointyTriPoint[] Shape(Func<PointyTriOp<bool>, PointyTriShapeInfo<bool>> build)
    {
        return build(PointyTriGrid<bool>.BeginShape()).EndShape().ToArray();
    }

    static IEnumerable<PointyTriPoint> Moved(IEnumerable<PointyTriPoint> points, int dx, int dy)
    {
        return points.Select(p => new PointyTriPoint(p.X + dx, p.Y + dy, p.I));
    }

    [Fact]
    public void PointyTriTestColoursTurnsAndTogglesTheStarsTriangles()
    {
        Scene scene = Scene.Build("PointyTriTest");
        scene.Start();
        Cell[] cells = RectSceneTests.Cells();
        Assert.Equal(108, cells.Length);
        // The star's middle, the vertex (6, 1), sits at the screen's centre; (4, 4, 1) sits at
        // (-92, 240), pixel (420, 624). Rhombus (4, 4) has colour 0: sine 0 gives z 0.5.
        Cell cell = cells.Single(c => c.Text == "(4, 4, 1)");
        Assert.Equal(new Vector3(-92, 240, 0).ToString(), cell.transform.position.ToString());
        Color expected = ExampleUtils.Blend(Mathf.Pow(0.5f, 1.73f), ExampleUtils.colors[2], ExampleUtils.colors[0]);
        Assert.Equal(expected.ToString(), cell.Color.ToString());
        Assert.Equal(expected.ToString(), cells.Single(c => c.Text == "(4, 4, 0)").Color.ToString());
        scene.Click(420, 624);
        Assert.Equal(new[] { "(4, 4, 1)" }, RectSceneTests.Cells().Where(c => c.HighlightOn).Select(c => c.Text));
        // Frame and highlight frame are both I, the text's last digit.
        Assert.All(cells, c => Assert.Equal(c.Text[c.Text.Length - 2] - '0', c.Frame));
        scene.Click(20, 20);
        Assert.Single(RectSceneTests.Cells(), c => c.HighlightOn);
        scene.Click(420, 624);
        Assert.DoesNotContain(RectSceneTests.Cells(), c => c.HighlightOn);
    }

    [Fact]
    public void MazeCellOpenFramesSitThreeAfterTheClosedOnes()
    {
        Scene scene = Scene.Build("MazeCell");
        var cell = (Cell)scene.Script;
        scene.Call("SetOrientation", "2", "true");
        Assert.Equal(5, cell.Frame);
        cell.HighlightOn = true;
        Assert.Equal(2, cell.Frame);
        scene.Call("SetOrientation", "1", "false");
        Assert.Equal(1, cell.Frame);
    }

    [Fact]
    public void RingChainAndChainMailBuildTheirShapes()
    {
        PointyTriPoint[] ring = Shape(op => op.Ring<bool>());
        // Hexagon(4) less Hexagon(2), both round the vertex (6, 4), less the two triangles at each
        // of the six corners that Star(3), round (6, 4) too, cuts off.
        Assert.Equal(96 - 24 - 12, ring.Length);
        // A half turn about (6, 4) takes (x, y, i) to (11 - x, 7 - y, 1 - i).
        Assert.All(ring, p => Assert.Contains(new PointyTriPoint(11 - p.X, 7 - p.Y, 1 - p.I), ring));
        Assert.DoesNotContain(new PointyTriPoint(5, 3, 1), ring);
        PointyTriPoint[] chain = Shape(op => op.Chain<bool>());
        Assert.Equal(6 * 60, chain.Length);
        Assert.Equal(Sorted(Enumerable.Range(0, 6).SelectMany(j => Moved(ring, 8 * j, -4 * j))), Sorted(chain));
        PointyTriPoint[] mail = Shape(op => op.ChainMail<bool>());
        Assert.Equal(1464, mail.Length);
        Assert.Equal(Sorted(Enumerable.Range(0, 5).SelectMany(m => Moved(chain, 0, 4 * m))), Sorted(mail));
    }

    [Fact]
    public void MapFindsEachTriangleFromItsCornersAndItsNeighboursAcrossItsEdges()
    {
        var map = new PointyTriMap(new Vector2(69, 80));
        Assert.Equal(new Vector2(115, 120).ToString(), map[new PointyTriPoint(1, 0, 1)].ToString());
        PointyTriGrid<bool> grid = PointyTriGrid<bool>.Star(2);
        foreach (PointyTriPoint p in grid)
        {
            // Triangle 0 points right, 1 left; the corners lie 46 from the centre, the edges 23.
            var across = new List<PointyTriPoint>();
            for (int k = 0; k < 3; k++)
            {
                double angle = Math.PI * (p.I + 2 * k / 3.0);
                Vector2 toCorner = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * 40;
                Assert.Equal(p, map[map[p] + toCorner]);
                across.Add(map[map[p] - toCorner]);
            }
            Assert.Equal(Sorted(across.Where(grid.Contains)), Sorted(grid.GetNeighbors(p)));
        }
    }

    [Fact]
    public void ShapeOperationsCombineTheShapeSoFarWithTheNext()
    {
        // Hexagon(1) is the six triangles round the vertex (1, 1), Star(1) that hexagon round
        // (2, -1) and the six triangles on its edges.
        Assert.Equal(new[] { "(0, 0, 1)", "(0, 1, 0)", "(0, 1, 1)", "(1, 0, 0)", "(1, 0, 1)", "(1, 1, 0)" },
            Sorted(Shape(op => op.Hexagon(1))));
        Assert.Equal(Sorted(Moved(Shape(op => op.Hexagon(1)), 1, -2).Concat(new[]
            {
                new PointyTriPoint(0, -1, 1), new PointyTriPoint(1, -2, 0), new PointyTriPoint(1, 0, 0),
                new PointyTriPoint(2, -3, 1), new PointyTriPoint(2, -1, 1), new PointyTriPoint(3, -2, 0),
            })), Sorted(Shape(op => op.Star(1))));
        // Hexagon(1) moved to (0, 1) shares with Hexagon(1) the two triangles on the edge from (0, 1) to (1, 1).
        Func<PointyTriOp<bool>, PointyTriShapeInfo<bool>> left = op => op.Hexagon(1).Translate(-1, 0);
        Assert.Equal(10, Shape(op => left(op).Union().Hexagon(1)).Length);
        Assert.Equal(new[] { "(-1, 0, 1)", "(-1, 1, 0)", "(-1, 1, 1)", "(0, 0, 0)" }, Sorted(Shape(op => left(op).Difference().Hexagon(1))));
        // A group's Translate moves its own shape only; one after EndGroup moves what it was combined with too.
        Assert.Equal(new[] { "(0, 1, 1)", "(0, 2, 0)" }, Sorted(Shape(op =>
        {
            PointyTriOp<bool> outer = op.Hexagon(1).Intersection();
            return left(outer.BeginGroup()).EndGroup(outer).Translate(0, 1);
        })));
    }
}
