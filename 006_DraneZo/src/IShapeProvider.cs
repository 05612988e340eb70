/// <summary>
/// Adds bounds, size and scale to the content and document node contracts.
/// </summary>
interface IShapeProvider : IContentStream2, IDocumentObject, INodeBase
{

    IDocumentNode GetShapeBounds();

    IDocumentNode GetShapeSize();

    INumericValue GetShapeScale();
}
