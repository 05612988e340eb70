/// <summary>
/// Resolves ObjectReference values; TryResolve2 takes its reference by ref, so callers must
/// initialize it before the call.
/// </summary>
internal interface IPropertyResolver2
{
    bool TryResolve(xfj p0, cyk p1, out ObjectReference p2);
    bool TryResolve2(xfj p0, cyk p1, ref ObjectReference p2);
    bool TryResolve(xfj p0, object p1, out ObjectReference p2);
    bool IsResolved(ObjectReference p0);
}
