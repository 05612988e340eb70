/*
 * Scriptable relative vertical path segment holding one y offset. The base receives the fixed
 * segment code 15 and a looked-up string.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("SVGPathSegLinetoVerticalRel")]
[Priority(PriorityLevel.High)]
internal sealed class VerticalLinetoRel : PathPoint
{
private float y;

internal VerticalLinetoRel(float y) : base(15, StringTable5.Lookup(-844728473)) {
this.y = y;
}

[DomName("y")]
public float Y {
get {
return y;
}
set {
// Read-only segments raise an error before the field is touched. Otherwise the helper assigns y by
// reference under the looked-up property name.
if (IsReadOnly()) {
ErrorHelper.ThrowErrorCode7();
}
BrushBase4.AnimationUtil.SetProperty<float>(this, ref y, value, StringTable5.Lookup(-844883955));
}
}

/// <summary>
/// The copy carries only y; it is constructed fresh and does not inherit any read-only state.
/// </summary>
internal override object Clone() {
return new VerticalLinetoRel(y);
}

[System.Diagnostics.DebuggerStepThrough]
internal override VerticalLinetoRel AsPathSegLinetoAbs() {
return this;
}
}
