/// <summary>
/// Sealed mutable holder of three int fields named First, Second and Third.
/// </summary>
internal sealed class TripleInt
{
    internal int First;
    internal int Second;
    internal int Third;
}
