/*
 * Builds the run-listing query string only from the inherited list parameters, passing null.
 */
namespace DraneZo.AI
{
  public class RunListQueryParameters : BaseListQueryParameters, IQueryParameters
  {
    public string GetQueryParameters() => this.BuildQueryString(null);
  }
}
