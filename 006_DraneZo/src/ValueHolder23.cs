/// <summary>
/// Mutable holder for two object references and an integer index.
/// </summary>
internal sealed class ValueHolder23 {
    public object First;
    public object Second;
    public int Index;
}
