/*
 * Builds a run-list query string by calling ToQueryString with null.
 */
namespace DraneZo.AI
{
    public class RunListQueryParameters : BaseListQueryParameters, IQueryParameters
    {
        public string GetQueryParameters()
        {
            return this.ToQueryString(null);
        }
    }
}
