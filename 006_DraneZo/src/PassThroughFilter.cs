/// <summary>
/// Identity transformer shared through Instance: returns its input unchanged, null included.
/// </summary>
internal sealed class PassThroughFilter : IStringTransformer
{
    public static readonly IStringTransformer Instance = new PassThroughFilter();

    public string __n7102807eefa71fabad004834(string value)
    {
        return value;
    }
}
