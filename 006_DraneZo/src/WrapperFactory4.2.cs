/// <summary>
/// Builds the wrapper for an element through overloads, one per element type. Each passes the
/// element and the next render context straight to a matching wrapper constructor. The overload is
/// picked by the argument's compile-time type, so an element held as a base type does not select
/// one by its runtime type. The factory keeps no state.
/// </summary>
internal sealed class WrapperFactory4
{
    /// <summary>
    /// Each call allocates a new wrapper and nothing is cached, as in every overload below, so
    /// wrapping one element twice yields two distinct objects.
    /// </summary>
    internal Wrapper<SvgCircleElement> Wrap(SvgCircleElement __pdfVisitorOwner, IRenderContext3 nextPdfVisitor)
    {
        return new ComplexWrapper(__pdfVisitorOwner, nextPdfVisitor);
    }

    internal Wrapper<ElementKind37> Wrap(ElementKind37 __pdfVisitorOwner, IRenderContext3 nextPdfVisitor)
    {
        return new SymbolFactory(__pdfVisitorOwner, nextPdfVisitor);
    }

    internal Wrapper<SvgLineElement> Wrap(SvgLineElement __pdfVisitorOwner, IRenderContext3 nextPdfVisitor)
    {
        return new RecordWrapper(__pdfVisitorOwner, nextPdfVisitor);
    }

    internal Wrapper<ElementKind51> Wrap(ElementKind51 __pdfVisitorOwner, IRenderContext3 nextPdfVisitor)
    {
        return new FieldWrapper(__pdfVisitorOwner, nextPdfVisitor);
    }

    internal Wrapper<ElementKind53> Wrap(ElementKind53 __pdfVisitorOwner, IRenderContext3 nextPdfVisitor)
    {
        return new RecordFactory(__pdfVisitorOwner, nextPdfVisitor);
    }

    internal Wrapper<PolylineElement> Wrap(PolylineElement __pdfVisitorOwner, IRenderContext3 nextPdfVisitor)
    {
        return new StyleWrapper(__pdfVisitorOwner, nextPdfVisitor);
    }

    internal Wrapper<ColorValue2> Wrap(ColorValue2 __pdfVisitorOwner, IRenderContext3 nextPdfVisitor)
    {
        return new GroupWrapper(__pdfVisitorOwner, nextPdfVisitor);
    }

    internal Wrapper<SvgImageElement> Wrap(SvgImageElement __pdfVisitorOwner, IRenderContext3 nextPdfVisitor)
    {
        return new RangeWrapper(__pdfVisitorOwner, nextPdfVisitor);
    }

    internal Wrapper<TextNode6> Wrap(TextNode6 __pdfVisitorOwner, IRenderContext3 nextPdfVisitor)
    {
        return new GlyphRunBox(__pdfVisitorOwner, nextPdfVisitor);
    }

    internal Wrapper<ElementKind39> Wrap(ElementKind39 __pdfVisitorOwner, IRenderContext3 nextPdfVisitor)
    {
        return new MapWrapper(__pdfVisitorOwner, nextPdfVisitor);
    }
}
