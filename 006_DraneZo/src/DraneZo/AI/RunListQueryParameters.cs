namespace DraneZo.AI;

/// <summary>
/// Represents the query parameters for listing runs.
/// </summary>
public class RunListQueryParameters : BaseListQueryParameters, IQueryParameters
{
    /// <inheritdoc/>
    public string GetQueryParameters()
    {
        // Only the shared list paging fields from the base class are emitted; passing null adds no
        // run-specific parameters.
        return BuildQueryString(null);
    }
}
