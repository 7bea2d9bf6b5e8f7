// Stand-in for Vectrosity: lines keep their points and colour; nothing is rendered.
using System.Collections.Generic;
using UnityEngine;

public enum LineType { Continuous, Discrete }

public enum Joins { Fill, Weld, None }

public class VectorLine
{
    public string name;
    public Vector2[] points2;
    public Color color;
    public GameObject vectorObject;

    public VectorLine(string name, Vector2[] points, Color color, Material material, float width, float capLength, int depth, LineType lineType, Joins joins)
    {
        this.name = name;
        this.points2 = points;
        this.color = color;
        vectorObject = new GameObject(name);
        Vector.lines.Add(this);
    }

    public void Resize(Vector2[] points)
    {
        points2 = points;
    }
}

public static class Vector
{
    public static int vectorLayer;

    /// <summary>The lines made and not destroyed, for the host to read.</summary>
    public static readonly List<VectorLine> lines = new List<VectorLine>();

    /// <summary>
    /// Gives null here; Vectrosity returns the vector camera it sets up.
    /// </summary>
    public static Camera SetCamera()
    {
        return null;
    }

    public static void DrawLine(VectorLine line, Transform transform)
    {
    }

    public static void SetColor(VectorLine line, Color color)
    {
        line.color = color;
    }

    public static void DestroyLine(VectorLine line)
    {
        Object.Destroy(line.vectorObject);
        lines.Remove(line);
    }
}
