// Small working replacement for the Gamelogic grid library: pointy triangular points, grids,
// shapes and maps.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Gamelogic.Grids
{
    /// <summary>
    /// Triangle I (0 or 1) of the lattice rhombus at vertex (X, Y). The rhombus has the vertices
    /// (X, Y), (X + 1, Y), (X, Y + 1) and (X + 1, Y + 1), the x and y axes 60 degrees apart;
    /// triangle 0 has the first three, triangle 1 the last three.
    /// </summary>
    public readonly record struct PointyTriPoint(int X, int Y, int I)
    {
        /// <summary>Both triangles of a rhombus share the rhombus's colour.</summary>
        public int GetColor(int x0, int x1, int y1) { return Algorithms.LatticeColor(X, Y, x0, x1, y1); }

        public override string ToString() { return "(" + X + ", " + Y + ", " + I + ")"; }

        /// <summary>
        /// The triangles of the rhombi within reach of the vertex (x, y) along both axes whose
        /// centres pass inside, given as three times the centre's lattice coordinates from (x, y).
        /// Those are never multiples of 3, so no centre falls on a lattice line.
        /// </summary>
        internal static IEnumerable<PointyTriPoint> Around(int x, int y, int reach, Func<int, int, bool> inside)
        {
            for (int py = y - reach; py < y + reach; py++)
                for (int px = x - reach; px < x + reach; px++)
                    for (int i = 0; i < 2; i++)
                        if (inside(3 * (px - x) + 1 + i, 3 * (py - y) + 1 + i))
                            yield return new PointyTriPoint(px, py, i);
        }
    }

    public class PointyTriGrid<TCell> : AbstractGrid<TCell, PointyTriPoint>
    {
        PointyTriGrid(IEnumerable<PointyTriPoint> points) : base(points) { }

        /// <summary>The same star as BeginShape().Star(size).EndShape().</summary>
        public static PointyTriGrid<TCell> Star(int size) { return BeginShape().Star(size).EndShape(); }

        public static PointyTriOp<TCell> BeginShape() { return new PointyTriOp<TCell>(null, null); }

        internal static PointyTriGrid<TCell> Of(IEnumerable<PointyTriPoint> points) { return new PointyTriGrid<TCell>(points); }

        /// <summary>The three triangles across the edges of point's triangle.</summary>
        protected override IEnumerable<PointyTriPoint> NeighborCandidates(PointyTriPoint point)
        {
            int step = point.I == 0 ? -1 : 1;
            return new[]
            {
                new PointyTriPoint(point.X, point.Y, 1 - point.I), new PointyTriPoint(point.X + step, point.Y, 1 - point.I),
                new PointyTriPoint(point.X, point.Y + step, 1 - point.I),
            };
        }
    }

    /// <summary>
    /// Starts a shape: at a group's start it has none before it; after Union, Difference or
    /// Intersection it combines the shape so far with the next one.
    /// </summary>
    public class PointyTriOp<TCell>
    {
        readonly IEnumerable<PointyTriPoint> shapeSoFar;
        readonly Func<IEnumerable<PointyTriPoint>, IEnumerable<PointyTriPoint>, IEnumerable<PointyTriPoint>> combine;

        internal PointyTriOp(IEnumerable<PointyTriPoint> shapeSoFar,
            Func<IEnumerable<PointyTriPoint>, IEnumerable<PointyTriPoint>, IEnumerable<PointyTriPoint>> combine)
        {
            this.shapeSoFar = shapeSoFar;
            this.combine = combine;
        }

        /// <summary>The hexagon of side size round the vertex (size, size): 0 ≤ X, Y &lt; 2 · size.</summary>
        public PointyTriShapeInfo<TCell> Hexagon(int size)
        {
            int edge = 3 * size;
            return Combine(PointyTriPoint.Around(size, size, size, (x, y) => Math.Abs(x) < edge && Math.Abs(y) < edge && Math.Abs(x + y) < edge));
        }

        /// <summary>
        /// The six-pointed star of two triangles of side 3 · size, its middle a hexagon of side size,
        /// round the vertex (2 · size, size - 2): there Ring's offsets put Star(3) on the middle of
        /// its hexagons.
        /// </summary>
        public PointyTriShapeInfo<TCell> Star(int size)
        {
            int edge = 3 * size;
            return Combine(PointyTriPoint.Around(2 * size, size - 2, 2 * size, (x, y) =>
                (x < edge && y < edge && x + y > -edge) || (x > -edge && y > -edge && x + y < edge)));
        }

        public PointyTriOp<TCell> BeginGroup() { return new PointyTriOp<TCell>(null, null); }

        internal PointyTriShapeInfo<TCell> Combine(IEnumerable<PointyTriPoint> shape)
        {
            return new PointyTriShapeInfo<TCell>(shapeSoFar == null ? shape : combine(shapeSoFar, shape));
        }
    }

    /// <summary>The shape so far of one group.</summary>
    public class PointyTriShapeInfo<TCell>
    {
        readonly List<PointyTriPoint> points;

        internal PointyTriShapeInfo(IEnumerable<PointyTriPoint> points) { this.points = points.ToList(); }

        /// <summary>Moves the whole shape so far.</summary>
        public PointyTriShapeInfo<TCell> Translate(int dx, int dy)
        {
            return new PointyTriShapeInfo<TCell>(points.Select(p => new PointyTriPoint(p.X + dx, p.Y + dy, p.I)));
        }

        public PointyTriOp<TCell> Union() { return new PointyTriOp<TCell>(points, Enumerable.Union); }
        public PointyTriOp<TCell> Difference() { return new PointyTriOp<TCell>(points, Enumerable.Except); }
        public PointyTriOp<TCell> Intersection() { return new PointyTriOp<TCell>(points, Enumerable.Intersect); }

        /// <summary>Closes this group: its shape is the outer op's next shape.</summary>
        public PointyTriShapeInfo<TCell> EndGroup(PointyTriOp<TCell> outer) { return outer.Combine(points); }

        public PointyTriGrid<TCell> EndShape() { return PointyTriGrid<TCell>.Of(points); }
    }

    /// <summary>
    /// Vertex (x, y) sits at x · (width, height / 2) + y · (0, height): each triangle has an upright
    /// edge of the given height and reaches the given width to its point, triangle 0 pointing
    /// right, triangle 1 left. map[p] is the triangle's centre.
    /// </summary>
    public class PointyTriMap : AbstractMap<PointyTriPoint>
    {
        readonly Vector2 triangleDimensions;

        public PointyTriMap(Vector2 triangleDimensions) { this.triangleDimensions = triangleDimensions; }

        protected override Vector2 CellCenter(PointyTriPoint point)
        {
            // The centre lies a third (triangle 0) or two thirds (triangle 1) along the rhombus's long diagonal.
            float x = point.X + (1 + point.I) / 3f, y = point.Y + (1 + point.I) / 3f;
            return new Vector2(x * triangleDimensions.x, (x / 2 + y) * triangleDimensions.y);
        }

        protected override PointyTriPoint PointAt(Vector2 position)
        {
            float x = position.x / triangleDimensions.x;
            float y = position.y / triangleDimensions.y - x / 2;
            int column = Mathf.FloorToInt(x), row = Mathf.FloorToInt(y);
            // The short diagonal x + y = 1 (within the rhombus) splits triangle 0 from triangle 1.
            return new PointyTriPoint(column, row, x - column + y - row < 1 ? 0 : 1);
        }
    }
}
