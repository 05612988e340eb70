/// <summary>
/// Both ParseValue overloads delegate to ResolveLayout, the one without a session passing null for
/// it.
/// </summary>
internal sealed class ResultFactory : ParserBase2<IPaint>
{
    protected override IPaint ParseValue(IResourceSession aExecution, Canvas aReport, string relativeUri)
    {
        return ResolveLayout(aExecution, aReport, relativeUri);
    }
    protected override IPaint ParseValue(Canvas aReport, string relativeUri)
    {
        return ResolveLayout(null, aReport, relativeUri);
    }
}
