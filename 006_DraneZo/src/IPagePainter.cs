/// <summary>
/// Takes a PaintContext in Prepare and paints an element, returning a CssStyleDeclaration derived
/// from an input style.
/// </summary>
internal interface IPagePainter
{
    void Prepare(PaintContext context);
    CssStyleDeclaration Paint(Element2 element, CssStyleDeclaration style);
}
