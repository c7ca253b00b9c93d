// Small working replacement for the Gamelogic grid library: rectangular points, grids, shapes
// and maps.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Gamelogic.Grids
{
    public readonly record struct RectPoint(int X, int Y)
    {
        /// <summary>|dx| + |dy|: steps over the four neighbours.</summary>
        public int DistanceFrom(RectPoint other)
        {
            return System.Math.Abs(X - other.X) + System.Math.Abs(Y - other.Y);
        }

        /// <summary>Four colours, 0 to 3, that differ between neighbours, diagonal ones too.</summary>
        public int GetColor4()
        {
            return (X & 1) + 2 * (Y & 1);
        }

        public int GetColor(int x0, int x1, int y1) { return Algorithms.LatticeColor(X, Y, x0, x1, y1); }

        public override string ToString() { return "(" + X + ", " + Y + ")"; }

        internal static IEnumerable<RectPoint> Rectangle(int width, int height)
        {
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    yield return new RectPoint(x, y);
        }
    }

    public class RectGrid<TCell> : AbstractGrid<TCell, RectPoint>
    {
        readonly int wrapWidth;

        RectGrid(IEnumerable<RectPoint> points, int wrapWidth) : base(points)
        {
            this.wrapWidth = wrapWidth;
        }

        /// <summary>The points with 0 ≤ x &lt; width and 0 ≤ y &lt; height.</summary>
        public static RectGrid<TCell> Rectangle(int width, int height)
        {
            return new RectGrid<TCell>(RectPoint.Rectangle(width, height), 0);
        }

        /// <summary>A width × height grid whose neighbours wrap across x.</summary>
        public static RectGrid<TCell> HorizontallyWrappedParallelogram(int width, int height)
        {
            return new RectGrid<TCell>(RectPoint.Rectangle(width, height), width);
        }

        public static RectOp<TCell> BeginShape() { return new RectOp<TCell>(); }

        internal static RectGrid<TCell> Of(IEnumerable<RectPoint> points) { return new RectGrid<TCell>(points, 0); }

        protected override IEnumerable<RectPoint> NeighborCandidates(RectPoint point)
        {
            var neighbors = new[]
            {
                new RectPoint(point.X + 1, point.Y), new RectPoint(point.X, point.Y + 1),
                new RectPoint(point.X - 1, point.Y), new RectPoint(point.X, point.Y - 1),
            };
            return wrapWidth == 0 ? neighbors : neighbors.Select(p => new RectPoint(Algorithms.FloorMod(p.X, wrapWidth), p.Y));
        }
    }

    public class RectOp<TCell>
    {
        /// <summary>The cells of width × height with x + y even.</summary>
        public RectShapeInfo<TCell> CheckerBoard(int width, int height)
        {
            return new RectShapeInfo<TCell>(RectPoint.Rectangle(width, height).Where(p => (p.X + p.Y) % 2 == 0));
        }
    }

    public class RectShapeInfo<TCell>
    {
        readonly IEnumerable<RectPoint> points;

        internal RectShapeInfo(IEnumerable<RectPoint> points) { this.points = points; }

        public RectGrid<TCell> EndShape() { return RectGrid<TCell>.Of(points); }
    }

    /// <summary>Cell p's centre sits at (X · width, Y · height).</summary>
    public class RectMap : AbstractMap<RectPoint>
    {
        readonly Vector2 cellDimensions;

        public RectMap(Vector2 cellDimensions) { this.cellDimensions = cellDimensions; }

        protected override Vector2 CellCenter(RectPoint point)
        {
            return new Vector2(point.X * cellDimensions.x, point.Y * cellDimensions.y);
        }

        protected override RectPoint PointAt(Vector2 position)
        {
            return new RectPoint(Mathf.FloorToInt(position.x / cellDimensions.x + 0.5f), Mathf.FloorToInt(position.y / cellDimensions.y + 0.5f));
        }
    }
}
