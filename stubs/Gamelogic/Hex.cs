// Small working replacement for the Gamelogic grid library: flat and pointy hex points and their
// horizontally wrapped grids.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gamelogic.Grids
{
    /// <summary>
    /// A flat-topped hex in axial coordinates: X counts the columns, Y goes up a column, and Y = 0
    /// of each column lies half a cell above Y = 0 of the column to its left, so (1, 0) is up right
    /// and (1, -1) down right.
    /// </summary>
    public readonly record struct FlatHexPoint(int X, int Y)
    {
        /// <summary>Three colours, 0 to 2, that differ between neighbours.</summary>
        public int GetColor1_3() { return Algorithms.FloorMod(X - Y, 3); }

        public override string ToString() { return "(" + X + ", " + Y + ")"; }

        /// <summary>The hex in row `row` of the brick column `column`, that column wrapped into 0 .. width - 1.</summary>
        internal static FlatHexPoint InRectangle(int column, int row, int width)
        {
            column = Algorithms.FloorMod(column, width);
            return new FlatHexPoint(column, row - Algorithms.FloorDiv(column, 2));
        }
    }

    /// <summary>
    /// A pointy-topped hex in axial coordinates: X counts along a row, Y counts the rows, and X = 0
    /// of each row lies half a cell right of X = 0 of the row below, so (0, 1) is up right and
    /// (-1, 2) straight up.
    /// </summary>
    public readonly record struct PointyHexPoint(int X, int Y)
    {
        public int GetColor(int x0, int x1, int y1) { return Algorithms.LatticeColor(X, Y, x0, x1, y1); }

        public override string ToString() { return "(" + X + ", " + Y + ")"; }

        /// <summary>The hex at brick column `column` of row `row`, that column wrapped into 0 .. width - 1.</summary>
        internal static PointyHexPoint InRectangle(int column, int row, int width)
        {
            return new PointyHexPoint(Algorithms.FloorMod(column, width) - Algorithms.FloorDiv(row, 2), row);
        }
    }

    /// <summary>
    /// Hexes in axial coordinates laid as bricks in a width × height rectangle, their neighbours
    /// wrapped across x.
    /// </summary>
    public abstract class WrappedHexGrid<TCell, TPoint> : AbstractGrid<TCell, TPoint>
    {
        /// <summary>The axial steps to the six neighbours, the same for flat and pointy hexes.</summary>
        static readonly RectPoint[] Directions =
        {
            new RectPoint(1, 0), new RectPoint(0, 1), new RectPoint(-1, 1),
            new RectPoint(-1, 0), new RectPoint(0, -1), new RectPoint(1, -1),
        };

        readonly Func<TPoint, RectPoint, TPoint> step;

        /// <param name="brick">the hex at a column and row of the rectangle</param>
        /// <param name="step">a hex moved by an axial step, wrapped into the rectangle's columns</param>
        protected WrappedHexGrid(int width, int height, Func<int, int, TPoint> brick, Func<TPoint, RectPoint, TPoint> step)
            : base(RectPoint.Rectangle(width, height).Select(p => brick(p.X, p.Y)))
        {
            this.step = step;
        }

        protected override IEnumerable<TPoint> NeighborCandidates(TPoint point) { return Directions.Select(d => step(point, d)); }
    }

    /// <summary>Columns of flat hexes, alternate columns half a cell higher, as bricks stand in a wall on end.</summary>
    public class FlatHexGrid<TCell> : WrappedHexGrid<TCell, FlatHexPoint>
    {
        FlatHexGrid(int width, int height)
            : base(width, height, (column, row) => FlatHexPoint.InRectangle(column, row, width),
                (p, d) => FlatHexPoint.InRectangle(p.X + d.X, p.Y + d.Y + Algorithms.FloorDiv(p.X + d.X, 2), width)) { }

        /// <summary>width columns of height hexes; neighbours wrap across x, so width should be even.</summary>
        public static FlatHexGrid<TCell> HorizontallyWrappedRectangle(int width, int height) { return new FlatHexGrid<TCell>(width, height); }
    }

    /// <summary>Rows of pointy hexes, alternate rows half a cell to the right, as bricks lie in a wall.</summary>
    public class PointyHexGrid<TCell> : WrappedHexGrid<TCell, PointyHexPoint>
    {
        PointyHexGrid(int width, int height)
            : base(width, height, (column, row) => PointyHexPoint.InRectangle(column, row, width),
                (p, d) => PointyHexPoint.InRectangle(p.X + d.X + Algorithms.FloorDiv(p.Y + d.Y, 2), p.Y + d.Y, width)) { }

        /// <summary>height rows of width hexes; neighbours wrap across x.</summary>
        public static PointyHexGrid<TCell> HorizontallyWrappedRectangle(int width, int height) { return new PointyHexGrid<TCell>(width, height); }
    }
}
