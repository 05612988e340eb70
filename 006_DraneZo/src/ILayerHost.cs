/// <summary>
/// Layout element that hosts layers, a named node collection and a dictionary engine.
/// </summary>
internal interface ILayerHost : ILayoutElement, ITextRenderingState, IFlowNode, PdfObject, INodeContainer
{
	IItemList3 Layers();
	INamedNodeCollection Names();
	IDictionaryMap Engine();
}
