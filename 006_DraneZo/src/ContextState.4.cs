/// <summary>
/// Mutable holder for two untyped values and an integer index. The public fields start as null,
/// null and 0.
/// </summary>
internal sealed class ContextState
{
    public object FirstValue;
    public object SecondValue;
    public int Index;
}
