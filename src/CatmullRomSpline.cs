/*
 * Evaluates a uniform Catmull-Rom spline over a growable list of control points, mapping a global
 * parameter t in [0,1] to a segment index pre and a local u. With n points there are n-3 segments,
 * so the first and last points only shape the ends of the curve. AddPoint and RemoveFirst change
 * the point count and return a rescaled t, so a caller moving along the curve stays at the same
 * spot. GetLength, GetPoints, GetPointsBetween and DebugDraw step t evenly through Interp with
 * quality times the point count samples.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CatmullRomSpline
{
    /// <summary>
    /// Interp needs at least four points, and editing this list directly skips the t rescaling that
    /// AddPoint and RemoveFirst do.
    /// </summary>
    public List<Vector3> pts = new List<Vector3>();


    public CatmullRomSpline(params Vector3[] pts)
    {
        this.pts.Clear();
        this.pts.AddRange(pts);
    }


    /// <summary>
    /// Keeps the same absolute position in segment units: with 5 points and t=0.75, pre=1 and u=0.5
    /// (1.5 segments), and after the add 1.5/3 returns 0.5. If four or fewer points remain after
    /// the add, t comes back unchanged.
    /// </summary>
    public float AddPoint(Vector3 p, float t) //returns t to use!
    {
        int segments = pts.Count - 3;
        // The clamp keeps t=1 in the last segment with u=1. With 6 points, segments=3 and t=0.5
        // give pre=1, u=0.5.
        int pre = Mathf.Min(Mathf.FloorToInt(t * segments), segments - 1);
        float u = t * segments - pre;

        pts.Add(p);

        //now the new t
        return pts.Count > 4 ? (u + pre) / (pts.Count - 3) : t;
    }
    /// <summary>
    /// Same as the other overload, and successful is set to true on every call.
    /// </summary>
    public float AddPoint(Vector3 p, float t, out bool successful) //returns t to use!
    {
        int segments = pts.Count - 3;
        int pre = Mathf.Min(Mathf.FloorToInt(t * segments), segments - 1);
        float u = t * segments - pre;

        successful = true;

        pts.Add(p);

        //now the new t
        return pts.Count > 4 ? (u + pre) / (pts.Count - 3) : t;
    }

    public float RemoveFirst(float t) //returns t to use!
    {
        // Position in segment units minus one, which is where the caller would sit once the first
        // point and its segment are gone.
        float prevT = t * (pts.Count - 3) - 1;


        // The first point is removed only when the caller is already past the first segment: 6
        // points and t=0.5 give 1.5-1=0.5, and 5 points remain, so the method returns 0.5/2=0.25.
        if (prevT > 0) //lets make sure
        {
            //after this we are sure we can remove the first point
            pts.RemoveAt(0);
            return pts.Count > 4 ? (prevT > 0 ? prevT / (pts.Count - 3) : t) : t;
        }


        Debug.Log("Nah mate ... ");
        return t;
    }

    /// <summary>
    /// Runs the same test as RemoveFirst without changing anything.
    /// </summary>
    public bool CanRemove(float t)
    {
        float prevT = t * (pts.Count - 3) - 1;
        return prevT > 0;
    }

    /// <summary>
    /// Segment pre uses points pre to pre+3, so the curve passes through b at u=0 and c at u=1.
    /// </summary>
    public Vector3 Interp(float t)
    {
        if (pts.Count < 4)
        {
            return Vector3.zero;
        }

        int segments = pts.Count - 3;
        int pre = Mathf.Min(Mathf.FloorToInt(t * segments), segments - 1);
        float u = t * segments - pre;

        Vector3 a = pts[pre];
        Vector3 b = pts[pre + 1];
        Vector3 c = pts[pre + 2];
        Vector3 d = pts[pre + 3];

        // At u=0 this reduces to b and at u=1 to c, which joins neighbouring segments.
        return .5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
    }

    /// <summary>
    /// Sums chord lengths between samples, so the result is at or below the true arc length and
    /// rises with quality.
    /// </summary>
    public float GetLength(int quality = 10)
    {
        if (pts.Count < 4)
        {
            return 0f;
        }

        int samples = quality * pts.Count;
        float len = 0;
        Vector3 p, d = Interp(0);
        for (int i = 1; i <= samples; i++)
        {
            float t = i * 1f / samples;
            p = Interp(t);
            len += Vector3.Distance(p, d);
            d = p;
        }
        return len;
    }

    /// <summary>
    /// Sampling starts at i=1, so the point at t=0 is never included.
    /// </summary>
    public Vector3[] GetPoints(int quality = 10)
    {
        List<Vector3> temp = new List<Vector3>();
        if (pts.Count < 4)
        {
            return null;
        }

        int samples = quality * pts.Count;
        for (int i = 1; i <= samples; i++)
        {
            float t = i * 1f / samples;
            Vector3 p = Interp(t);
            temp.Add(p);
        }
        return temp.ToArray();
    }

    /// <summary>
    /// Samples use the same fixed grid and are filtered, so they don't land exactly on tStart. With
    /// fewer than four points every sample is Vector3.zero.
    /// </summary>
    public Vector3[] GetPointsBetween(int quality = 10, float tStart = 0f, float tEnd = 1f)
    {
        List<Vector3> temp = new List<Vector3>();

        int samples = quality * pts.Count;
        for (int i = 1; i <= samples; i++)
        {
            float t = i * 1f / samples;
            if (t >= tStart && t <= tEnd)
                temp.Add(Interp(t));
        }
        return temp.ToArray();
    }

    /// <summary>
    /// Uses Gizmos, so it draws only when called from a gizmo drawing callback.
    /// </summary>
    public void DebugDraw(int quality = 10)
    {
        if (pts.Count < 4)
        {
            return;
        }

        int samples = quality * pts.Count;
        Vector3 p1, p0 = Interp(0);
        for (int i = 1; i <= samples; i++)
        {
            float t = i * 1f / samples;
            p1 = Interp(t);
            Gizmos.DrawLine(p1, p0);
            p0 = p1;
        }
    }
}
