/*
 * Produces the run-step list query string by calling the base class's BuildQueryString with null.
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
