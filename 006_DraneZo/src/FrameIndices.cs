/// <summary>
/// Carries six mutable int slots, each zero until a caller sets it.
/// </summary>
internal sealed class FrameIndices
{
    public FrameIndices()
    {
    }
    public int First;
    public int Second;
    public int Third;
    public int Fourth;
    public int Fifth;
    public int Sixth;
}
