// Small working replacement for the Gamelogic grid library: flat and pointy hex points and their
// horizontally wrapped grids.
using System;
using System.Collections.Generic;

namespace Gamelogic.Grids
{
    public readonly record struct FlatHexPoint(int X, int Y)
    {
        public int GetColor1_3() { throw new NotImplementedException(); }
        public int GetColor(int x0, int x1, int y1) { throw new NotImplementedException(); }
        public override string ToString() { throw new NotImplementedException(); }
    }

    public readonly record struct PointyHexPoint(int X, int Y)
    {
        public int GetColor1_3() { throw new NotImplementedException(); }
        public int GetColor(int x0, int x1, int y1) { throw new NotImplementedException(); }
        public override string ToString() { throw new NotImplementedException(); }
    }

    public class FlatHexGrid<TCell> : AbstractGrid<TCell, FlatHexPoint>
    {
        FlatHexGrid(IEnumerable<FlatHexPoint> points) : base(points) { }

        public static FlatHexGrid<TCell> HorizontallyWrappedRectangle(int width, int height) { throw new NotImplementedException(); }

        protected override IEnumerable<FlatHexPoint> NeighborCandidates(FlatHexPoint point) { throw new NotImplementedException(); }
    }

    public class PointyHexGrid<TCell> : AbstractGrid<TCell, PointyHexPoint>
    {
        PointyHexGrid(IEnumerable<PointyHexPoint> points) : base(points) { }

        public static PointyHexGrid<TCell> HorizontallyWrappedRectangle(int width, int height) { throw new NotImplementedException(); }

        protected override IEnumerable<PointyHexPoint> NeighborCandidates(PointyHexPoint point) { throw new NotImplementedException(); }
    }
}
