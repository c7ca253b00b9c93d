// Small working replacement for the Gamelogic grid library: grids bent round a ring (polar maps),
// the vector point that sizes them, and the mesh helper that draws a ring sector.
using UnityEngine;

namespace Gamelogic.Grids
{
    public readonly record struct VectorPoint(int X, int Y);

    /// <summary>
    /// A width × height grid bent round a ring about center: x goes round, anticlockwise from the
    /// positive x axis, in width sectors of 360 / width degrees; y goes out from innerRadius in bands.
    /// A point outside the ring maps to a point outside the grid.
    /// </summary>
    public abstract class PolarMap<TPoint> : AbstractMap<TPoint>
    {
        readonly Vector2 center;
        readonly float innerRadius;
        readonly float sectorAngle;
        readonly float bandWidth;
        protected readonly int width;

        protected PolarMap(Vector2 center, float innerRadius, float outerRadius, VectorPoint size, float bands)
        {
            this.center = center;
            this.innerRadius = innerRadius;
            width = size.X;
            sectorAngle = 2 * Mathf.PI / size.X;
            bandWidth = (outerRadius - innerRadius) / bands;
        }

        /// <summary>Where the cell starts, in sectors round and bands out.</summary>
        protected abstract Vector2 Corner(TPoint point);

        /// <summary>The point whose cell holds the spot that many sectors round and bands out.</summary>
        protected abstract TPoint PointAt(float sectors, float bands);

        public float GetInnerRadius(TPoint point) { return innerRadius + Corner(point).y * bandWidth; }
        public float GetOuterRadius(TPoint point) { return GetInnerRadius(point) + bandWidth; }

        /// <summary>In radians, anticlockwise from the positive x axis.</summary>
        public float GetStartAngleZ(TPoint point) { return Corner(point).x * sectorAngle; }
        public float GetEndAngleZ(TPoint point) { return GetStartAngleZ(point) + sectorAngle; }

        protected override Vector2 CellCenter(TPoint point)
        {
            float angle = GetStartAngleZ(point) + sectorAngle / 2;
            float radius = GetInnerRadius(point) + bandWidth / 2;
            return center + new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * radius;
        }

        protected override TPoint PointAt(Vector2 position)
        {
            Vector2 offset = position - center;
            float radius = Mathf.Sqrt(offset.x * offset.x + offset.y * offset.y);
            return PointAt(Mathf.Atan2(offset.y, offset.x) / sectorAngle, (radius - innerRadius) / bandWidth);
        }
    }

    /// <summary>Rect cells: x the sector, y the band, size.Y bands between the radii.</summary>
    public class PolarRectMap : PolarMap<RectPoint>
    {
        public PolarRectMap(Vector2 center, float innerRadius, float outerRadius, VectorPoint size)
            : base(center, innerRadius, outerRadius, size, size.Y) { }

        protected override Vector2 Corner(RectPoint point) { return new Vector2(point.X, point.Y); }

        protected override RectPoint PointAt(float sectors, float bands)
        {
            return new RectPoint(Algorithms.FloorMod(Mathf.FloorToInt(sectors), width), Mathf.FloorToInt(bands));
        }
    }

    /// <summary>
    /// Flat hexes as bricks on end: x the sector, odd sectors half a band further out, so the
    /// size.Y + 1/2 bands of a column fill the ring.
    /// </summary>
    public class PolarFlatBrickMap : PolarMap<FlatHexPoint>
    {
        public PolarFlatBrickMap(Vector2 center, float innerRadius, float outerRadius, VectorPoint size)
            : base(center, innerRadius, outerRadius, size, size.Y + 0.5f) { }

        protected override Vector2 Corner(FlatHexPoint point) { return new Vector2(point.X, point.Y + point.X / 2f); }

        protected override FlatHexPoint PointAt(float sectors, float bands)
        {
            int column = Algorithms.FloorMod(Mathf.FloorToInt(sectors), width);
            return FlatHexPoint.InRectangle(column, Mathf.FloorToInt(bands - (column & 1) / 2f), width);
        }
    }

    /// <summary>Pointy hexes as bricks: y the band, odd bands half a sector further round, wrapping.</summary>
    public class PolarPointyBrickMap : PolarMap<PointyHexPoint>
    {
        public PolarPointyBrickMap(Vector2 center, float innerRadius, float outerRadius, VectorPoint size)
            : base(center, innerRadius, outerRadius, size, size.Y) { }

        protected override Vector2 Corner(PointyHexPoint point) { return new Vector2(point.X + point.Y / 2f, point.Y); }

        protected override PointyHexPoint PointAt(float sectors, float bands)
        {
            int row = Mathf.FloorToInt(bands);
            return PointyHexPoint.InRectangle(Mathf.FloorToInt(sectors - (row & 1) / 2f), row, width);
        }
    }

    public static class Vector2Transforms
    {
        public static Vector3 XYTo3D(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public static class MeshUtil
    {
        /// <summary>
        /// Fills the mesh with the ring sector from startAngle to endAngle (radians) between the
        /// radii, cut into resolution segments: an inner and an outer vertex at each cut.
        /// </summary>
        public static void MakeBandedSector(Mesh mesh, float startAngle, float endAngle, float innerRadius, float outerRadius, int resolution)
        {
            var vertices = new Vector3[2 * (resolution + 1)];
            var triangles = new int[6 * resolution];
            for (int i = 0; i <= resolution; i++)
            {
                float angle = startAngle + (endAngle - startAngle) * i / resolution;
                var direction = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0);
                vertices[2 * i] = direction * innerRadius;
                vertices[2 * i + 1] = direction * outerRadius;
            }
            for (int i = 0; i < resolution; i++)
            {
                int inner = 2 * i;
                // Inner, outer, next outer; inner, next outer, next inner.
                new[] { inner, inner + 1, inner + 3, inner, inner + 3, inner + 2 }.CopyTo(triangles, 6 * i);
            }
            mesh.vertices = vertices;
            mesh.triangles = triangles;
        }
    }
}
