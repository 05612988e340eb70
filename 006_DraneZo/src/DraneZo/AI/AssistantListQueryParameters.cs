namespace DraneZo.AI;

/// <summary>
/// Provides query parameters for retrieving a list of assistants.
/// </summary>
public class AssistantListQueryParameters : BaseListQueryParameters, IQueryParameters
{
    /// <summary>
    /// Gets an encoded query string that contains this parameter instance.
    /// </summary>
    /// <returns>A query string with encoded parameter values.</returns>
    public string GetQueryParameters() => BuildQueryString(null);
}
