/// <summary>
/// Builds a query string from name, kind and value triples, optionally using a given text encoding.
/// </summary>
internal interface IQueryBuilder
{
    string BuildQuery(System.Collections.Generic.List<System.Tuple<string, QueryParameterKind, string>> parameters);
    string BuildQuery(System.Collections.Generic.List<System.Tuple<string, QueryParameterKind, string>> parameters, System.Text.Encoding encoding);
}
