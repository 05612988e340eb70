internal sealed class OperatorDescriptor : KeywordParserBase
{
    /// <summary>
    /// The name is looked up in the string table on every call and is not cached.
    /// </summary>
    protected override string GetOperatorName()
    {
        return StringTable5.Lookup(-844704127);
    }
}
