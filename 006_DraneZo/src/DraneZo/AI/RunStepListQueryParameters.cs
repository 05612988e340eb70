/*
 * Builds a run-step list query string by calling the inherited builder with null.
 */
namespace DraneZo.AI
{
    public class RunStepListQueryParameters : BaseListQueryParameters, IQueryParameters
    {
        public string GetQueryParameters()
        {
            return BuildQueryString(null);
        }
    }
}
