/// <summary>
/// Mutable reference object that groups an untyped payload, an untyped context and an integer
/// position.
/// </summary>
internal sealed class ScanState
{
    public object Payload;
    public object Context;
    public int Position;
}
