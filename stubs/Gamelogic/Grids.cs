// Small working replacement for the Gamelogic grid library: what every grid and map shares, and
// path finding over a grid's neighbours.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Gamelogic.Grids
{
    public interface IGrid<TCell, TPoint> : IEnumerable<TPoint>
    {
        TCell this[TPoint point] { get; set; }
        bool Contains(TPoint point);
        IEnumerable<TPoint> GetNeighbors(TPoint point);
    }

    /// <summary>
    /// A fixed set of points, enumerated always in the order given, each holding a cell.
    /// </summary>
    public abstract class AbstractGrid<TCell, TPoint> : IGrid<TCell, TPoint>
    {
        readonly List<TPoint> points;
        readonly Dictionary<TPoint, TCell> cells = new Dictionary<TPoint, TCell>();

        protected AbstractGrid(IEnumerable<TPoint> points)
        {
            this.points = points.Distinct().ToList();
            foreach (TPoint point in this.points) cells[point] = default(TCell);
        }

        public TCell this[TPoint point]
        {
            get { return cells[point]; }
            set
            {
                if (!cells.ContainsKey(point)) throw new KeyNotFoundException(point + " is not in the grid");
                cells[point] = value;
            }
        }

        public bool Contains(TPoint point) { return cells.ContainsKey(point); }

        public IEnumerable<TPoint> GetNeighbors(TPoint point) { return NeighborCandidates(point).Where(Contains); }

        /// <summary>The points next to point, in or out of the grid.</summary>
        protected abstract IEnumerable<TPoint> NeighborCandidates(TPoint point);

        public IEnumerator<TPoint> GetEnumerator() { return points.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public static class Algorithms
    {
        /// <summary>
        /// A shortest path over the grid's neighbours, start and goal included; empty when the goal
        /// can't be reached. Every step costs the same, so the search goes out breadth first.
        /// </summary>
        public static IEnumerable<TPoint> AStar<TCell, TPoint>(this IGrid<TCell, TPoint> grid, TPoint start, TPoint goal)
        {
            var cameFrom = new Dictionary<TPoint, TPoint> { [start] = start };
            var frontier = new Queue<TPoint>();
            frontier.Enqueue(start);
            while (frontier.Count > 0)
            {
                TPoint point = frontier.Dequeue();
                if (point.Equals(goal))
                {
                    var path = new List<TPoint> { point };
                    while (!point.Equals(start)) path.Add(point = cameFrom[point]);
                    path.Reverse();
                    return path;
                }
                foreach (TPoint next in grid.GetNeighbors(point))
                {
                    if (cameFrom.ContainsKey(next)) continue;
                    cameFrom[next] = point;
                    frontier.Enqueue(next);
                }
            }
            return new List<TPoint>();
        }

        /// <summary>
        /// Colours that repeat on the lattice spanned by (x0, 0) and (x1, y1): x0 · y1 colours,
        /// numbered 0 to x0 · y1 - 1.
        /// </summary>
        internal static int LatticeColor(int x, int y, int x0, int x1, int y1)
        {
            int rows = FloorDiv(y, y1);
            int row = y - rows * y1;
            int column = x - rows * x1;
            return FloorMod(column, x0) + x0 * row;
        }

        internal static int FloorDiv(int a, int b)
        {
            return (int)System.Math.Floor((double)a / b);
        }

        /// <summary>a mod b, from 0 to b - 1 for a negative a too.</summary>
        internal static int FloorMod(int a, int b) { return a - FloorDiv(a, b) * b; }
    }

    public interface IMap3D<TPoint>
    {
        Vector3 this[TPoint point] { get; }
        TPoint this[Vector3 point] { get; }
    }

    /// <summary>
    /// Maps grid points to the plane and back: map[p] is the centre of p's cell, map[v] the point
    /// whose cell holds v.
    /// </summary>
    public abstract class AbstractMap<TPoint>
    {
        Vector2 offset;
        Rect window;

        protected abstract Vector2 CellCenter(TPoint point);
        protected abstract TPoint PointAt(Vector2 position);

        public Vector2 this[TPoint point] { get { return CellCenter(point) + offset; } }
        public TPoint this[Vector2 position] { get { return PointAt(position - offset); } }

        public AbstractMap<TPoint> WithWindow(Rect window)
        {
            this.window = window;
            return this;
        }

        /// <summary>Moves the cells of grid so that the middle of their centres lies at the window's centre.</summary>
        public AbstractMap<TPoint> AlignMiddleCenter(IEnumerable<TPoint> grid)
        {
            var centers = grid.Select(CellCenter).ToList();
            var middle = new Vector2((centers.Min(c => c.x) + centers.Max(c => c.x)) / 2, (centers.Min(c => c.y) + centers.Max(c => c.y)) / 2);
            offset = window.center - middle;
            return this;
        }

        /// <summary>map[p] gives the middle centre of p's cell already, so this keeps the map as it is.</summary>
        public AbstractMap<TPoint> AnchorCellMiddleCenter() { return this; }

        /// <summary>The plane taken as the world's xy plane: (x, y) goes to (x, y, 0).</summary>
        public IMap3D<TPoint> To3DXY() { return new Map3D(this, false); }

        /// <summary>The plane taken as the world's ground: (x, y) goes to (x, 0, y).</summary>
        public IMap3D<TPoint> To3DXZ() { return new Map3D(this, true); }

        sealed class Map3D : IMap3D<TPoint>
        {
            readonly AbstractMap<TPoint> map;
            readonly bool ground;

            public Map3D(AbstractMap<TPoint> map, bool ground)
            {
                this.map = map;
                this.ground = ground;
            }

            public Vector3 this[TPoint point]
            {
                get
                {
                    Vector2 v = map[point];
                    return ground ? new Vector3(v.x, 0, v.y) : new Vector3(v.x, v.y, 0);
                }
            }

            public TPoint this[Vector3 point] { get { return map[ground ? new Vector2(point.x, point.z) : new Vector2(point.x, point.y)]; } }
        }
    }
}
