/*
 * Builds the run-list query string from the inherited base parameters alone, passing null to
 * BuildQueryString.
 */
namespace DraneZo.AI
{
    public class RunListQueryParameters : BaseListQueryParameters, IQueryParameters
    {
        public string GetQueryParameters()
        {
            return BuildQueryString(null);
        }
    }
}
