/// <summary>
/// Holds two untyped objects and an integer index as public mutable fields.
/// </summary>
internal sealed class RangeInfo
{
    public object First;
    public object Second;
    public int Index;
}
