/// <summary>
/// Document node that combines flow, PDF object and container roles with owner, settings and layout
/// accessors.
/// </summary>
internal interface IDocumentNode : IFlowNode, PdfObject, INodeContainer
{
	ValueKind Owner();
	INamedValue Settings();
	IItemList3 Layout();
}
