/// <summary>
/// Document node that combines the text, page, resource and page-tree roles and adds access to a
/// header and a footer.
/// </summary>
internal interface IDocumentNode5: ITextOperator, IPageNode, IResourceHolder, IPageTreeNode
{
  IDocumentCollection GetHeader();
  IStyledNode GetFooter();
}
