/*
 * Path segment with no data of its own, exposed to script as an interface.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGPathSegClosePath")]
[Scope(ElementKind.Interface)]
internal sealed class ClosePathSegment : PathSeg
{
    internal override object Clone()
    {
        return new ClosePathSegment();
    }

    [DebuggerStepThrough]
    internal override ClosePathSegment AsCurveToCubicSmoothRel()
    {
        return this;
    }
}
