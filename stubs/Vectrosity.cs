// Stand-in for the Vectrosity line renderer: a VectorLine keeps its points (the very array it was
// given; MakeCircle and MakeEllipse fill it in place as a discrete line), its colour and width,
// and draws nothing.
using System;
using UnityEngine;

namespace Vectrosity
{
    public class VectorLine
    {
        public string name;
        public Vector3[] points3;
        public Material material;
        public float lineWidth;
        public Color color = Color.white;
        public int draw_count;
        public bool destroyed;

        public VectorLine(string name, Vector3[] points, Material material, float width)
        {
            this.name = name;
            points3 = points;
            this.material = material;
            lineWidth = width;
        }

        public void MakeCircle(Vector3 origin, float radius) { MakeEllipse(origin, radius, radius); }

        /// <summary>
        /// Points 2i and 2i+1 are segment i, from angle i to angle i+1 of length/2 equal steps,
        /// clockwise from the top.
        /// </summary>
        public void MakeEllipse(Vector3 origin, float xRadius, float yRadius)
        {
            int segments = points3.Length / 2;
            for (int i = 0; i < segments; i++)
            {
                points3[2 * i] = PointAt(origin, xRadius, yRadius, i, segments);
                points3[2 * i + 1] = PointAt(origin, xRadius, yRadius, i + 1, segments);
            }
        }

        static Vector3 PointAt(Vector3 origin, float xRadius, float yRadius, int step, int segments)
        {
            double angle = 2 * Math.PI * step / segments;
            return new Vector3(origin.x + xRadius * (float)Math.Sin(angle), origin.y + yRadius * (float)Math.Cos(angle), origin.z);
        }

        public void SetColor(Color color) { this.color = color; }

        public void Resize(Vector3[] newPoints) { points3 = newPoints; }

        public void Draw3D() { draw_count++; }

        public static void Destroy(ref VectorLine line)
        {
            if (line != null) line.destroyed = true;
            line = null;
        }
    }
}
