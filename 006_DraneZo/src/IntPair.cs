/// <summary>
/// Holds two mutable int fields, both zero until assigned.
/// </summary>
internal sealed class IntPair {
    public int First;
    public int Second;
}
