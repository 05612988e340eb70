/// <summary>
/// Hands out a new NameEntry on every CreateContext call, typed as ContentWriterBase.
/// </summary>
internal sealed class DefaultContextFactory : ContextFactoryBase
{
    public ContentWriterBase CreateContext()
    {
        return new NameEntry();
    }
}
