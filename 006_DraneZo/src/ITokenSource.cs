/// <summary>
/// Collects IHeaderInfo resources for a sink, with an inline switch.
/// </summary>
internal interface ITokenSource
{
    global::System.Collections.Generic.IList<IHeaderInfo> GetResources(ISink sink, bool inline);
}
