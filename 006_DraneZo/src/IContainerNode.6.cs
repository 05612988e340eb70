/// <summary>
/// Node combining several node and PDF roles that also exposes its children, a border style and a
/// node map.
/// </summary>
internal interface IContainerNode : IMarkupNode, IFormulaEvaluator, IParagraphState, IPdfObject, IDocumentNode {
  INodeList3 GetChildren();
  BorderStyle2 GetBorderStyle();
  IDocumentNodeMap GetNodeMap();
}
