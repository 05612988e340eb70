/// <summary>
/// Renderer that neither writes nor seeks.
/// </summary>
internal sealed class NullSink : RendererBase
{
    /// <summary>
    /// Both capability checks always return false, and the tag methods do nothing.
    /// </summary>
    public bool CanWrite()
    {
        return false;
    }

    public bool CanSeek()
    {
        return false;
    }

    public void BeginTag(string name)
    {
    }

    public void EndTag(string name)
    {
    }
}
