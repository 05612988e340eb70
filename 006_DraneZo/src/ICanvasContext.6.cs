/// <summary>
/// Canvas state contract that is also a composite stream and a PdfObject. It exposes getters for
/// surface, path, clip, paint, brush, pen, image, shadow, timer, fill, stroke, text, font and key,
/// and declares no setters.
/// </summary>
internal interface ICanvasContext : ICompositeStream, PdfObject
{
    INumericValue GetSurface();
    IRectangle GetPath();
    IItemList GetClip();
    IPropertyBag GetPaint();
    IAttributeMap4 GetBrushNode();
    IAttributeMap4 GetPenNode();
    IContainerNode GetImage();
    IAttributeMap4 GetShadow();
    ITimer GetTimer();
    INumericValue GetFill();
    INumericValue GetStroke();
    IAttributeMap4 GetTextNode();
    IAttributeMap4 GetFontNode();
    ttt GetKey();
}
