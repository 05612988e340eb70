/// <summary>
/// Script-exposed close-path segment that holds no fields of its own; Clone builds a new instance,
/// while CloneAs returns this same instance.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable()]
[DomName("SVGPathSegClosePath")]
[Priority(PriorityLevel.High)]
internal sealed class SvgPathSegClosePath : PathPoint
{
    internal override object Clone()
    {
        return new SvgPathSegClosePath();
    }
    
    [System.Diagnostics.DebuggerStepThrough]
    internal override SvgPathSegClosePath CloneAs()
    {
        return this;
    }
}
