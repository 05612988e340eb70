/// <summary>
/// Runs fixed sequences of checks, all built around one evaluator: two record checks for item sets
/// and three matching filters for providers. Each Validate overload stops at the first check
/// returning false and returns true only when every check passes. Because of that early stop, array
/// order decides which checks run at all.
/// </summary>
internal sealed class ValidationPipeline
{
    private readonly RecordHandlerBase[] recordChecks;

    private readonly MatchingFilter[] matchFilters;

    internal ValidationPipeline(Evaluator2 evaluator)
    {
        recordChecks = new RecordHandlerBase[]
        {
            new GeometryCheck(evaluator),
            new SupportedTypeFilter2(evaluator)
        };
        matchFilters = new MatchingFilter[]
        {
            new ClipPredicate(evaluator),
            new CaseInsensitiveMatcher(evaluator),
            new SpacingCheck(evaluator)
        };
    }

    public bool Validate(NamedItemSet items)
    {
        RecordHandlerBase[] array = recordChecks;
        foreach (RecordHandlerBase value in array)
        {
            if (!value.Check(items))
            {
                return false;
            }
        }
        return true;
    }

    public bool Validate(NamedProvider provider)
    {
        MatchingFilter[] array = matchFilters;
        foreach (MatchingFilter value in array)
        {
            if (!value.Check(provider))
            {
                return false;
            }
        }
        return true;
    }
}
