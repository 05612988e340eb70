namespace DraneZo.AI;

/// <summary>
/// Represents query parameters for listing thread runs in an OpenAI assistant thread.
/// Inherits common pagination and filtering options from <see cref="BaseListQueryParameters"/>.
/// </summary>
public class RunListQueryParameters : BaseListQueryParameters, IQueryParameters
{

    /// <inheritdoc/>
    public string GetQueryParameters()
    {
        // No run-specific parameters are added. The query holds only the inherited options.
        return BuildQueryString(null);
    }
}
