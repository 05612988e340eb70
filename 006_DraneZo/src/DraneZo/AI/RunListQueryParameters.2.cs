namespace DraneZo.AI
{
    /// <summary>
    /// Represents parameters of Run list query
    /// </summary>
    public class RunListQueryParameters : BaseListQueryParameters, IQueryParameters
    {
	    /// <summary>
	    /// Passes null to BuildQueryString, so the query adds no run-specific parameters beyond the
	    /// base list ones.
	    /// </summary>
	    public string GetQueryParameters()
	    {
		    return BuildQueryString(null);
	    }
    }
}
