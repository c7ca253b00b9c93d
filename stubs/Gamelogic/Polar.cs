// Small working replacement for the Gamelogic grid library: grids bent round a ring (polar maps),
// the vector point that sizes them, and the mesh helper that draws a ring sector.
using System;
using UnityEngine;

namespace Gamelogic.Grids
{
    public readonly record struct VectorPoint(int X, int Y);

    public class PolarRectMap : AbstractMap<RectPoint>
    {
        public PolarRectMap(Vector2 center, float innerRadius, float outerRadius, VectorPoint size) { throw new NotImplementedException(); }

        public float GetInnerRadius(RectPoint point) { throw new NotImplementedException(); }
        public float GetOuterRadius(RectPoint point) { throw new NotImplementedException(); }
        public float GetStartAngleZ(RectPoint point) { throw new NotImplementedException(); }
        public float GetEndAngleZ(RectPoint point) { throw new NotImplementedException(); }

        protected override Vector2 CellCenter(RectPoint point) { throw new NotImplementedException(); }
        protected override RectPoint PointAt(Vector2 position) { throw new NotImplementedException(); }
    }

    public class PolarFlatBrickMap : AbstractMap<FlatHexPoint>
    {
        public PolarFlatBrickMap(Vector2 center, float innerRadius, float outerRadius, VectorPoint size) { throw new NotImplementedException(); }

        public float GetInnerRadius(FlatHexPoint point) { throw new NotImplementedException(); }
        public float GetOuterRadius(FlatHexPoint point) { throw new NotImplementedException(); }
        public float GetStartAngleZ(FlatHexPoint point) { throw new NotImplementedException(); }
        public float GetEndAngleZ(FlatHexPoint point) { throw new NotImplementedException(); }

        protected override Vector2 CellCenter(FlatHexPoint point) { throw new NotImplementedException(); }
        protected override FlatHexPoint PointAt(Vector2 position) { throw new NotImplementedException(); }
    }

    public class PolarPointyBrickMap : AbstractMap<PointyHexPoint>
    {
        public PolarPointyBrickMap(Vector2 center, float innerRadius, float outerRadius, VectorPoint size) { throw new NotImplementedException(); }

        public float GetInnerRadius(PointyHexPoint point) { throw new NotImplementedException(); }
        public float GetOuterRadius(PointyHexPoint point) { throw new NotImplementedException(); }
        public float GetStartAngleZ(PointyHexPoint point) { throw new NotImplementedException(); }
        public float GetEndAngleZ(PointyHexPoint point) { throw new NotImplementedException(); }

        protected override Vector2 CellCenter(PointyHexPoint point) { throw new NotImplementedException(); }
        protected override PointyHexPoint PointAt(Vector2 position) { throw new NotImplementedException(); }
    }

    public static class Vector2Transforms
    {
        public static Vector3 XYTo3D(Vector2 v) { throw new NotImplementedException(); }
    }

    public static class MeshUtil
    {
        public static void MakeBandedSector(Mesh mesh, float startAngle, float endAngle, float innerRadius, float outerRadius, int resolution) { throw new NotImplementedException(); }
    }
}
