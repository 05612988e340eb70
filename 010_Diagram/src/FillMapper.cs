/// <summary>
/// Reads attribute strings from the source through dsr and writes parsed values into a
/// ShapeLayout2. OnProcess applies each single attribute only when it is non-empty, except the
/// visibility flag, which it always sets. OnEnd walks the child tokens and sends "ClrMod",
/// "ClrVariation" and "ThemeClr" to EditValue, ReadColor and ReadOpacity. ReadColor first sets a
/// colour from a hex name, then replaces its alpha from nested ThemeClr children, so the alpha step
/// depends on the colour already being set.
/// </summary>
internal sealed class FillMapper : ProcessorBase
{
    public FillMapper(ShapeLayout2 layout, DisposableBase parent) : base(
        layout.GetRootLayout(), parent)
    {
        this.layout = layout;
    }

    protected override void OnProcess()
    {
        // The default passed is string.Empty; the null-or-empty test leaves the layout field
        // unchanged when nothing usable comes back.
        string text = this.GetSource().dsr("Red", string.Empty);
        if (text != null && text.Length != 0)
        {
            this.layout.height = ValueFormatter.ParseIntStrict(text);
        }
        string text2 = this.GetSource().dsr("Green", string.Empty);
        if (text2 != null && text2.Length != 0)
        {
            this.layout.width = ValueFormatter.ParseIntStrict(text2);
        }
        string text3 = this.GetSource().dsr("Blue", string.Empty);
        if (text3 != null && text3.Length != 0)
        {
            this.layout.pinX = ValueFormatter.ParseIntStrict(text3);
        }
        string text4 = this.GetSource().dsr("Color", string.Empty);
        if (text4 != null && text4.Length != 0)
        {
            this.layout.SetAlignment(DiagramHelpers.AlignmentFromName(text4));
        }
        // Set on every call: true unless the value is exactly "none" (a case-sensitive match), so
        // an absent attribute yields visible.
        this.layout.SetVisible(this.GetSource().dsr("ColorMod", string.Empty) != "none");
        string text5 = this.GetSource().dsr("LumMod", string.Empty);
        if (text5 != null && text5.Length != 0)
        {
            this.layout.SetLocPinX(ValueFormatter.ParseIntStrict(text5));
        }
        string text6 = this.GetSource().dsr("LumOff", string.Empty);
        if (text6 != null && text6.Length != 0)
        {
            this.layout.SetLocPinY(ValueFormatter.ParseIntStrict(text6));
        }
        string text7 = this.GetSource().dsr("Alpha", string.Empty);
        if (text7 != null && text7.Length != 0)
        {
            // The pattern is unanchored, so IsMatch succeeds if a digit, '.', '-' or '%' appears
            // anywhere. Trim removes only leading and trailing '%', and double.Parse throws on any
            // other leftover text. Example: "50%" becomes 50, which is stored as 0.5.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("([%0-9.-]+)");
            if (regex.IsMatch(text7))
            {
                this.layout.SetRotation(double.Parse(text7.Trim(new char[]
                {
                    '%'
                }), System.Globalization.CultureInfo.InvariantCulture) / 100.0);
            }
        }
        string text8 = this.GetSource().dsr("Transparency", string.Empty);
        if (text8 != null && text8.Length != 0)
        {
            System.Text.RegularExpressions.Regex regex2 = new System.Text.RegularExpressions.Regex("([%0-9.-]+)");
            if (regex2.IsMatch(text8))
            {
                // This parse uses the current culture, unlike the invariant-culture parse used for
                // Alpha, so the decimal separator depends on the thread's culture.
                this.layout.SetScale(double.Parse(text8.Trim(new char[]
                {
                    '%'
                })) / 100.0);
            }
        }
    }

    protected override void OnEnd()
    {
        TokenReader token = new TokenReader();
        token.ooh(string.Empty);
        // Loops while dsr advances the token inside the owner's wom() scope; tokens matching none
        // of the three names are passed over.
        while (this.source.dsr(token, this.GetOwner().wom()))
        {
            if (token.ooh() == "ClrMod")
            {
                this.EditValue();
            }
            else if (token.ooh() == "ClrVariation")
            {
                this.ReadColor();
            }
            else if (token.ooh() == "ThemeClr")
            {
                this.ReadOpacity();
            }
        }
    }

    /// <summary>
    /// Registers one MethodInvoker per element name through GetOptions(); each invoker names a
    /// method of this object by a string.
    /// </summary>
    protected void RegisterHandlers()
    {
        this.GetOptions().Register("ClrMod", new MethodInvoker[]
        {
            new MethodInvoker(this, "Mod")
        });
        this.GetOptions().Register("ClrVariation", new MethodInvoker[]
        {
            new MethodInvoker(this, "Color")
        });
        this.GetOptions().Register("ThemeClr", new MethodInvoker[]
        {
            new MethodInvoker(this, "Name")
        });
    }

    public void EditValue()
    {
        // Delegates the element to a SheetNodeHandler built over the layout's sheet and the same
        // source, and runs it at once.
        new SheetNodeHandler(this.layout.GetLayout(), this.GetSource()).Run();
    }

    public void ReadColor()
    {
        string text = this.GetSource().dsr("Name", string.Empty);
        if (text.Length > 0)
        {
            // The "ff" prefix supplies the leading alpha digits in front of the name's colour
            // digits before parsing.
            this.layout.SetFillColor(DiagramValueConverter.ParseHtmlColor("ff" + text));
        }
        TokenReader token = new TokenReader();
        token.ooh(string.Empty);
        // Scoped to "ClrVariation", so only children of the current element are visited.
        while (this.source.dsr(token, "ClrVariation"))
        {
            if (token.ooh() == "ThemeClr")
            {
                string text2 = this.GetSource().dsr("Name", string.Empty);
                if (text2.Length > 0)
                {
                    // The value is in hundred-thousandths. Example: 50000 gives 0.5, and (int)(0.5
                    // × 255) = 127 becomes the new alpha, while Color.FromArgb keeps the red,
                    // green and blue of the current fill colour.
                    double num = (double)ValueFormatter.ParseIntStrict(text2) / 100000.0;
                    this.layout.SetFillColor(System.Drawing.Color.FromArgb((int)(num * 255.0), this.layout.GetFillColor()));
                }
            }
        }
    }

    public void ReadOpacity()
    {
        string text = this.GetSource().dsr("Name", string.Empty);
        if (text.Length > 0)
        {
            // A non-empty Name is parsed as an integer and stored as the layout's group id; an
            // empty one changes nothing.
            this.layout.SetGroupId(ValueFormatter.ParseIntStrict(text));
        }
    }

    private ShapeLayout2 layout;
}
