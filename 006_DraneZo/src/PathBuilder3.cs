/*
 * Builds a list of path frames from relative integer steps. Each step is scaled, passed through a
 * 2x2 transform and converted to rounded twips, then added to a running position. SetOrigin and
 * SetTransform set that state and affect only the AddPoint calls after them.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class PathBuilder3 : IEnumerable<FrameBounds>
{
    public PathBuilder3(float a)
    {
        frames = new List<FrameBounds>();
        scale = a;
    }

    public FrameBounds this[int a]
    {
        get
        {
            // Out-of-range indexes yield null, so GetLast on an empty list returns null rather
            // than throwing.
            return (a < 0) ? null : ((a >= frames.Count) ? null : frames[a]);
        }
    }

    public void AddPoint(int a, int b, bool c, bool d)
    {
        int num = UnitConversion.PointsToRoundedTwips(a * scale * m11 + b * scale * m12);
        int num2 = UnitConversion.PointsToRoundedTwips(a * scale * m21 + b * scale * m22);
        currentX += num;
        currentY += num2;
        FrameBounds frame = new FrameBounds(num, num2, currentX, currentY, c, d);
        // The position has already moved by this point, so a visible frame that follows a visible
        // frame is dropped, yet its offset still counts toward the absolute positions of later
        // frames.
        if (GetLast() != null && GetLast().GetVisible() && frame.GetVisible())
        {
            return;
        }
        frames.Add(frame);
    }

    internal void SetOrigin(int a, int b)
    {
        currentX = UnitConversion.PointsToRoundedTwips(a * scale);
        currentY = UnitConversion.PointsToRoundedTwips(b * scale);
    }

    internal void SetTransform(float a, float b, float c, float d)
    {
        m11 = a;
        m12 = b;
        m21 = c;
        m22 = d;
    }

    public int GetCount()
    {
        return frames.Count;
    }

    private FrameBounds GetLast()
    {
        return this[frames.Count - 1];
    }

    public IEnumerator<FrameBounds> GetEnumerator()
    {
        return (IEnumerator<FrameBounds>)frames.GetEnumerator();
    }

    private int currentX;

    private int currentY;

    private readonly List<FrameBounds> frames;

    private float m11 = 1f;

    private readonly float scale;

    private float m12;

    private float m21;

    private float m22 = 1f;

    System.Collections.IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
