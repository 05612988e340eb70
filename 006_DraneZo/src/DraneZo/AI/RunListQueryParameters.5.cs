/*
 * Produces the run list's query string by calling the inherited ToQueryString with null.
 */
namespace DraneZo.AI
{
    public class RunListQueryParameters : BaseListQueryParameters, IQueryParameters
    {
        public string GetQueryParameters()
        {
            return ToQueryString(null);
        }
    }
}
