/// <summary>
/// TokenReader over a single Payload2 given at construction. GetSource returns it, it reports
/// itself non-interactive, and Reset does nothing.
/// </summary>
internal sealed class SourceAdapter : TokenReader
{
    private Payload2 source;

    internal SourceAdapter(Payload2 gStateUpdated)
    {
        this.source = gStateUpdated;
    }

    internal override ITreeNode3 GetSource()
    {
        return source;
    }

    internal override bool IsInteractive()
    {
        return false;
    }

    internal override void Reset()
    {
    }
}
