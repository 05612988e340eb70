/// <summary>
/// A container node that also exposes a destination item list, a layer attribute map and a property
/// bag of resources.
/// </summary>
internal interface IDocumentPart : IContainerNode3, IExpressionEvaluator, IContentNode, PdfObject, IDocumentNode3
{
    IItemList GetDestination();
    IAttributeMap4 GetLayer();
    IPropertyBag GetResources3();
}
