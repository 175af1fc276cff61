using System.Collections.Generic;
using Autodesk.Revit.DB;

/// <summary>
/// Point in polygon by the winding number, counted in quadrants around the point
/// (Weiler, Graphics Gems IV).
/// </summary>
internal class PointInPoly
{
    /// <summary>
    /// The quadrant of the vertex seen from the point: 0 to 3 counterclockwise from +X.
    /// </summary>
    private int GetQuadrant(UV vertex, UV point)
    {
        return (vertex.U > point.U) ? ((vertex.V > point.V) ? 0 : 3) : ((vertex.V > point.V) ? 1 : 2);
    }

    /// <summary>
    /// The U at which the edge from p to q crosses the line V = y.
    /// </summary>
    private double X_intercept(UV p, UV q, double y)
    {
        return q.U - ((q.V - y) * ((p.U - q.U) / (p.V - q.V)));
    }

    private void AdjustDelta(ref int delta, UV vertex, UV nextVertex, UV point)
    {
        switch (delta)
        {
            // make quadrant deltas wrap around:
            case 3:
                delta = -1;
                break;
            case -3:
                delta = 1;
                break;
            // check if went around point cw or ccw:
            case 2:
            case -2:
                if (X_intercept(vertex, nextVertex, point.V) > point.U)
                {
                    delta = -delta;
                }
                break;
        }
    }

    /// <summary>
    /// True when the point lies inside the polygon (its vertices in order, the last joined to the first).
    /// </summary>
    public bool PolygonContains(List<UV> polygon, UV point)
    {
        if (polygon == null || polygon.Count < 3)
        {
            return false;
        }

        var quad = GetQuadrant(polygon[0], point);
        var angle = 0;
        for (var i = 0; i < polygon.Count; ++i)
        {
            var vertex = polygon[i];
            var nextVertex = polygon[(i + 1) % polygon.Count];
            var nextQuad = GetQuadrant(nextVertex, point);
            var delta = nextQuad - quad;
            AdjustDelta(ref delta, vertex, nextVertex, point);
            angle = angle + delta;
            quad = nextQuad;
        }

        // a complete turn (4 or -4 quadrants) means the point is inside
        return (angle == 4) || (angle == -4);
    }
}
