/// <summary>
/// Box-style contract, also an IOpenable and IPdfObject, that returns border, shadow, padding,
/// margin, size, font, position, edge and label parts.
/// </summary>
internal interface IBoxStyle : global::IOpenable, global::IPdfObject
{
    /// <summary>
    /// GetBorder, GetOuterBorder and GetInnerBorder all return a PdfIntegerValue.
    /// </summary>
    global::PdfIntegerValue GetBorder();
    global::IBoxSpacing GetShadow();
    global::INodeList3 GetPadding();
    global::IPropertyMap2 GetMargin();
    global::IAttributeMap3 GetWidth();
    global::IAttributeMap3 GetHeight();
    global::IPropertyCollection GetFontInfo();
    global::IAttributeMap3 GetMinWidth();
    global::ITimestampedResource GetPosition();
    global::PdfIntegerValue GetOuterBorder();
    global::PdfIntegerValue GetInnerBorder();
    global::IAttributeMap3 GetLeft();
    global::IAttributeMap3 GetRight();
    global::INamedNode GetLabel();
}
