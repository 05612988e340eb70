namespace DraneZo.AI;

/// <summary>
/// Represents the query parameters for retrieving a list of runs.
/// </summary>
public class RunListQueryParameters : BaseListQueryParameters, IQueryParameters
{
    /// <summary>
    /// Gets the query parameters as a string to be appended to the API request URL.
    /// </summary>
    /// <returns>A query string containing the combined query parameters for the API request.</returns>
    public string GetQueryParameters()
    {
        // This class declares no values of its own, so null is passed and the result rests on the
        // inherited list settings.
        return BuildQueryParameters(null);
    }
}
