/*
 * Path segment for an absolute vertical line-to, exposed under its DOM name and holding only a
 * target y. The setter calls Guards.artu when bivt is true, then stores through
 * ContextBase.opn.dryg with a table string.
 */
using System.Diagnostics;

[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("SVGPathSegLinetoVerticalAbs")]
[ComVisible(CompatibilityLevel.aitv)]
internal sealed class PathSegLinetoVerticalAbs : mfe
{
    private float y;

    [DomName("y")]
    public float Y
    {
        get
        {
            return y;
        }
        set
        {
            if (bivt())
            {
                Guards.artu();
            }
            ContextBase.opn.dryg(this, ref y, value, StringTable.bjbg(391390077));
        }
    }

    /// <summary>
    /// Type code 14 is SVG's constant for this segment kind.
    /// </summary>
    internal PathSegLinetoVerticalAbs(float y) : base(14, StringTable.bjbg(391390037))
    {
        this.y = y;
    }

    /// <summary>
    /// Clone makes a new segment with the same y, while DuplicateSelf returns this same instance.
    /// </summary>
    internal override object Clone()
    {
        return new PathSegLinetoVerticalAbs(y);
    }

    [DebuggerStepThrough]
    internal override PathSegLinetoVerticalAbs DuplicateSelf()
    {
        return this;
    }
}
