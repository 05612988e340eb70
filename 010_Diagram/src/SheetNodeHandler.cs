/// <summary>
/// Xml reconciler for fill
/// </summary>
internal sealed class SheetNodeHandler : ProcessorBase
{
    /// <summary>
    /// Target that receives the fill style, the four margins and the gap.
    /// </summary>
    private readonly LayoutBox box;

    /// <summary>
    /// Initializes a new instance of the handler.
    /// </summary>
    /// <param name="filler">the layout box</param>
    public SheetNodeHandler(LayoutBox filler, DisposableBase nf)
        : base(filler.GetParent(), nf)
    {
        // The base class works on the box's parent, while the values are written to the box
        // itself.
        box = filler;
    }

    /// <summary>
    /// Applies the fill style read from the source.
    /// </summary>
    protected override void OnProcess()
    {
        // Every method here reads this same attribute from the source, with an empty-string
        // default.
        var pattern = GetSource().dsr(StringTable.GetString2(-231446462), string.Empty);
        box.SetFillStyle(ParseColorKind(pattern));
    }

    /// <summary>
    /// Dispatches each token to its handler.
    /// </summary>
    protected override void OnEnd()
    {
        var rdr = new TokenReader();
        rdr.ooh(string.Empty);
        // Each token name is compared with five names and unmatched names are ignored. FillForegnd
        // sets the left margin, FillBkgnd the top, FillBkgndTrans the right, FillForegndTrans the
        // bottom and FillPattern the gap.
        while (ReaderHelper.dsr(rdr, GetOwner().wom()))
            if (rdr.ooh() == "FillForegnd")
                ApplyFirstValue();
            else if (rdr.ooh() == "FillBkgnd")
                ApplySecondValue();
            else if (rdr.ooh() == "FillBkgndTrans")
                ApplyThirdValue();
            else if (rdr.ooh() == "FillForegndTrans")
                ApplyFourthValue();
            else if (rdr.ooh() == "FillPattern")
                ApplyFifthValue();
    }

    /// <summary>
    /// Registers the same name-to-method pairs that OnEnd dispatches, so both paths call the same
    /// method for a given name.
    /// </summary>
    protected void RegisterHandlers()
    {
        GetOptions().Register("FillForegnd", new MethodInvoker[] { new MethodInvoker(this, nameof(ApplyFirstValue)) });
        GetOptions().Register("FillBkgnd", new MethodInvoker[] { new MethodInvoker(this, nameof(ApplySecondValue)) });
        GetOptions().Register("FillForegndTrans", new MethodInvoker[] { new MethodInvoker(this, nameof(ApplyFourthValue)) });
        GetOptions().Register("FillBkgndTrans", new MethodInvoker[] { new MethodInvoker(this, nameof(ApplyThirdValue)) });
        GetOptions().Register("FillPattern", new MethodInvoker[] { new MethodInvoker(this, nameof(ApplyFifthValue)) });
    }

    /// <summary>
    /// Do reconcile fill foreground.
    /// </summary>
    public void ApplyFirstValue()
    {
        var text = GetSource().dsr(StringTable.GetString2(-231446462), string.Empty);
        // Null or empty text leaves the margin unchanged; otherwise the text is parsed as an
        // integer.
        if (text != null && text.Length > 0)
            box.SetLeftMargin(ValueFormatter.ParseIntStrict(text));
    }

    /// <summary>
    /// Do reconcile fill background.
    /// </summary>
    public void ApplySecondValue()
    {
        var text = GetSource().dsr(StringTable.GetString2(-231446462), string.Empty);
        if (text != null && text.Length > 0)
            box.SetTopMargin(ValueFormatter.ParseIntStrict(text));
    }

    /// <summary>
    /// Do reconcile fill background transparency.
    /// </summary>
    public void ApplyThirdValue()
    {
        var text = GetSource().dsr(StringTable.GetString2(-231446462), string.Empty);
        // Same guard as the other setters: an empty attribute changes nothing.
        if (text != null && text.Length > 0)
            box.SetRightMargin(ValueFormatter.ParseIntStrict(text));
    }

    /// <summary>
    /// Do reconcile fill foreground transparency.
    /// </summary>
    public void ApplyFourthValue()
    {
        var text = GetSource().dsr(StringTable.GetString2(-231446462), string.Empty);
        if (text != null && text.Length > 0)
            box.SetBottomMargin(ValueFormatter.ParseIntStrict(text));
    }

    /// <summary>
    /// Do reconcile fill pattern.
    /// </summary>
    public void ApplyFifthValue()
    {
        var text = GetSource().dsr(StringTable.GetString2(-231446462), string.Empty);
        // An empty attribute leaves the gap unchanged.
        if (text != null && text.Length > 0)
            box.SetGap(ValueFormatter.ParseIntStrict(text));
    }

    /// <summary>
    /// Maps "0" through "15" to kinds one higher, so "7" gives kind 8. Any other text, such as "",
    /// "16" or " 3", gives kind 0.
    /// </summary>
    private ColorKind ParseColorKind(string text)
    {
        switch (text)
        {
            case "0":
                return (ColorKind)1;
            case "1":
                return (ColorKind)2;
            case "2":
                return (ColorKind)3;
            case "3":
                return (ColorKind)4;
            case "4":
                return (ColorKind)5;
            case "5":
                return (ColorKind)6;
            case "6":
                return (ColorKind)7;
            case "7":
                return (ColorKind)8;
            case "8":
                return (ColorKind)9;
            case "9":
                return (ColorKind)10;
            case "10":
                return (ColorKind)11;
            case "11":
                return (ColorKind)12;
            case "12":
                return (ColorKind)13;
            case "13":
                return (ColorKind)14;
            case "14":
                return (ColorKind)15;
            case "15":
                return (ColorKind)16;
        }
        return (ColorKind)0;
    }
}
