/*
 * Temporarily switches document options to match an ActionResult and puts them back on Dispose, so
 * it belongs in a using block around rendering work. The constructor saves the paper mode, the
 * frame and two quantities. It then sets the paper mode from the layout, a frame equal to the page
 * size minus the present offsets, and the two quantities from the result. Nested scopes must be
 * disposed in reverse order for the saved values to unwind correctly.
 */
using System;

internal sealed class RenderScope : IDisposable
{
    private readonly IDocumentOptions options;
    private readonly RenderMode savedPaper;
    private readonly Frame2 savedFrame;
    private readonly Quantity savedWidth;
    private readonly Quantity savedHeight;

    public RenderScope(CreationContext context, ActionResult result)
    {
        options = context.gqyi();
        savedPaper = options.GetPaper();
        savedFrame = options.__nb63fac7867d5d21dbb0bcd32();
        savedWidth = options.__ncfbbee35ed8f0cebb98cd5e7();
        savedHeight = options.__nae3ab2a56ed455d154e204d7();
        // A zero from banm of the layout selects RenderMode.oeg; any other value selects ogl.
        options.SetPaper((int)result.GetLayout().banm() == 0 ? RenderMode.oeg : RenderMode.ogl);
        var placement = LayoutTargetResolver.ResolveTarget(result.GetMargins());

        // Each offset counts only when its fmun check is false; for example, a page width of 600
        // with grfs and grfo offsets of 50 and 30 gives a frame width of 520.
        var width = placement.get_PageSize().gewz();

        if (!placement.get_Offset().grfs().fmun())
        {
            width -= placement.get_Offset().grfs().fmuk();
        }

        if (!placement.get_Offset().grfo().fmun())
        {
            width -= placement.get_Offset().grfo().fmuk();
        }

        var height = placement.get_PageSize().gewx();

        if (!placement.get_Offset().grfm().fmun())
        {
            height -= placement.get_Offset().grfm().fmuk();
        }

        if (!placement.get_Offset().grfq().fmun())
        {
            height -= placement.get_Offset().grfq().fmuk();
        }

        options.__n616db445e36f8397baedefab(new Frame2(width, height));
        options.__nde0e97fa19e4644f857e424c(result.__ncfbbee35ed8f0cebb98cd5e7());
        options.__ne56ab8ad99b858c375c0d94a(result.get_Height());
    }

    /// <summary>
    /// Writes back the four values saved by the constructor, undoing each option change it made.
    /// </summary>
    public void Dispose()
    {
        options.SetPaper(savedPaper);
        options.__n616db445e36f8397baedefab(savedFrame);
        options.__nde0e97fa19e4644f857e424c(savedWidth);
        options.__ne56ab8ad99b858c375c0d94a(savedHeight);
    }
}
