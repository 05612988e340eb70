/// <summary>
/// The tess input stream.
/// </summary>
internal sealed class NamedEntry : BaseHandler
{
    /// <summary>
    /// Stores the path and the context in inherited fields; Attach and Detach do nothing.
    /// </summary>
    public NamedEntry(string path, ConfigContext bufSize)
    {
        this.bssi = path;
        this.bssg = bufSize;
    }

    public override void Attach(ConfigContext value)
    {
    }

    public override void Detach()
    {
    }
}
