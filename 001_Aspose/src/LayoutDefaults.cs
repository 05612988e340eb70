/// <summary>
/// Adds nothing to ReservedKeywordList beyond a public parameterless constructor.
/// </summary>
internal sealed class LayoutDefaults : ReservedKeywordList
{
    public LayoutDefaults()
    {
    }
}
