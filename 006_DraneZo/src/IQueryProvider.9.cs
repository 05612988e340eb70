/// <summary>
/// Selects query results from a whole query document or from a comment node group.
/// </summary>
internal interface IQueryProvider {
	System.Collections.Generic.IEnumerable<QueryResult> SelectFromDocument(QueryDocument document);
	System.Collections.Generic.IEnumerable<QueryResult> SelectFromGroup(CommentNode group);
}
