/// <summary>
/// MatchValue that carries one ConvertResult, returned unchanged by GetSource.
/// </summary>
internal sealed class SourceHolder : MatchValue
{
    private ConvertResult source;

    public SourceHolder(ConvertResult source)
    {
        this.source = source;
    }

    public ConvertResult GetSource()
    {
        return this.source;
    }
}
