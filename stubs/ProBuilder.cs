// Replacement for ProBuilder 2 (ProBuilder2.Common), with only the members the example scripts call: it
// really builds the cube and the plane as quad faces of their own vertices and keeps their colours and
// materials; uploading the mesh to a renderer is not rebuilt.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ProBuilder2.Common
{
    public enum Axis { Right, Left, Up, Down, Forward, Backward }

    public class pb_Face
    {
        public int[] distinctIndices;
        public Material material;
    }

    public class pb_IntArray
    {
        public int[] array;
    }

    public static class pb_Constant
    {
        public static readonly Material DefaultMaterial = new Material { name = "Default" };
    }

    public class pb_Object : MonoBehaviour
    {
        public pb_Face[] faces;
        public Vector3[] vertices;
        public Color[] colors;
        /// <summary>One group a place: the indices of the vertices that stand there.</summary>
        public pb_IntArray[] sharedIndices;

        /// <summary>Every four points make one face; all start white.</summary>
        internal static pb_Object Create(string name, List<Vector3> points)
        {
            pb_Object pb = new GameObject(name).AddComponent<pb_Object>();
            pb.vertices = points.ToArray();
            pb.colors = Enumerable.Repeat(Color.white, points.Count).ToArray();
            pb.faces = Enumerable.Range(0, points.Count / 4).Select(f => new pb_Face { distinctIndices = new[] { 4 * f, 4 * f + 1, 4 * f + 2, 4 * f + 3 } }).ToArray();
            pb.sharedIndices = Enumerable.Range(0, points.Count).GroupBy(i => pb.vertices[i]).Select(g => new pb_IntArray { array = g.ToArray() }).ToArray();
            return pb;
        }

        public void SetColors(Color[] newColors) { colors = newColors; }

        public void SetFaceColor(pb_Face face, Color color)
        {
            foreach (int i in face.distinctIndices)
                colors[i] = color;
        }

        public void SetFaceMaterial(pb_Face[] quads, Material material)
        {
            foreach (pb_Face face in quads)
                face.material = material;
        }

        public void ToMesh() { }
        public void Refresh() { }
        public void RefreshColors() { }
    }

    public static class pb_ShapeGenerator
    {
        /// <summary>Six faces; each corner's bits say its side on x (4), y (2) and z (1).</summary>
        public static pb_Object CubeGenerator(Vector3 size)
        {
            int[][] sides = { new[] { 0, 1, 3, 2 }, new[] { 4, 6, 7, 5 }, new[] { 0, 4, 5, 1 }, new[] { 2, 3, 7, 6 }, new[] { 0, 2, 6, 4 }, new[] { 1, 5, 7, 3 } };
            List<Vector3> points = new List<Vector3>();
            foreach (int[] side in sides)
                foreach (int c in side)
                    points.Add(new Vector3(((c & 4) != 0 ? .5f : -.5f) * size.x, ((c & 2) != 0 ? .5f : -.5f) * size.y, ((c & 1) != 0 ? .5f : -.5f) * size.z));
            return pb_Object.Create("Cube", points);
        }

        /// <summary>A grid of (widthCuts + 1) by (heightCuts + 1) quads centred on its object, lying
        /// across the axis.</summary>
        public static pb_Object PlaneGenerator(float width, float height, int widthCuts, int heightCuts, Axis axis, bool smooth)
        {
            int across = widthCuts + 1, down = heightCuts + 1;
            Vector3 Point(int i, int j)
            {
                float u = width * i / across - width / 2f, v = height * j / down - height / 2f;
                if (axis == Axis.Up || axis == Axis.Down)
                    return new Vector3(u, 0f, v);
                if (axis == Axis.Right || axis == Axis.Left)
                    return new Vector3(0f, v, u);
                return new Vector3(u, v, 0f);
            }
            List<Vector3> points = new List<Vector3>();
            for (int j = 0; j < down; j++)
                for (int i = 0; i < across; i++)
                    points.AddRange(new[] { Point(i, j), Point(i + 1, j), Point(i, j + 1), Point(i + 1, j + 1) });
            return pb_Object.Create("Plane", points);
        }
    }
}
