/// <summary>
/// Document node combining four contracts and adding access to a parent IPdfDictionary and an
/// INodeLink2 link.
/// </summary>
internal interface IDocumentNode2 : IContentOperator, IPageContext2, ICommand2, IPathCollection
{
	IPdfDictionary GetParent();

	INodeLink2 GetLink();
}
