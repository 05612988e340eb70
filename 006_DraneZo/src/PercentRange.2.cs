/// <summary>
/// uyk option type whose bounds are fixed at MinValue 0 and MaxValue 100 by these overrides.
/// </summary>
internal sealed class PercentRange : uyk, IOptionReader, IOptionWriter, ITextContent, IOptionValidator, IOptionFormatter
{
    public override int MinValue
    {
        get
        {
            return 0;
        }
    }

    public override int MaxValue
    {
        get
        {
            return 100;
        }
    }
}
