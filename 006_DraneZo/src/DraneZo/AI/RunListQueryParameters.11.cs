namespace DraneZo.AI
{
    /// <summary>
    /// Represents a query set of parameters related to the list of runs.
    /// </summary>
    public class RunListQueryParameters : BaseListQueryParameters, IQueryParameters
    {
        /// <inheritdoc />
        public string GetQueryParameters()
        {
            // This class adds no parameters of its own, so the base builder gets null.
            return BuildQueryString(null);
        }
    }
}
