/*
 * Abstract pen style that stores start and end cap handles plus a dash cap kind; subclasses apply
 * it to a StrokeStyle5 and clone it. ToLineCap maps the dash cap kind onto System.Drawing line
 * caps.
 */
#nullable disable
using System;
using System.Drawing.Drawing2D;

internal abstract class PenStyleBase
{
    private LineCapHandle startCap;
    private CapKind dashCap;
    private LineCapHandle endCap;

    public abstract void Apply(StrokeStyle5 p0);

    public abstract PenStyleBase Clone();

    /// <summary>
    /// Copies from this instance into the argument, not the other way round, so callers pass the
    /// target object, such as a fresh copy.
    /// </summary>
    protected void CopyFrom(PenStyleBase a)
    {
        a.SetStartCap(GetStartCap());
        a.SetEndCap(GetEndCap());
        a.SetDashCap(GetDashCap());
    }

    protected LineCap ToLineCap()
    {
        switch (GetDashCap())
        {
            case CapKind.None:
                return LineCap.Flat;
            case CapKind.Diamond:
                return LineCap.DiamondAnchor;
            case CapKind.Oval:
                return LineCap.RoundAnchor;
            case CapKind.Triangle:
            // Triangle, Stealth and Arrow all become ArrowAnchor, so the difference between them
            // is lost here.
            case CapKind.Stealth:
            case CapKind.Arrow:
                return LineCap.ArrowAnchor;
        }
        // Any CapKind value not listed above throws.
        throw new ArgumentOutOfRangeException();
    }

    public LineCapHandle GetStartCap()
    {
        return startCap;
    }

    public void SetStartCap(LineCapHandle a)
    {
        startCap = a;
    }

    public LineCapHandle GetEndCap()
    {
        return endCap;
    }

    public void SetEndCap(LineCapHandle a)
    {
        endCap = a;
    }

    public CapKind GetDashCap()
    {
        return dashCap;
    }

    public void SetDashCap(CapKind a)
    {
        dashCap = a;
    }
}
