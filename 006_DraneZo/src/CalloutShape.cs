/*
 * Stores a curve given by start, control and end points together with four double settings and a
 * Canvas2 reference. Every other member is a plain getter or setter over one field, so values are
 * kept exactly as passed, with no range check.
 */
using System.Drawing;

#region CalloutShape

internal sealed class CalloutShape : CurveBase
{
    private Canvas2 buffer;
    private double depth;
    private double reach;
    private double spread;
    private double pitch;

    /// <summary>
    /// Hands the three points and two fixed integers to CurveBase, then stores each remaining
    /// argument through its own setter.
    /// </summary>
    public CalloutShape(PointF start, PointF control, PointF end, double depth, double reach, double spread, double pitch, Canvas2 buffer)
        : base(4, 19, start, control, end)
    {
        SetBuffer(buffer);
        SetDepth(depth);
        SetReach(reach);
        SetSpread(spread);
        SetPitch(pitch);
    }

    public double GetDepth()
    {
        return depth;
    }

    public void SetDepth(double value)
    {
        depth = value;
    }

    public double GetReach()
    {
        return reach;
    }

    public void SetReach(double value)
    {
        reach = value;
    }

    public double GetSpread()
    {
        return spread;
    }

    public void SetSpread(double value)
    {
        spread = value;
    }

    public double GetPitch()
    {
        return pitch;
    }

    public void SetPitch(double value)
    {
        pitch = value;
    }

    public Canvas2 GetBuffer()
    {
        return buffer;
    }

    public void SetBuffer(Canvas2 value)
    {
        buffer = value;
    }
}
#endregion
