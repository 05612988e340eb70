/*
 * Fills PageProps cells from the current source one page property at a time, selected by element
 * name. SetPageProperty dispatches a name through a switch, and WriteAllProperties registers the
 * same fourteen names against the same methods with GetOptions(), so both lists must change
 * together. Plain cells go to ApplyValue; the five enum cells first pass their Ufe to
 * ApplyFormulaError, then take an integer read from "val", cast to their enum.
 */
using Aspose.Diagram;

internal sealed class PageSheetWriter
    : ProcessorBase
{
    private PageProps pageProps;

    /// <summary>
    /// The base receives data.aerm() and the document; pageProps is the object every write method
    /// fills.
    /// </summary>
    public PageSheetWriter(PageProps data, DisposableBase document)
        : base(data.aerm(), document)
    {
        pageProps = data;
    }

    /// <summary>
    /// Names are matched exactly and case-sensitively; any name outside the fourteen cases is
    /// ignored without error.
    /// </summary>
    public void SetPageProperty(string val)
    {
        switch (val)
        {
            case "PageWidth":
                {
                    WritePageWidth();
                    break;
                }
            case "PageHeight":
                {
                    WritePageHeight();
                    break;
                }
            case "ShdwOffsetX":
                {
                    // Element names ShdwOffsetX and ShdwOffsetY map to methods spelled
                    // WriteShadowOffsetX and WriteShadowOffsetY.
                    WriteShadowOffsetX();
                    break;
                }
            case "ShdwOffsetY":
                {
                    WriteShadowOffsetY();
                    break;
                }
            case "PageScale":
                {
                    WritePageScale();
                    break;
                }
            case "DrawingScale":
                {
                    WriteDrawingScale();
                    break;
                }
            case "DrawingSizeType":
                {
                    WriteDrawingSizeType();
                    break;
                }
            case "DrawingScaleType":
                {
                    WriteDrawingScaleType();
                    break;
                }
            case "InhibitSnap":
                {
                    WriteInhibitSnap();
                    break;
                }
            case "UIVisibility":
                {
                    WriteUIVisibility();
                    break;
                }
            case "ShdwType":
                {
                    WriteShdwType();
                    break;
                }
            case "ShdwObliqueAngle":
                {
                    WriteShdwObliqueAngle();
                    break;
                }
            case "ShdwScaleFactor":
                {
                    WriteShdwScaleFactor();
                    break;
                }
            case "DrawingResizeType":
                {
                    WriteDrawingResizeType();
                    break;
                }
        }
    }

    /// <summary>
    /// Each name gets a one-element MethodInvoker array; nameof keeps the strings in step if a
    /// method is renamed, but a new property still needs its own line here and in the switch.
    /// </summary>
    protected void WriteAllProperties()
    {
        GetOptions().Register(
            "PageWidth", new MethodInvoker[] { new MethodInvoker(this, nameof(WritePageWidth)) });
        GetOptions().Register(
            "PageHeight", new MethodInvoker[] { new MethodInvoker(this, nameof(WritePageHeight)) });
        GetOptions().Register(
            "ShdwOffsetX", new MethodInvoker[] { new MethodInvoker(this, nameof(WriteShadowOffsetX)) });
        GetOptions().Register(
            "ShdwOffsetY", new MethodInvoker[] { new MethodInvoker(this, nameof(WriteShadowOffsetY)) });
        GetOptions().Register(
            "PageScale", new MethodInvoker[] { new MethodInvoker(this, nameof(WritePageScale)) });
        GetOptions().Register(
            "DrawingScale", new MethodInvoker[] { new MethodInvoker(this, nameof(WriteDrawingScale)) });
        GetOptions().Register(
            "DrawingSizeType", new MethodInvoker[] { new MethodInvoker(this, nameof(WriteDrawingSizeType)) });
        GetOptions().Register(
            "DrawingScaleType", new MethodInvoker[] { new MethodInvoker(this, nameof(WriteDrawingScaleType)) });
        GetOptions().Register(
            "InhibitSnap", new MethodInvoker[] { new MethodInvoker(this, nameof(WriteInhibitSnap)) });
        GetOptions().Register(
            "UIVisibility", new MethodInvoker[] { new MethodInvoker(this, nameof(WriteUIVisibility)) });
        GetOptions().Register(
            "ShdwType", new MethodInvoker[] { new MethodInvoker(this, nameof(WriteShdwType)) });
        GetOptions().Register(
            "ShdwObliqueAngle", new MethodInvoker[] { new MethodInvoker(this, nameof(WriteShdwObliqueAngle)) });
        GetOptions().Register(
            "ShdwScaleFactor", new MethodInvoker[] { new MethodInvoker(this, nameof(WriteShdwScaleFactor)) });
        GetOptions().Register(
            "DrawingResizeType", new MethodInvoker[] { new MethodInvoker(this, nameof(WriteDrawingResizeType)) });
    }

    public void WritePageWidth()
    {
        // The cell object itself is passed; the same one-line form serves PageHeight, both shadow
        // offsets, both scales, InhibitSnap, ShdwObliqueAngle and ShdwScaleFactor.
        ApplyValue(pageProps.PageWidth);
    }

    public void WritePageHeight()
    {
        ApplyValue(pageProps.PageHeight);
    }

    public void WriteShadowOffsetX()
    {
        ApplyValue(pageProps.ShdwOffsetX);
    }

    public void WriteShadowOffsetY()
    {
        ApplyValue(pageProps.ShdwOffsetY);
    }

    public void WritePageScale()
    {
        ApplyValue(pageProps.PageScale);
    }

    public void WriteDrawingScale()
    {
        ApplyValue(pageProps.DrawingScale);
    }

    public void WriteDrawingSizeType()
    {
        // The Ufe goes to ApplyFormulaError before Value is set; all five enum methods keep this
        // order.
        ApplyFormulaError(pageProps.DrawingSizeType.Ufe);
        // -2147483648 is int.MinValue, passed as the second argument with "val"; a C# cast to an
        // enum keeps any integer, so a number with no named member is stored as is.
        pageProps.DrawingSizeType.Value = (DrawingSizeTypeValue)GetSource().dsr(
            "val", -2147483648); // 0x80000000
    }

    public void WriteDrawingScaleType()
    {
        // Same steps as DrawingSizeType, applied to the DrawingScaleType cell and enum.
        ApplyFormulaError(pageProps.DrawingScaleType.Ufe);
        pageProps.DrawingScaleType.Value = (DrawingScaleTypeValue)GetSource().dsr(
            "val", -2147483648); // 0x80000000
    }

    public void WriteInhibitSnap()
    {
        // InhibitSnap uses ApplyValue rather than the formula-then-enum steps, so it is not one of
        // the five enum cells.
        ApplyValue(pageProps.InhibitSnap);
    }

    public void WriteUIVisibility()
    {
        ApplyFormulaError(pageProps.UIVisibility.Ufe);
        // UIVisibility follows the same formula-then-value sequence with its own enum.
        pageProps.UIVisibility.Value = (UIVisibilityValue)GetSource().dsr(
            "val", -2147483648); // 0x80000000
    }

    public void WriteShdwType()
    {
        ApplyFormulaError(pageProps.ShdwType.Ufe);
        // ShdwType likewise stores the cast result of the "val" read.
        pageProps.ShdwType.Value = (ShdwTypeValue)GetSource().dsr(
            "val", -2147483648); // 0x80000000
    }

    public void WriteShdwObliqueAngle()
    {
        ApplyValue(pageProps.ShdwObliqueAngle);
    }

    public void WriteShdwScaleFactor()
    {
        ApplyValue(pageProps.ShdwScaleFactor);
    }

    public void WriteDrawingResizeType()
    {
        ApplyFormulaError(pageProps.DrawingResizeType.Ufe);
        // Last of the enum cells, handled like the other four.
        pageProps.DrawingResizeType.Value = (DrawingResizeTypeValue)GetSource().dsr(
            "val", -2147483648); // 0x80000000
    }
}
