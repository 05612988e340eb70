namespace DraneZo.AI;

/// <summary>
/// Represents the query parameters for listing runs.
/// </summary>
public class RunListQueryParameters : BaseListQueryParameters, IQueryParameters
{
    /// <summary>
    /// Retrieves the query parameters as a formatted string.
    /// </summary>
    /// <returns>The query parameters as a formatted string.</returns>
    public string GetQueryParameters()
    {
        // This class declares no parameters of its own; the shared base builder produces the
        // string.
        return BuildQueryString(null);
    }
}
