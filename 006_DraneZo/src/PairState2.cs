/// <summary>
/// Two untyped object slots plus an int state, all public mutable fields.
/// </summary>
internal sealed class PairState2 {
    public object First;
    public object Second;
    public int State;
};
