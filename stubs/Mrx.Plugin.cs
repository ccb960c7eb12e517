// Stand-in for the Mrx CAD's plug-in API (namespace Mrx.Plugin): the CAD is not available, so this keeps
// an in-memory drawing, id to entity, that the example and the tests read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mrx.Plugin
{
    public struct Point
    {
        public double X, Y, Z;
        public Point(double x, double y, double z) { X = x; Y = y; Z = z; }
    }

    public class Entity
    {
        public Dictionary<string, string> XData = new Dictionary<string, string>();
        public (int R, int G, int B) Color;
    }

    public class Solid : Entity
    {
        public List<Point[]> Sections = new List<Point[]>();
    }

    // Straight segments only: the bulges that Test.cs passes are all 0.
    public class Polyline : Entity
    {
        public List<Point> Vertices = new List<Point>();
        public bool IsClosed;
        public Point Normal;

        public void AddVertex(Point p, double bulge) => Vertices.Add(p);
        public void SetIsClosed(bool closed) => IsClosed = closed;
        public void SetNormal(Point normal) => Normal = normal;
        public ulong AddPline() => Drawing.Add(this);
    }

    public static class Drawing
    {
        public static readonly SortedDictionary<ulong, Entity> Entities = new SortedDictionary<ulong, Entity>();
        static ulong last;

        internal static ulong Add(Entity e)
        {
            Entities[++last] = e;
            return last;
        }
    }

    public static class CCreateObject
    {
        static void Map(ulong id, Func<Point, Point> f)
        {
            var pl = (Polyline)Drawing.Entities[id];
            pl.Vertices = pl.Vertices.Select(f).ToList();
        }

        // Turns the entity about the Z axis through the origin.
        public static void ObjectTransform_Z(ulong id, double radians) =>
            Map(id, p => new Point(p.X * Math.Cos(radians) - p.Y * Math.Sin(radians), p.X * Math.Sin(radians) + p.Y * Math.Cos(radians), p.Z));

        public static void ObjectMove(ulong id, Point from, Point to) =>
            Map(id, p => new Point(p.X + to.X - from.X, p.Y + to.Y - from.Y, p.Z + to.Z - from.Z));

        // Lofts a solid through the count profiles whose ids stand from first on.
        public static unsafe ulong LoftSolid(ref ulong first, int count)
        {
            var solid = new Solid();
            fixed (ulong* ids = &first)
                for (int i = 0; i < count; i++)
                    solid.Sections.Add(((Polyline)Drawing.Entities[ids[i]]).Vertices.ToArray());
            return Drawing.Add(solid);
        }

        public static void ObjectDelete(ulong id) => Drawing.Entities.Remove(id);
    }

    public static class Tools
    {
        public static void AddXData(ulong id, string key, string value) => Drawing.Entities[id].XData[key] = value;
        public static void SetObjectColor(ulong id, int r, int g, int b) => Drawing.Entities[id].Color = (r, g, b);
    }
}
