/// <summary>
/// Holds an IPathBuilder2; SetValue also returns an IPathBuilder2.
/// </summary>
internal interface IOwnedRef
{
    IPathBuilder2 GetValue();
    IPathBuilder2 SetValue(IPathBuilder2 p0);
}
