/*
 * Path segment for an absolute horizontal line-to, exposed under its DOM name and holding only a
 * target x. The setter calls Guards.artu when bivt is true, then stores through
 * ContextBase.opn.dryg with a table string.
 */
using System.Diagnostics;

[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("SVGPathSegLinetoHorizontalAbs")]
[ComVisible(CompatibilityLevel.aitv)]
internal sealed class PathSegLinetoHorizontalAbs : mfe
{
    private float x;

    [DomName("x")]
    public float X
    {
        get
        {
            return x;
        }
        set
        {
            if (bivt())
            {
                Guards.artu();
            }
            ContextBase.opn.dryg(this, ref x, value, StringTable.bjbg(391390053));
        }
    }

    /// <summary>
    /// Type code 12 is SVG's constant for this segment kind.
    /// </summary>
    internal PathSegLinetoHorizontalAbs(float x) : base(12, StringTable.bjbg(391389965))
    {
        this.x = x;
    }

    /// <summary>
    /// Clone makes a new segment with the same x, while DuplicateSelf returns this same instance.
    /// </summary>
    internal override object Clone()
    {
        return new PathSegLinetoHorizontalAbs(x);
    }

    [DebuggerStepThrough]
    internal override PathSegLinetoHorizontalAbs DuplicateSelf()
    {
        return this;
    }
}
