/// <summary>
/// Combines the operator, page-context and resource roles, exposing a mutable dictionary and a
/// node.
/// </summary>
internal interface IDocumentNode4 : IOperatorInfo, IPageContext, IResourcesHolder, olq
{
	IMutableDictionary GetDictionary();

	IMutableNode GetNode();
}
