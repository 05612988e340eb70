/// <summary>
/// Style node contract with getters for font, fill, stroke, layout, display, position, box edges,
/// sizes, opacity, z-index, line height, min and max width, text indent, transform, background
/// image, parent, container and range. Only fill, transform and range also have setters, and
/// IsEmpty reports an empty style.
/// </summary>
internal interface ICssStyle : ITreeNode2, IDocumentNode3, IChildCollection
{
    INamedText GetFont();

    INamedText GetFill();

    void SetFill(INamedText fill);

    string GetFontFamily();

    IOptionSet GetLayout();

    INamedText GetStroke();

    INumericValue GetTop();

    IDisplayValue GetDisplay();

    IRectangleMetrics GetPosition();

    INumericValue GetLeft();

    INumericValue GetRight();

    INumericValue GetBottom();

    INumericValue GetWidth();

    INumericValue GetHeight();

    INumericValue GetMargin();

    INumericValue GetPadding();

    INumericValue GetBorder();

    INumericValue GetOpacity();

    INumericValue GetZIndex();

    INumericValue GetLineHeight();

    IAttributeMap GetMinWidth();

    IAttributeMap GetMaxWidth();

    IAttributeMap GetTextIndent();

    ITransformList GetTransform();

    void SetTransform(ITransformList transform);

    IPdfDictionary GetParentNode();

    INamedText GetBackgroundImage();

    IPdfDictionary GetContainer();

    StyleRange GetRange();

    void SetRange(StyleRange range);

    bool IsEmpty();
}
