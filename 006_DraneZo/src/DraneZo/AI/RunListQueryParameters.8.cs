namespace DraneZo.AI;

/// <summary>
/// Query parameters for list runs of thread.
/// </summary>
public class RunListQueryParameters : BaseListQueryParameters, IQueryParameters
{
    /// <summary>
    /// Gets query parameters string.
    /// </summary>
    /// <returns>Query parameters.</returns>
    public string GetQueryParameters()
    {
        // Runs add no filters of their own, so null is passed to BuildQuery.
        return BuildQuery(null);
    }
}
