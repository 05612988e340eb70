/*
 * Runs a query on a node through an element lookup and gives back a QueryResult, with a message
 * string returned through an out parameter.
 */
#pragma warning disable 1591

internal interface IQueryHandler
{
    QueryResult Query(IElementLookup2 lookup, IDocumentNode2 node, bool deep, bool strict, out string message);
}
