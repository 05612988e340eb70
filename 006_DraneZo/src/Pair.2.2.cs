/// <summary>
/// Two untyped values plus an integer index, all public fields.
/// </summary>
internal sealed class Pair {
    public object First;
    public object Second;
    public int Index;
}
