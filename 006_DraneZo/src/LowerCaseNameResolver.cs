/// <summary>
/// Supplies element and attribute names to the base XML writer by lower-casing each label and
/// status text culture-invariantly.
/// </summary>
internal sealed class LowerCaseNameResolver : XmlReportWriter2
{
    protected override string GetElementName(CodeLabel label)
    {
        string result = label.Label().ToLowerInvariant();
        return result;
    }

    protected override string GetAttributeName(StatusTextMap map)
    {
        string result = map.GetStatusText().ToLowerInvariant();
        return result;
    }
}
