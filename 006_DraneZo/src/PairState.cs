/// <summary>
/// Mutable holder for two untyped objects and an int index.
/// </summary>
internal sealed class PairState {
    public object First;
    public object Second;
    public int Index;

    public PairState() { }
}
