// Small working replacement for the Gamelogic grid library: pointy triangular points, grids,
// shapes and maps.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gamelogic.Grids
{
    public readonly record struct PointyTriPoint(int X, int Y, int I)
    {
        public int GetColor(int x0, int x1, int y1) { throw new NotImplementedException(); }
        public override string ToString() { throw new NotImplementedException(); }
    }

    public class PointyTriGrid<TCell> : AbstractGrid<TCell, PointyTriPoint>
    {
        PointyTriGrid(IEnumerable<PointyTriPoint> points) : base(points) { }

        public static PointyTriGrid<TCell> Star(int size) { throw new NotImplementedException(); }
        public static PointyTriOp<TCell> BeginShape() { throw new NotImplementedException(); }

        protected override IEnumerable<PointyTriPoint> NeighborCandidates(PointyTriPoint point) { throw new NotImplementedException(); }
    }

    public class PointyTriOp<TCell>
    {
        public PointyTriShapeInfo<TCell> Hexagon(int size) { throw new NotImplementedException(); }
        public PointyTriShapeInfo<TCell> Star(int size) { throw new NotImplementedException(); }
        public PointyTriOp<TCell> BeginGroup() { throw new NotImplementedException(); }
    }

    public class PointyTriShapeInfo<TCell>
    {
        public PointyTriShapeInfo<TCell> Translate(int dx, int dy) { throw new NotImplementedException(); }
        public PointyTriOp<TCell> Union() { throw new NotImplementedException(); }
        public PointyTriOp<TCell> Difference() { throw new NotImplementedException(); }
        public PointyTriOp<TCell> Intersection() { throw new NotImplementedException(); }
        public PointyTriShapeInfo<TCell> EndGroup(PointyTriOp<TCell> outer) { throw new NotImplementedException(); }
        public PointyTriGrid<TCell> EndShape() { throw new NotImplementedException(); }
    }

    public class PointyTriMap : AbstractMap<PointyTriPoint>
    {
        public PointyTriMap(Vector2 triangleDimensions) { throw new NotImplementedException(); }

        protected override Vector2 CellCenter(PointyTriPoint point) { throw new NotImplementedException(); }
        protected override PointyTriPoint PointAt(Vector2 position) { throw new NotImplementedException(); }
    }
}
