/// <summary>
/// Mutable holder for four int fields, with no behavior of its own.
/// </summary>
internal sealed class IntQuad {
    internal int First;
    internal int Second;
    internal int Third;
    internal int Fourth;
    public IntQuad() : base() {
    }
}
