/// <summary>
/// Name node built with base values 2 and 4 that keeps a FontDescriptor for GetSource.
/// </summary>
internal sealed class SourceHolder2 : NameBase3
{
    private FontDescriptor source;

    public SourceHolder2(FontDescriptor source)
        : base(2, 4)
    {
        this.source = source;
    }

    public FontDescriptor GetSource()
    {
        return source;
    }
}
