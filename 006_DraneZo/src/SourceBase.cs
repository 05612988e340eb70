/// <summary>
/// Exactly one of the two sources is set, depending on which constructor ran. The other stays null.
/// </summary>
internal abstract class SourceBase
{
    private Document8 primarySource;
    private SvgDocument secondaryProvider;
    private bool streaming;

    protected SourceBase(Document8 source, bool isStreaming)
    {
        SetPrimarySource(source);
        SetStreaming(isStreaming);
    }

    protected SourceBase(SvgDocument provider, bool isStreaming)
    {
        SetSecondaryProvider(provider);
        SetStreaming(isStreaming);
    }

    public Document8 GetPrimarySource()
    {
        return primarySource;
    }

    private void SetPrimarySource(Document8 value)
    {
        primarySource = value;
    }

    public SvgDocument GetSecondaryProvider()
    {
        return secondaryProvider;
    }

    private void SetSecondaryProvider(SvgDocument value)
    {
        secondaryProvider = value;
    }

    internal bool IsStreaming()
    {
        return streaming;
    }

    private void SetStreaming(bool value)
    {
        streaming = value;
    }
}
