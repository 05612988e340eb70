/// <summary>
/// Fills a HeaderFooter from a token source. OnBegin registers nine option keys, each with one
/// MethodInvoker naming a member of this binder. OnEnd walks tokens from the owner's reader and
/// maps each token name through a shared nine-entry table to an index. A switch then runs one of
/// nine setters: two margins, six header/footer text parts, or the font. OnProcess parses the color
/// separately. The nine keys in OnBegin and in the table are the same strings in the same order.
/// </summary>
sealed class HeaderFooterBinder : ProcessorBase
{
    Aspose.Diagram.HeaderFooter headerFooter;
    
    /// <summary>
    /// The base is built from item.adzd() and the owner; the item is kept for every setter below.
    /// </summary>
    public HeaderFooterBinder(Aspose.Diagram.HeaderFooter item, DisposableBase owner) : base(item.adzd(), owner)
    {
        headerFooter = item;
    }
    
    protected override void OnEnd()
    {
        TokenReader reader = new TokenReader();
        // The reader gets an empty string through ooh before looping. The loop runs while
        // ReaderHelper.dsr(reader, GetOwner().wom()) returns true.
        reader.ooh(string.Empty);
        while (ReaderHelper.dsr(reader, GetOwner().wom()))
        {
            string name;
            // A null name skips dispatch and the loop moves on to the next token.
            if ((name = reader.ooh()) != null)
            {
                // The table is built only on first need and cached in the static
                // LookupTables.abye. Later calls, from this or any other instance, reuse it.
                if (LookupTables.abye == null)
                {
                    // Capacity 9 matches the nine entries added below.
                    System.Collections.Generic.Dictionary<string, int> table = new System.Collections.Generic.Dictionary<string, int>(9);
                    // Index order fixes the dispatch: index 0 runs SetHeaderMargin, 1
                    // SetFooterMargin, 2–4 the header parts, 5–7 the footer parts, and 8
                    // ApplyFontSettings.
                    table.Add(StringTable.GetString2(-231472914), 0);
                    table.Add(StringTable.GetString2(-231472903), 1);
                    table.Add(StringTable.GetString2(-231472956), 2);
                    table.Add(StringTable.GetString2(-231472939), 3);
                    table.Add(StringTable.GetString2(-231472992), 4);
                    table.Add(StringTable.GetString2(-231472974), 5);
                    table.Add(StringTable.GetString2(-231473021), 6);
                    table.Add(StringTable.GetString2(-231456914), 7);
                    table.Add(StringTable.GetString2(-231473145), 8);
                    LookupTables.abye = table;
                }
                int index;
                // Names absent from the table are ignored without error.
                if (LookupTables.abye.TryGetValue(name, out index))
                {
                    switch (index)
                    {
                        case 0:
                            {
                                SetHeaderMargin();
                                // Each case runs one setter, then continue returns to the while
                                // condition for the next token.
                                continue;
                            }
                        case 1:
                            {
                                SetFooterMargin();
                                continue;
                            }
                        case 2:
                            {
                                SetHeaderLeft();
                                continue;
                            }
                        case 3:
                            {
                                SetHeaderCenter();
                                continue;
                            }
                        case 4:
                            {
                                SetHeaderRight();
                                continue;
                            }
                        case 5:
                            {
                                SetFooterLeft();
                                continue;
                            }
                        case 6:
                            {
                                SetFooterCenter();
                                continue;
                            }
                        case 7:
                            {
                                SetFooterRight();
                                continue;
                            }
                        case 8:
                            {
                                ApplyFontSettings();
                                continue;
                            }
                    }
                }
            }
        }
    }

    protected override void OnBegin()
    {
        // Each key gets a one-element MethodInvoker array. The nine keys follow the order used in
        // OnEnd's table.
        GetOptions().Register(StringTable.GetString2(-231472914), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231456904)) });
        GetOptions().Register(StringTable.GetString2(-231472903), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231456953)) });
        GetOptions().Register(StringTable.GetString2(-231472956), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231456978)) });
        GetOptions().Register(StringTable.GetString2(-231472939), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231456965)) });
        GetOptions().Register(StringTable.GetString2(-231472992), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457022)) });
        GetOptions().Register(StringTable.GetString2(-231472974), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231456792)) });
        GetOptions().Register(StringTable.GetString2(-231473021), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231456779)) });
        GetOptions().Register(StringTable.GetString2(-231456914), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231456804)) });
        GetOptions().Register(StringTable.GetString2(-231473145), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231456854)) });
    }
    
    protected override void OnProcess()
    {
        // The color is read from the source under its key with a second string argument, then
        // parsed as an HTML color.
        headerFooter.HeaderFooterColor = DiagramValueConverter.ParseHtmlColor(GetSource().dsr(StringTable.GetString2(-231456883), StringTable.GetString2(-231423664)));
    }
    
    public void SetHeaderMargin()
    {
        // The unit is read first, with the current unit formatted through FormatMeasureConst as
        // the second argument and parsed back. The numeric value is then taken from dsz().
        headerFooter.HeaderMargin.Unit = DiagramValueConverter.ParseMeasureConst(GetSource().dsr(StringTable.GetString2(-231456875), DiagramValueConverter.FormatMeasureConst(headerFooter.HeaderMargin.Unit)
            ));
        headerFooter.HeaderMargin.Value = GetSource().dsz();
    }
    
    public void SetFooterMargin()
    {
        // Same key and steps as SetHeaderMargin, applied to FooterMargin.
        headerFooter.FooterMargin.Unit = DiagramValueConverter.ParseMeasureConst(GetSource().dsr(StringTable.GetString2(-231456875), DiagramValueConverter.FormatMeasureConst(headerFooter.FooterMargin.Unit)
            ));
        headerFooter.FooterMargin.Value = GetSource().dsz();
    }
    
    public void SetHeaderLeft()
    {
        // Each of the six text setters replaces its part with one dsu() result and keeps no
        // earlier value.
        headerFooter.HeaderLeft = GetSource().dsu();
    }
    
    public void SetHeaderCenter()
    {
        headerFooter.HeaderCenter = GetSource().dsu();
    }
    
    public void SetHeaderRight()
    {
        headerFooter.HeaderRight = GetSource().dsu();
    }
    
    public void SetFooterLeft()
    {
        headerFooter.FooterLeft = GetSource().dsu();
    }
    
    public void SetFooterCenter()
    {
        headerFooter.FooterCenter = GetSource().dsu();
    }
    
    public void SetFooterRight()
    {
        headerFooter.FooterRight = GetSource().dsu();
    }
    
    public void ApplyFontSettings()
    {
        // The font object is fetched once. Its fourteen properties are then each reassigned
        // through dsr, with their own key and the property's current value as the second argument.
        Aspose.Diagram.HeaderFooterFont font = headerFooter.HeaderFooterFont;
        font.Height = GetSource().dsr(StringTable.GetString2(-231455389), font.Height);
        font.Width = GetSource().dsr(StringTable.GetString2(-231455377), font.Width);
        font.Escapement = GetSource().dsr(StringTable.GetString2(-231457176), font.Escapement);
        font.Orientation = GetSource().dsr(StringTable.GetString2(-231457159), font.Orientation);
        font.Weight = GetSource().dsr(StringTable.GetString2(-231457205), font.Weight);
        font.Italic = GetSource().dsr(StringTable.GetString2(-231457192), font.Italic);
        font.Underline = GetSource().dsr(StringTable.GetString2(-231457235), font.Underline);
        font.StrikeOut = GetSource().dsr(StringTable.GetString2(-231457219), font.StrikeOut);
        font.CharSet = GetSource().dsr(StringTable.GetString2(-231457267), font.CharSet);
        font.OutPrecision = GetSource().dsr(StringTable.GetString2(-231457277), font.OutPrecision);
        font.ClipPrecision = GetSource().dsr(StringTable.GetString2(-231457042), font.ClipPrecision);
        font.Quality = GetSource().dsr(StringTable.GetString2(-231457030), font.Quality);
        font.PitchAndFamily = GetSource().dsr(StringTable.GetString2(-231457080), font.PitchAndFamily);
        font.FaceName = GetSource().dsr(StringTable.GetString2(-231436974), font.FaceName);
    }
}
