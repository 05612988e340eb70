/// <summary>
/// Content element that also exposes an owner, a layout map and a style map.
/// </summary>
internal interface IDocumentNode6 : grp, IFormattingOptions, IContentElement, IPdfObject, INodeInfo
{ArrayOperand GetOwner6();
	ISymbolMap GetLayout();
	INamedResourceMap GetStyle();
}
