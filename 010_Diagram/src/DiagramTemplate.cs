/*
 * Builds a new diagram document from scratch with Aspose.Diagram and provides helpers for adding
 * pages, shapes and gradient approximations to it. InitializeDocument is the entry point. It names
 * the document sheet and sets the version, then in a fixed order adds five linked style sheets,
 * fills the color table, registers fonts and appends one page. The shape builders depend on that
 * setup: they use style sheet 0 for text, line and fill, and they look fonts up by name, falling
 * back to one of the names AddFonts registered. Most colors, font names and cell formulas come
 * from StringTable.GetString2 lookups by integer key rather than inline strings, and all methods
 * are static, sharing no state beyond the objects passed in.
 */
using Aspose.Diagram;

/// <summary>
/// The class has no fields, so every method works only on the Diagram, Page, Fill, Line or
/// collection it is given.
/// </summary>
internal sealed class DiagramTemplate : object
{
    
    /// <summary>
    /// The constructor is empty and every member is static, so an instance carries nothing and
    /// callers use the type name directly.
    /// </summary>
    public DiagramTemplate()
    {
    }
    
    /// <summary>
    /// Prepares a fresh Diagram for use. AddStyleSheets must run before anything that relies on
    /// style sheet positions 0 to 4, and fonts must be registered before the shape builders run.
    /// Calling this on a diagram that already holds sheets, colors, fonts or pages appends another
    /// set rather than replacing the old one. The linking step then rewires whatever sheets already
    /// sit at positions 0 to 4.
    /// </summary>
    public static void InitializeDocument(Diagram dia)
    {
    
        // NameU and Name get the same literal, so the universal and local names of the document
        // sheet agree.
        dia.DocumentSheet.NameU = "Document";
        dia.DocumentSheet.Name = "Document";
        dia.Version = "16.0";
        
        // Adds Normal, None, No Style, No Text and Verification in that order, then links them. On
        // an empty collection this places them at positions 0 through 4.
        DiagramTemplate.AddStyleSheets(dia);

        // Each color entry's IX is the value the collection's Add returns, so the order of the
        // palette array decides the indices.
        DiagramTemplate.AddColorEntries(dia.Colors);

        // CreateRectangleShape and CreateTextShape look their font up by name in dia.Fonts. They
        // fall back to the fixed value 1 only when neither name is found, so fonts should be
        // registered before those builders are called.
        DiagramTemplate.AddFonts(dia);

        // The page is appended last, and its ID, and hence its name, comes from what dia.Pages.Add
        // returns.
        DiagramTemplate.AddDefaultPage(dia);

        return;
    }
    
    /// <summary>
    /// Approximates a GradientFill on an ordinary Fill. It picks a FillPattern number from the
    /// gradient direction and copies the first two stop colors into the foreground and background.
    /// It writes only FillPattern, FillForegnd and FillBkgnd, so every other fill cell keeps its
    /// value.
    /// </summary>
    public static void ApplyGradientFill(Fill fill, GradientFill gfill)
    {
        //If gradient is not enabled and gradient filldir is not defined then return.
        if ((gfill.GradientEnabled.Value == BOOL.False) && (gfill.GradientDir.IsDefault))
        {
            // The fill is left untouched only when both conditions hold. A gradient that is
            // disabled but has a direction set, or enabled with a default direction, still goes on
            // to change the fill.
            return;
        }
        
        // The raw direction value is cast to GradientFillDir. An enum cast in C# never fails, so a
        // number outside the named members simply lands in the default branch.
        switch ((GradientFillDir)gfill.GradientDir.Value)
        {
            // Linear is the only direction that gets pattern 28. RadialFromCenter and every other
            // value share pattern 40, so the default branch gives the same result as the radial
            // one.
            case GradientFillDir.Linear:
            fill.FillPattern.Value = 28;
            break;
            
            case GradientFillDir.RadialFromCenter:
            fill.FillPattern.Value = 40;
            break;
            
            default:
            fill.FillPattern.Value = 40;
            break;
        }
        
        // With fewer than two stops the colors stay as they were, although FillPattern has already
        // been changed above. With more than two, only stops 0 and 1 are read: stops A, B, C give
        // foreground A and background B, and C is ignored.
        if (gfill.GradientStops.Count >= 2)
        {
            fill.FillForegnd.Value = gfill.GradientStops[0].Color.Value;
            fill.FillBkgnd.Value = gfill.GradientStops[1].Color.Value;
        }
        return;
    }
    
    /// <summary>
    /// Line counterpart of ApplyGradientFill. It has no early exit for a disabled gradient, so
    /// LinePattern is set whenever it runs. All three switch branches assign Solid, so the
    /// direction never changes the result.
    /// </summary>
    public static void ApplyGradientLine(Line line, GradientFill gfill)
    {
        switch ((GradientFillDir)gfill.GradientDir.Value)
        {
            case GradientFillDir.Linear:
            line.LinePattern.Value = LinePatternValue.Solid;
            break;
            
            case GradientFillDir.RadialFromCenter:
            line.LinePattern.Value = LinePatternValue.Solid;
            break;
            
            default:
            line.LinePattern.Value = LinePatternValue.Solid;
            break;
        }
        
        // Only the first stop's color is copied into LineColor, yet the check still asks for two
        // stops. A gradient with exactly one stop therefore leaves the line color unchanged while
        // the pattern is still made solid.
        if (gfill.GradientStops.Count >= 2)
        {
            line.LineColor.Value = gfill.GradientStops[0].Color.Value;
        }
        return;
    }
    
    /// <summary>
    /// LinkStyleSheets addresses sheets by position, so the five Add calls must keep this order.
    /// Inserting another sheet before them, or reordering these calls, changes which sheet each
    /// link points to.
    /// </summary>
    private static void AddStyleSheets(Diagram dia)
    {
        
        // Normal goes first and ends up at position 0, which LinkStyleSheets makes the parent of
        // No Text.
        DiagramTemplate.AddNormalStyle(dia);

        DiagramTemplate.AddNoneStyle(dia);
        
        DiagramTemplate.AddNoStyleStyle(dia);

        DiagramTemplate.AddNoTextStyle(dia);

        DiagramTemplate.AddVerificationStyle(dia);

        DiagramTemplate.LinkStyleSheets(dia);

        return;
    }
    
    /// <summary>
    /// Builds the Normal sheet. It gives explicit values to events, group, image, layout, misc,
    /// page layout, print, protection, ruler and grid, line, fill and text block, and adds one
    /// character row and one paragraph row. Through the links set later, it is the sheet the other
    /// four reach via No Text.
    /// </summary>
    private static void AddNormalStyle(Diagram dia)
    {
        // The sheet is built detached and joins dia.StyleSheets only at the final Add, so its ID
        // is not known until then.
        StyleSheet style1 = new StyleSheet(dia.StyleSheets.GetMemberType());
        
        
        style1.Name = "Normal";
        style1.NameU = "Normal";
        
        
        // All three Enable flags are true, so this sheet can serve as a fill, line and text style
        // alike.
        style1.StyleProp.EnableFillProps.Value = BOOL.True;
        style1.StyleProp.EnableLineProps.Value = BOOL.True;
        style1.StyleProp.EnableTextProps.Value = BOOL.True;            
        
        // Each event cell gets value 0 plus a formula from one string-table entry, key -231421910.
        // Verification reuses that key on its two trigger cells.
        style1.Event.EventDblClick.Value = 0;
        style1.Event.EventDblClick.Ufe.F = StringTable.GetString2(-231421910);
        style1.Event.EventDrop.Value = 0;
        style1.Event.EventDrop.Ufe.F = StringTable.GetString2(-231421910);
        style1.Event.EventMultiDrop.Value = 0;
        style1.Event.EventMultiDrop.Ufe.F = StringTable.GetString2(-231421910);
        style1.Event.EventXFMod.Value = 0;
        style1.Event.EventXFMod.Ufe.F = StringTable.GetString2(-231421910);
        style1.Event.TheData.Value = 0;
        style1.Event.TheData.Ufe.F = StringTable.GetString2(-231421910);
        style1.Event.TheText.Value = 0;
        style1.Event.TheText.Ufe.F = StringTable.GetString2(-231421910);
        
        style1.Group.DisplayMode.Value = DisplayModeValue.DisplaysShapeFrontMemberShapes;
        style1.Group.IsSnapTarget.Value = BOOL.True;
        style1.Group.IsTextEditTarget.Value = BOOL.True;
        style1.Group.SelectMode.Value = SelectModeValue.GroupShapeFirst;
        
        style1.Image.Blur.Value = 0;
        style1.Image.Brightness.Value = 0.5;
        style1.Image.Contrast.Value = 0.5;
        style1.Image.Denoise.Value = 0;
        style1.Image.Gamma.Value = 1;
        style1.Image.Sharpen.Value = 0;
        style1.Image.Transparency.Value = 0;
        
        // The layout cells mostly defer to the page through PageDefault and UsePageDefault values.
        // Verification repeats the same values and adds the shared formula to each.
        style1.Layout.ConFixedCode.Value = ConFixedCodeValue.RerouteFreely;
        style1.Layout.ConLineJumpCode.Value = ConLineJumpCodeValue.PageDefault;
        style1.Layout.ConLineJumpDirX.Value = ConLineJumpDirXValue.PageDefault;
        style1.Layout.ConLineJumpDirY.Value = ConLineJumpDirYValue.PageDefault;
        style1.Layout.ConLineJumpStyle.Value = ConLineJumpStyleValue.PageDefault;
        style1.Layout.ConLineRouteExt.Value = ConLineRouteExtValue.PageDefault;
        style1.Layout.DisplayLevel.Value = 0;
        style1.Layout.ShapeFixedCode.Value = 0;
        style1.Layout.ShapePlaceFlip.Value = ShapePlaceFlipValue.UsePageDefault;
        style1.Layout.ShapePlaceStyle.Value = ShapePlaceStyleValue.PlaceDefault;
        style1.Layout.ShapePlowCode.Value = ShapePlowCodeValue.UsePageDefault;
        style1.Layout.ShapeRouteStyle.Value = ShapeRouteStyleValue.PageDefault;
        
        style1.Misc.BegTrigger.Value = 0;
        style1.Misc.Calendar.Value = CalendarValue.Western;
        style1.Misc.DropOnPageScale.Value = 1;
        style1.Misc.DynFeedback.Value = DynFeedbackValue.RemainStraight;
        style1.Misc.EndTrigger.Value = 0;
        style1.Misc.GlueType.Value = GlueTypeValue.AllowDynamicGlueForDynamicConnector;
        style1.Misc.LangID.Value = 1033;
        style1.Misc.ObjType.Value = ObjTypeValue.DrawingContext;
        style1.Misc.WalkPreference.Value = WalkPreferenceValue.SideToSideConnections;
        
        // The page layout spacings are decimal fractions of 25.4. For example, 0.2952755905511811
        // × 25.4 = 7.5, 0.19685039370078738 × 25.4 = 5 and 0.09842519685039369 × 25.4 = 2.5. Read
        // as inches, avenues, blocks and line gaps therefore measure 7.5, 5 and 2.5 millimetres.
        style1.PageLayout.AvenueSizeX.Value = 0.2952755905511811;
        style1.PageLayout.AvenueSizeY.Value = 0.2952755905511811;
        style1.PageLayout.BlockSizeX.Value = 0.19685039370078738;
        style1.PageLayout.BlockSizeY.Value = 0.19685039370078738;
        style1.PageLayout.LineAdjustFrom.Value = LineAdjustFromValue.UnrelatedLines;
        style1.PageLayout.LineAdjustTo.Value = LineAdjustToValue.RoutingStyleDefault;
        style1.PageLayout.LineJumpCode.Value = LineJumpCodeValue.HorizontalLines;
        style1.PageLayout.LineJumpFactorX.Value = 0.66666666666667;
        style1.PageLayout.LineJumpFactorY.Value = 0.66666666666667;
        style1.PageLayout.LineJumpStyle.Value = LineJumpStyleValue.Default;
        style1.PageLayout.LineRouteExt.Value = LineRouteExtValue.Default;
        style1.PageLayout.LineToLineX.Value = 0.09842519685039369;
        style1.PageLayout.LineToLineY.Value = 0.09842519685039369;
        style1.PageLayout.LineToNodeX.Value = 0.09842519685039369;
        style1.PageLayout.LineToNodeY.Value = 0.09842519685039369;
        style1.PageLayout.PageLineJumpDirX.Value = PageLineJumpDirXValue.DefaultUp;
        style1.PageLayout.PageLineJumpDirY.Value = PageLineJumpDirYValue.Defaultleft;
        style1.PageLayout.PlaceDepth.Value = PlaceDepthValue.PageDefault;
        style1.PageLayout.PlaceFlip.Value = PlaceFlipValue.DefaultNoFlip;
        style1.PageLayout.PlaceStyle.Value = PlaceStyleValue.DefaultRadial;
        style1.PageLayout.RouteStyle.Value = RouteStyleValue.DefaultRightAngle;
        
        // Print cells are reached through a GetPrintProps() call each time, not through a property
        // as on the page sheet. The PaperKind 9 and PaperSource 7 set here are the same values
        // AddDefaultPage writes to the page.
        style1.GetPrintProps().PageBottomMargin.Value = 0.25;
        style1.GetPrintProps().PageLeftMargin.Value = 0.25;
        style1.GetPrintProps().PageRightMargin.Value = 0.25;
        style1.GetPrintProps().PageTopMargin.Value = 0.25;
        style1.GetPrintProps().PagesX.Value = 1;
        style1.GetPrintProps().PagesY.Value = 1;
        style1.GetPrintProps().PaperKind.Value = 9;
        style1.GetPrintProps().PaperSource.Value = 7;
        style1.GetPrintProps().PrintPageOrientation.Value = PrintPageOrientationValue.Portrait;
        style1.GetPrintProps().ScaleX.Value = 1;
        style1.GetPrintProps().ScaleY.Value = 1;
        
        style1.Protection.LockBegin.Value = BOOL.False;
        style1.RulerGrid.XGridDensity.Value = GridDensityValue.Fine;
        style1.RulerGrid.XGridOrigin.Value = 0;
        style1.RulerGrid.XGridSpacing.Value = 0;
        style1.RulerGrid.XRulerDensity.Value = RulerDensityValue.Fine;
        style1.RulerGrid.XRulerOrigin.Value = 0;
        style1.RulerGrid.YGridDensity.Value = GridDensityValue.Fine;
        style1.RulerGrid.YGridOrigin.Value = 0;
        style1.RulerGrid.YGridSpacing.Value = 0;
        style1.RulerGrid.YRulerDensity.Value = RulerDensityValue.Fine;
        style1.RulerGrid.YRulerOrigin.Value = 0;
        
        // Normal, None and No Style all use key -231417702 for the line color, and the fill and
        // shadow colors below use the pair -231417702 and -231419467. Verification's line color
        // uses a different key.
        style1.Line.LineWeight.Value = 0.01;
        style1.Line.LineColor.Value = StringTable.GetString2(-231417702);   
        style1.Line.LinePattern.Value = LinePatternValue.Solid;
        style1.Line.Rounding.Value = 0;
        style1.Line.EndArrowSize.Value = ArrowSizeValue.Medium;
        style1.Line.BeginArrow.Value = 0;
        style1.Line.EndArrow.Value = 0;
        style1.Line.LineCap.Value = BOOL.Undefined;
        style1.Line.BeginArrowSize.Value = ArrowSizeValue.Medium;
        style1.Line.LineColorTrans.Value = 0;
        
        // The fill pair and the shadow pair use the two keys in opposite order: fill foreground
        // takes -231419467 while shadow foreground takes -231417702, and the reverse holds for the
        // backgrounds.
        style1.Fill.FillForegnd.Value = StringTable.GetString2(-231419467);    
        style1.Fill.FillBkgnd.Value = StringTable.GetString2(-231417702);
        style1.Fill.FillPattern.Value = 1;
        style1.Fill.ShdwForegnd.Value = StringTable.GetString2(-231417702);
        style1.Fill.ShdwBkgnd.Value = StringTable.GetString2(-231419467);
        style1.Fill.ShdwPattern.Value = 0;
        style1.Fill.FillForegndTrans.Value = 0;
        style1.Fill.FillBkgndTrans.Value = 0;
        style1.Fill.ShdwForegndTrans.Value = 0;
        style1.Fill.ShdwBkgndTrans.Value = 0;
        style1.Fill.ShapeShdwType.Value = ShapeShdwTypeValue.UsePage;
        style1.Fill.ShapeShdwOffsetX.Value = 0;
        style1.Fill.ShapeShdwOffsetY.Value = 0;
        style1.Fill.ShapeShdwObliqueAngle.Value = 0;
        style1.Fill.ShapeShdwScaleFactor.Value = 1;
        
        style1.TextBlock.LeftMargin.Value = 0;
        style1.TextBlock.RightMargin.Value = 0;
        style1.TextBlock.TopMargin.Value = 0;
        style1.TextBlock.BottomMargin.Value = 0;
        style1.TextBlock.VerticalAlign.Value = VerticalAlignValue.Middle;
        style1.TextBlock.TextBkgnd.Value = StringTable.GetString2(-231417702);
        // 0.5905511811023622 × 25.4 = 15, so the default tab stop is 15 mm when read as inches.
        // None and No Text write the same figure with one digit fewer.
        style1.TextBlock.DefaultTabStop.Value = 0.5905511811023622;
        style1.TextBlock.TextDirection.Value = TextDirectionValue.Horizontal;
        style1.TextBlock.TextBkgndTrans.Value = 0;

        // The single character row holds the sheet's default text formatting. Size
        // 0.1666666666666667 is 12/72, which is 12 pt if the value is read in inches.
        Char chart1 = new Char();
     
        chart1.AsianFont.Value = 0;
        chart1.Case.Value = CaseValue.NormalCase;
        chart1.ColorTrans.Value = 0;
        chart1.ComplexScriptFont.Value = 0;
        chart1.ComplexScriptSize.Value = -1;
        chart1.Letterspace.Value = 0;
        chart1.Font.Value = 3;
        chart1.Color.Value = StringTable.GetString2(-231417702);
        chart1.Style.Value = 0;
        chart1.FontScale.Value = 1;
        chart1.Size.Value = 0.1666666666666667;            
        chart1.LangID.Value = 1033;
        
        // IX is taken from the value Chars.Add returns rather than set beforehand, so it agrees
        // with what the collection assigned.
        chart1.IX = style1.Chars.Add(chart1);
        
        // This paragraph row centres text horizontally, while None's row aligns left; the other
        // paragraph values match None's.
        Para para1 = new Para();
     
        para1.Bullet.Value = BulletValue.None;
        para1.BulletFont.Value = 0;
        para1.BulletFontSize.Value = -1;
        para1.IndFirst.Value = 0;
        para1.IndLeft.Value = 0;
        para1.IndRight.Value = 0;
        para1.SpLine.Value = -1.2;
        para1.HorzAlign.Value = HorzAlignValue.Center;
        para1.LocalizeBulletFont.Value = LocalizeFontValue.LocalizeFontOnlyArialSymbol;
        para1.SpAfter.Value = 0;
        para1.SpBefore.Value = 0;
        para1.TextPosAfterBullet.Value = 0;

        para1.IX = style1.Paras.Add( para1);
        
        // Adding the sheet last means every section and row set above is already in place. The
        // returned value becomes the sheet's ID.
        style1.ID = dia.StyleSheets.Add(style1);
        
        return;
    }
    
    /// <summary>
    /// Builds the None sheet, with fill, line and text block values and one paragraph row but no
    /// character row. Most cells also receive the same formula, key -231420791, which Normal never
    /// uses. No Style, No Text and Verification reuse that key on their cells as well.
    /// </summary>
    private static void AddNoneStyle(Diagram dia)
    {
        StyleSheet style2 = new StyleSheet(dia.StyleSheets.GetMemberType());
        
        style2.Name = "None";
        style2.NameU = "None";
        
        style2.StyleProp.EnableFillProps.Value = BOOL.True;
        style2.StyleProp.EnableLineProps.Value = BOOL.True;
        style2.StyleProp.EnableTextProps.Value = BOOL.True;            
        
        style2.Fill.FillForegnd.Value = StringTable.GetString2(-231419467);
        style2.Fill.FillForegnd.Ufe.F = StringTable.GetString2(-231420791);
        style2.Fill.FillBkgnd.Value = StringTable.GetString2(-231417702);     
        style2.Fill.FillBkgnd.Ufe.F = StringTable.GetString2(-231420791);
        style2.Fill.FillPattern.Value = 1;
        style2.Fill.FillPattern.Ufe.F = StringTable.GetString2(-231420791);
        style2.Fill.ShdwForegnd.Value = StringTable.GetString2(-231417702);
        style2.Fill.ShdwForegnd.Ufe.F = StringTable.GetString2(-231420791);
        style2.Fill.ShdwBkgnd.Value = StringTable.GetString2(-231419467);
        style2.Fill.ShdwBkgnd.Ufe.F = StringTable.GetString2(-231420791);
        style2.Fill.ShdwPattern.Value = 0;
        style2.Fill.ShdwPattern.Ufe.F = StringTable.GetString2(-231420791);
        style2.Fill.FillForegndTrans.Value = 0;
        style2.Fill.FillForegndTrans.Ufe.F = StringTable.GetString2(-231420791);
        style2.Fill.FillBkgndTrans.Value = 0;
        style2.Fill.FillBkgndTrans.Ufe.F = StringTable.GetString2(-231420791);
        style2.Fill.ShdwForegndTrans.Value = 0;
        style2.Fill.ShdwForegndTrans.Ufe.F = StringTable.GetString2(-231420791);
        // ShdwBkgndTrans 1 and, below, ShapeShdwScaleFactor 0 are the two fill values that differ
        // from Normal, which has 0 and 1. No Style and Verification copy both.
        style2.Fill.ShdwBkgndTrans.Value = 1;
        style2.Fill.ShdwBkgndTrans.Ufe.F = StringTable.GetString2(-231420791);
        style2.Fill.ShapeShdwType.Value = ShapeShdwTypeValue.UsePage;
        style2.Fill.ShapeShdwType.Ufe.F = StringTable.GetString2(-231420791);
        style2.Fill.ShapeShdwOffsetX.Value = 0;
        style2.Fill.ShapeShdwOffsetX.Ufe.F = StringTable.GetString2(-231420791);
        style2.Fill.ShapeShdwOffsetY.Value = 0;
        style2.Fill.ShapeShdwOffsetY.Ufe.F = StringTable.GetString2(-231420791);
        style2.Fill.ShapeShdwObliqueAngle.Value = 0;
        style2.Fill.ShapeShdwObliqueAngle.Ufe.F = StringTable.GetString2(-231420791);
        style2.Fill.ShapeShdwScaleFactor.Value = 0;
        style2.Fill.ShapeShdwScaleFactor.Ufe.F = StringTable.GetString2(-231420791);
         
        style2.Line.LineWeight.Value = 0.01;
        style2.Line.LineWeight.Ufe.F = StringTable.GetString2(-231420791);
        style2.Line.LineColor.Value = StringTable.GetString2(-231417702);     
        style2.Line.LineColor.Ufe.F = StringTable.GetString2(-231420791);
        style2.Line.LinePattern.Value = LinePatternValue.Solid;
        style2.Line.LinePattern.Ufe.F = StringTable.GetString2(-231420791);
        style2.Line.Rounding.Value = 0;
        style2.Line.Rounding.Ufe.F = StringTable.GetString2(-231420791);
        style2.Line.EndArrowSize.Value = ArrowSizeValue.Medium;
        style2.Line.EndArrowSize.Ufe.F = StringTable.GetString2(-231420791);
        style2.Line.BeginArrow.Value = 0;
        style2.Line.BeginArrow.Ufe.F = StringTable.GetString2(-231420791);
        style2.Line.EndArrow.Value = 0;
        style2.Line.EndArrow.Ufe.F = StringTable.GetString2(-231420791);
        style2.Line.LineCap.Value = BOOL.Undefined;
        style2.Line.LineCap.Ufe.F = StringTable.GetString2(-231420791);
        style2.Line.BeginArrowSize.Value = ArrowSizeValue.Medium;
        style2.Line.BeginArrowSize.Ufe.F = StringTable.GetString2(-231420791);
        style2.Line.LineColorTrans.Value = 0;
        style2.Line.LineColorTrans.Ufe.F = StringTable.GetString2(-231420791);

        // The margins, vertical alignment, background and its transparency get values but no
        // formula, unlike the tab stop. VerticalAlign is Top here, where Normal uses Middle.
        style2.TextBlock.LeftMargin.Value = 0;
        style2.TextBlock.RightMargin.Value = 0;
        style2.TextBlock.TopMargin.Value = 0;
        style2.TextBlock.BottomMargin.Value = 0;
        style2.TextBlock.VerticalAlign.Value = VerticalAlignValue.Top;
        style2.TextBlock.TextBkgnd.Value = StringTable.GetString2(-231417702);               
        style2.TextBlock.DefaultTabStop.Value = 0.590551181102362;
        style2.TextBlock.DefaultTabStop.Ufe.F = StringTable.GetString2(-231420791);
        style2.TextBlock.TextDirection.Value = TextDirectionValue.Horizontal;
        style2.TextBlock.TextBkgndTrans.Value = 0;
        
        
        Para para2 = new Para();
        
        para2.Bullet.Value = BulletValue.None;
        para2.Bullet.Ufe.F = StringTable.GetString2(-231420791);
        para2.BulletFont.Value = 0;
        para2.BulletFont.Ufe.F = StringTable.GetString2(-231420791);
        para2.BulletFontSize.Value = -1;
        para2.BulletFontSize.Ufe.F = StringTable.GetString2(-231420791);
        para2.IndFirst.Value = 0;
        para2.IndFirst.Ufe.F = StringTable.GetString2(-231420791);
        para2.IndLeft.Value = 0;
        para2.IndLeft.Ufe.F = StringTable.GetString2(-231420791);
        para2.IndRight.Value = 0;
        para2.IndRight.Ufe.F = StringTable.GetString2(-231420791);
        para2.SpLine.Value = -1.2;
        para2.SpLine.Ufe.F = StringTable.GetString2(-231420791);
        // HorzAlign and LocalizeBulletFont are the only paragraph cells here left without the
        // shared formula.
        para2.HorzAlign.Value = HorzAlignValue.LeftAlign;
        para2.LocalizeBulletFont.Value = LocalizeFontValue.LocalizeFontOnlyArialSymbol;
        para2.SpAfter.Value = 0;
        para2.SpAfter.Ufe.F = StringTable.GetString2(-231420791);
        para2.SpBefore.Value = 0;
        para2.SpBefore.Ufe.F = StringTable.GetString2(-231420791);
        para2.TextPosAfterBullet.Value = 0;
        para2.TextPosAfterBullet.Ufe.F = StringTable.GetString2(-231420791);

        // As in Normal, IX comes from the value Paras.Add returns.
        para2.IX =style2.Paras.Add(para2);
        
        style2.ID = dia.StyleSheets.Add(style2);
        
        return;
    }
    
    /// <summary>
    /// Builds No Style, which sets only fill and line cells, with no text block, character or
    /// paragraph rows. It repeats None's values except FillPattern 0 and LinePattern None. Those
    /// two are also the only cells here left without the shared formula.
    /// </summary>
    private static void AddNoStyleStyle(Diagram dia)
    {
        StyleSheet style3 = new StyleSheet(dia.StyleSheets.GetMemberType());
        
        style3.Name = "No Style";
        style3.NameU = "No Style";
      
        style3.StyleProp.EnableFillProps.Value = BOOL.True;
        style3.StyleProp.EnableLineProps.Value = BOOL.True;
        style3.StyleProp.EnableTextProps.Value = BOOL.True;            
        
        style3.Fill.FillForegnd.Value = StringTable.GetString2(-231419467);
        style3.Fill.FillForegnd.Ufe.F = StringTable.GetString2(-231420791);
        style3.Fill.FillBkgnd.Value = StringTable.GetString2(-231417702);
        style3.Fill.FillBkgnd.Ufe.F = StringTable.GetString2(-231420791);
        style3.Fill.FillPattern.Value = 0;
        style3.Fill.ShdwForegnd.Value = StringTable.GetString2(-231417702);
        style3.Fill.ShdwForegnd.Ufe.F = StringTable.GetString2(-231420791);
        style3.Fill.ShdwBkgnd.Value = StringTable.GetString2(-231419467);
        style3.Fill.ShdwBkgnd.Ufe.F = StringTable.GetString2(-231420791);
        style3.Fill.ShdwPattern.Value = 0;
        style3.Fill.ShdwPattern.Ufe.F = StringTable.GetString2(-231420791);
        style3.Fill.FillForegndTrans.Value = 0;
        style3.Fill.FillForegndTrans.Ufe.F = StringTable.GetString2(-231420791);
        style3.Fill.FillBkgndTrans.Value = 0;
        style3.Fill.FillBkgndTrans.Ufe.F = StringTable.GetString2(-231420791);
        style3.Fill.ShdwForegndTrans.Value = 0;
        style3.Fill.ShdwForegndTrans.Ufe.F = StringTable.GetString2(-231420791);
        style3.Fill.ShdwBkgndTrans.Value = 1;
        style3.Fill.ShdwBkgndTrans.Ufe.F = StringTable.GetString2(-231420791);
        style3.Fill.ShapeShdwType.Value = ShapeShdwTypeValue.UsePage;
        style3.Fill.ShapeShdwType.Ufe.F = StringTable.GetString2(-231420791);
        style3.Fill.ShapeShdwOffsetX.Value = 0;
        style3.Fill.ShapeShdwOffsetX.Ufe.F = StringTable.GetString2(-231420791);
        style3.Fill.ShapeShdwOffsetY.Value = 0;
        style3.Fill.ShapeShdwOffsetY.Ufe.F = StringTable.GetString2(-231420791);
        style3.Fill.ShapeShdwObliqueAngle.Value = 0;
        style3.Fill.ShapeShdwObliqueAngle.Ufe.F = StringTable.GetString2(-231420791);
        style3.Fill.ShapeShdwScaleFactor.Value = 0;
        style3.Fill.ShapeShdwScaleFactor.Ufe.F = StringTable.GetString2(-231420791);
        
        style3.Line.LineWeight.Value = 0.01;
        style3.Line.LineWeight.Ufe.F = StringTable.GetString2(-231420791);
        style3.Line.LineColor.Value = StringTable.GetString2(-231417702);
        style3.Line.LineColor.Ufe.F = StringTable.GetString2(-231420791);
        style3.Line.LinePattern.Value = LinePatternValue.None;
        style3.Line.Rounding.Value = 0;
        style3.Line.Rounding.Ufe.F = StringTable.GetString2(-231420791);
        style3.Line.EndArrowSize.Value = ArrowSizeValue.Medium;
        style3.Line.EndArrowSize.Ufe.F = StringTable.GetString2(-231420791);
        style3.Line.BeginArrow.Value = 0;
        style3.Line.BeginArrow.Ufe.F = StringTable.GetString2(-231420791);
        style3.Line.EndArrow.Value = 0;
        style3.Line.EndArrow.Ufe.F = StringTable.GetString2(-231420791);
        style3.Line.LineCap.Value = BOOL.Undefined;
        style3.Line.LineCap.Ufe.F = StringTable.GetString2(-231420791);
        style3.Line.BeginArrowSize.Value = ArrowSizeValue.Medium;
        style3.Line.BeginArrowSize.Ufe.F = StringTable.GetString2(-231420791);
        style3.Line.LineColorTrans.Value = 0;
        style3.Line.LineColorTrans.Ufe.F = StringTable.GetString2(-231420791);


        // Added third, this sheet takes position 2, which LinkStyleSheets points at No Text.
        style3.ID = dia.StyleSheets.Add(style3);
        
        return;
    }
    
    /// <summary>
    /// Builds No Text, which sets only text block cells. Its margins carry Ufe.Unit PT, and the
    /// stored 0.05555555555555555 equals 4/72, which is 4 pt when read in inches. LinkStyleSheets
    /// makes this sheet the parent of None, No Style and Verification, and makes Normal its own
    /// parent.
    /// </summary>
    private static void AddNoTextStyle(Diagram dia)
    {
        StyleSheet style4 = new StyleSheet(dia.StyleSheets.GetMemberType());
        
        style4.Name = "No Text";
        style4.NameU = "No Text";
        
        style4.StyleProp.EnableFillProps.Value = BOOL.True;
        style4.StyleProp.EnableLineProps.Value = BOOL.True;
        style4.StyleProp.EnableTextProps.Value = BOOL.True;           
        
        style4.TextBlock.LeftMargin.Value = 0.05555555555555555;
        style4.TextBlock.LeftMargin.Ufe.Unit = MeasureConst.PT;
        style4.TextBlock.RightMargin.Value = 0.05555555555555555;
        style4.TextBlock.RightMargin.Ufe.Unit = MeasureConst.PT;
        style4.TextBlock.TopMargin.Value = 0.05555555555555555;
        style4.TextBlock.TopMargin.Ufe.Unit = MeasureConst.PT;
        style4.TextBlock.BottomMargin.Value = 0.05555555555555555;
        style4.TextBlock.BottomMargin.Ufe.Unit = MeasureConst.PT;
        // Unlike the four margins, the remaining text block cells carry the shared formula instead
        // of a unit.
        style4.TextBlock.VerticalAlign.Value = VerticalAlignValue.Middle;
        style4.TextBlock.VerticalAlign.Ufe.F = StringTable.GetString2(-231420791);
        style4.TextBlock.TextBkgnd.Value = StringTable.GetString2(-231417702);
        style4.TextBlock.TextBkgnd.Ufe.F = StringTable.GetString2(-231420791);
        style4.TextBlock.DefaultTabStop.Value = 0.590551181102362;
        style4.TextBlock.DefaultTabStop.Ufe.F = StringTable.GetString2(-231420791);
        style4.TextBlock.TextDirection.Value = TextDirectionValue.Horizontal;
        style4.TextBlock.TextDirection.Ufe.F = StringTable.GetString2(-231420791);
        style4.TextBlock.TextBkgndTrans.Value = 0;
        style4.TextBlock.TextBkgndTrans.Ufe.F = StringTable.GetString2(-231420791);

        style4.ID = dia.StyleSheets.Add(style4);
        
        return;
    }
    
    /// <summary>
    /// Builds Verification. It is non-printing and has a ShortDashDoubleDot line with its own line
    /// and text colors. Its layout and misc values are copied from Normal with formulas added, its
    /// text is bottom-aligned, and it has one character row at size 0.125, which is 9/72.
    /// </summary>
    private static void AddVerificationStyle(Diagram dia)
    {
        StyleSheet style5 = new StyleSheet(dia.StyleSheets.GetMemberType());            
        style5.Name = "Verification";
        style5.NameU = "Verification";
        
        style5.StyleProp.EnableFillProps.Value = BOOL.True;
        style5.StyleProp.EnableLineProps.Value = BOOL.True;
        style5.StyleProp.EnableTextProps.Value = BOOL.True;           
        
        // This is the only sheet with a zero line weight, tagged with the point unit; the others
        // store 0.01.
        style5.Line.LineWeight.Value = 0;
        style5.Line.LineWeight.Ufe.Unit = MeasureConst.PT;
        style5.Line.LineColor.Value = StringTable.GetString2(-231362735);
        style5.Line.LinePattern.Value = LinePatternValue.ShortDashDoubleDot;
        style5.Line.Rounding.Value = 0;
        style5.Line.Rounding.Ufe.F = StringTable.GetString2(-231420791);
        style5.Line.EndArrowSize.Value = ArrowSizeValue.Medium;
        style5.Line.EndArrowSize.Ufe.F = StringTable.GetString2(-231420791);
        style5.Line.BeginArrow.Value = 0;
        style5.Line.BeginArrow.Ufe.F = StringTable.GetString2(-231420791);
        style5.Line.EndArrow.Value = 0;
        style5.Line.EndArrow.Ufe.F = StringTable.GetString2(-231420791);
        style5.Line.LineCap.Value = BOOL.Undefined;
        style5.Line.LineCap.Ufe.F = StringTable.GetString2(-231420791);
        style5.Line.BeginArrowSize.Value = ArrowSizeValue.Medium;
        style5.Line.BeginArrowSize.Ufe.F = StringTable.GetString2(-231420791);
        style5.Line.LineColorTrans.Value = 0;
        style5.Line.LineColorTrans.Ufe.F = StringTable.GetString2(-231420791);

        style5.Fill.FillForegnd.Value = StringTable.GetString2(-231419467);
        style5.Fill.FillForegnd.Ufe.F = StringTable.GetString2(-231420791);
        style5.Fill.FillBkgnd.Value = StringTable.GetString2(-231417702);     
        style5.Fill.FillBkgnd.Ufe.F = StringTable.GetString2(-231420791);
        // FillPattern is 0 here and in No Style, against 1 in Normal and None. As in No Style, it
        // is the one fill cell without a formula.
        style5.Fill.FillPattern.Value = 0;
        style5.Fill.ShdwForegnd.Value = StringTable.GetString2(-231417702);
        style5.Fill.ShdwForegnd.Ufe.F = StringTable.GetString2(-231420791);
        style5.Fill.ShdwBkgnd.Value = StringTable.GetString2(-231419467);
        style5.Fill.ShdwBkgnd.Ufe.F = StringTable.GetString2(-231420791);
        style5.Fill.ShdwPattern.Value = 0;
        style5.Fill.ShdwPattern.Ufe.F = StringTable.GetString2(-231420791);
        style5.Fill.FillForegndTrans.Value = 0;
        style5.Fill.FillForegndTrans.Ufe.F = StringTable.GetString2(-231420791);
        style5.Fill.FillBkgndTrans.Value = 0;
        style5.Fill.FillBkgndTrans.Ufe.F = StringTable.GetString2(-231420791);
        style5.Fill.ShdwForegndTrans.Value = 0;
        style5.Fill.ShdwForegndTrans.Ufe.F = StringTable.GetString2(-231420791);
        style5.Fill.ShdwBkgndTrans.Value = 1;
        style5.Fill.ShdwBkgndTrans.Ufe.F = StringTable.GetString2(-231420791);
        style5.Fill.ShapeShdwType.Value = ShapeShdwTypeValue.UsePage;
        style5.Fill.ShapeShdwType.Ufe.F = StringTable.GetString2(-231420791);
        style5.Fill.ShapeShdwOffsetX.Value = 0;
        style5.Fill.ShapeShdwOffsetX.Ufe.F = StringTable.GetString2(-231420791);
        style5.Fill.ShapeShdwOffsetY.Value = 0;
        style5.Fill.ShapeShdwOffsetY.Ufe.F = StringTable.GetString2(-231420791);
        style5.Fill.ShapeShdwObliqueAngle.Value = 0;
        style5.Fill.ShapeShdwObliqueAngle.Ufe.F = StringTable.GetString2(-231420791);
        style5.Fill.ShapeShdwScaleFactor.Value = 0;
        style5.Fill.ShapeShdwScaleFactor.Ufe.F = StringTable.GetString2(-231420791);
        
        style5.Layout.ConFixedCode.Value = ConFixedCodeValue.RerouteFreely;
        style5.Layout.ConFixedCode.Ufe.F = StringTable.GetString2(-231420791);
        style5.Layout.ConLineJumpCode.Value = ConLineJumpCodeValue.PageDefault;
        style5.Layout.ConLineJumpCode.Ufe.F = StringTable.GetString2(-231420791);
        style5.Layout.ConLineJumpDirX.Value = ConLineJumpDirXValue.PageDefault;
        style5.Layout.ConLineJumpDirX.Ufe.F = StringTable.GetString2(-231420791);
        style5.Layout.ConLineJumpDirY.Value = ConLineJumpDirYValue.PageDefault;
        style5.Layout.ConLineJumpDirY.Ufe.F = StringTable.GetString2(-231420791);
        style5.Layout.ConLineJumpStyle.Value = ConLineJumpStyleValue.PageDefault;
        style5.Layout.ConLineJumpStyle.Ufe.F = StringTable.GetString2(-231420791);
        style5.Layout.ConLineRouteExt.Value = ConLineRouteExtValue.PageDefault;
        style5.Layout.ConLineRouteExt.Ufe.F = StringTable.GetString2(-231420791);
        style5.Layout.DisplayLevel.Value = 0;
        style5.Layout.DisplayLevel.Ufe.F = StringTable.GetString2(-231420791);
        style5.Layout.ShapeFixedCode.Value = 0;
        style5.Layout.ShapeFixedCode.Ufe.F = StringTable.GetString2(-231420791);
        // The three permeability flags appear only on this sheet and, like NonPrinting below, are
        // set without a formula.
        style5.Layout.ShapePermeablePlace.Value = BOOL.True;
        style5.Layout.ShapePermeableX.Value = BOOL.True;
        style5.Layout.ShapePermeableY.Value = BOOL.True;
        style5.Layout.ShapePlaceFlip.Value = ShapePlaceFlipValue.UsePageDefault;
        style5.Layout.ShapePlaceFlip.Ufe.F = StringTable.GetString2(-231420791);
        style5.Layout.ShapePlaceStyle.Value = ShapePlaceStyleValue.PlaceDefault;
        style5.Layout.ShapePlaceStyle.Ufe.F = StringTable.GetString2(-231420791);
        style5.Layout.ShapePlowCode.Value = ShapePlowCodeValue.UsePageDefault;
        style5.Layout.ShapePlowCode.Ufe.F = StringTable.GetString2(-231420791);
        style5.Layout.ShapeRouteStyle.Value = ShapeRouteStyleValue.PageDefault;
        style5.Layout.ShapeRouteStyle.Ufe.F = StringTable.GetString2(-231420791);

        // The two trigger cells take formula key -231421910, the same one Normal puts on its event
        // cells, while the other misc cells get the shared key -231420791.
        style5.Misc.BegTrigger.Value = 0;
        style5.Misc.BegTrigger.Ufe.F = StringTable.GetString2(-231421910);
        style5.Misc.Calendar.Value = CalendarValue.Western;
        style5.Misc.Calendar.Ufe.F = StringTable.GetString2(-231420791);
        style5.Misc.DropOnPageScale.Value = 1;
        style5.Misc.DropOnPageScale.Ufe.F = StringTable.GetString2(-231420791);
        style5.Misc.DynFeedback.Value = DynFeedbackValue.RemainStraight;
        style5.Misc.DynFeedback.Ufe.F = StringTable.GetString2(-231420791);
        style5.Misc.EndTrigger.Value = 0;
        style5.Misc.EndTrigger.Ufe.F = StringTable.GetString2(-231421910);
        style5.Misc.GlueType.Value = GlueTypeValue.AllowDynamicGlueForDynamicConnector;
        style5.Misc.GlueType.Ufe.F = StringTable.GetString2(-231420791);
        style5.Misc.LangID.Value = 1033;
        style5.Misc.LangID.Ufe.F = StringTable.GetString2(-231420791);
        style5.Misc.NonPrinting.Value = BOOL.True;
        style5.Misc.ObjType.Value = ObjTypeValue.DrawingContext;
        style5.Misc.ObjType.Ufe.F = StringTable.GetString2(-231420791);
        style5.Misc.WalkPreference.Value = WalkPreferenceValue.SideToSideConnections;
        style5.Misc.WalkPreference.Ufe.F = StringTable.GetString2(-231420791);

        style5.TextBlock.LeftMargin.Value = 0.05555555555555555;
        style5.TextBlock.LeftMargin.Ufe.Unit = MeasureConst.PT;
        style5.TextBlock.LeftMargin.Ufe.F = StringTable.GetString2(-231420791);
        style5.TextBlock.RightMargin.Value = 0.05555555555555555;
        style5.TextBlock.RightMargin.Ufe.Unit = MeasureConst.PT;
        style5.TextBlock.RightMargin.Ufe.F = StringTable.GetString2(-231420791);
        // Top and bottom margins are 0 and alignment is Bottom, all without formula. Left and
        // right margins carry both the PT unit and the shared formula.
        style5.TextBlock.TopMargin.Value = 0;
        style5.TextBlock.BottomMargin.Value = 0;
        style5.TextBlock.VerticalAlign.Value = VerticalAlignValue.Bottom;
        style5.TextBlock.TextBkgnd.Value = StringTable.GetString2(-231417702);
        style5.TextBlock.TextBkgnd.Ufe.F = StringTable.GetString2(-231420791);
        style5.TextBlock.DefaultTabStop.Value = 0.5905511811023622;
        style5.TextBlock.DefaultTabStop.Ufe.F = StringTable.GetString2(-231420791);
        style5.TextBlock.TextDirection.Value = TextDirectionValue.Horizontal;
        style5.TextBlock.TextDirection.Ufe.F = StringTable.GetString2(-231420791);
        style5.TextBlock.TextBkgndTrans.Value = 0;
        style5.TextBlock.TextBkgndTrans.Ufe.F = StringTable.GetString2(-231420791);

        // Color uses its own key, distinct from Normal's character color. Color and Size are the
        // only character cells here left without the shared formula.
        Char chart5 = new Char();
        
        chart5.AsianFont.Value = 0;
        chart5.AsianFont.Ufe.F = StringTable.GetString2(-231420791);
        chart5.Case.Value = CaseValue.NormalCase;
        chart5.Case.Ufe.F = StringTable.GetString2(-231420791);
        chart5.Font.Value = 3;
        chart5.Font.Ufe.F = StringTable.GetString2(-231420791);
        chart5.Color.Value = StringTable.GetString2(-231362777);
        chart5.ColorTrans.Value = 0;
        chart5.ColorTrans.Ufe.F = StringTable.GetString2(-231420791);
        chart5.ComplexScriptFont.Value = 0;
        chart5.ComplexScriptFont.Ufe.F = StringTable.GetString2(-231420791);
        chart5.ComplexScriptSize.Value = -1;
        chart5.ComplexScriptSize.Ufe.F = StringTable.GetString2(-231420791);
        chart5.Letterspace.Value = 0;
        chart5.Letterspace.Ufe.F = StringTable.GetString2(-231420791);
        chart5.Style.Value = 0;
        chart5.Style.Ufe.F = StringTable.GetString2(-231420791);
        chart5.FontScale.Value = 1;
        chart5.FontScale.Ufe.F = StringTable.GetString2(-231420791);
        chart5.Size.Value = 0.125;            
        chart5.LangID.Value = 1033;
        chart5.LangID.Ufe.F = StringTable.GetString2(-231420791);
        
        chart5.IX = style5.Chars.Add(chart5);
        
        
        // Added fifth and last, this sheet takes position 4.
        style5.ID = dia.StyleSheets.Add(style5);
        
        return;
    }
    
    /// <summary>
    /// Sets parent sheets by position, matching the add order: 0 Normal, 1 None, 2 No Style, 3 No
    /// Text, 4 Verification. None, No Style and Verification take No Text as fill, line and text
    /// parent, and No Text takes Normal; Normal gets no parent. The indices assume the five sheets
    /// occupy positions 0 to 4, which holds only when AddStyleSheets runs on an empty collection.
    /// </summary>
    private static void LinkStyleSheets(Diagram dia)
    {
        dia.StyleSheets[1].FillStyle = dia.StyleSheets[3];
        dia.StyleSheets[1].TextStyle = dia.StyleSheets[3];
        dia.StyleSheets[1].LineStyle = dia.StyleSheets[3];
        dia.StyleSheets[2].FillStyle = dia.StyleSheets[3];
        dia.StyleSheets[2].LineStyle = dia.StyleSheets[3];
        dia.StyleSheets[2].TextStyle = dia.StyleSheets[3];
        dia.StyleSheets[3].FillStyle = dia.StyleSheets[0];
        dia.StyleSheets[3].LineStyle = dia.StyleSheets[0];
        dia.StyleSheets[3].TextStyle = dia.StyleSheets[0];
        dia.StyleSheets[4].FillStyle = dia.StyleSheets[3];
        dia.StyleSheets[4].LineStyle = dia.StyleSheets[3];
        dia.StyleSheets[4].TextStyle = dia.StyleSheets[3];

        return;
    }
    
    /// <summary>
    /// Fills a color collection from a fixed palette of 25 HTML color strings, appended in array
    /// order. Each IX is the value colors.Add returns. Every string goes through
    /// System.Drawing.ColorTranslator.FromHtml, so a string it cannot parse throws and stops the
    /// loop with the earlier colors already added.
    /// </summary>
    public static void AddColorEntries(ColorEntryCollection colors)
    {
        
        string[] colorpalette = { StringTable.GetString2(-231423664) , StringTable.GetString2(-231362763) , StringTable.GetString2(-231362805) , StringTable.GetString2(-231362791) , StringTable.GetString2(-231362577) , StringTable.GetString2(-231362563) , StringTable.GetString2(-231362573) , StringTable.GetString2(-231362623) , StringTable.GetString2(-231362601) , StringTable.GetString2(-231362651) , StringTable.GetString2(-231362629) , StringTable.GetString2(-231362679) , StringTable.GetString2(-231362657) , StringTable.GetString2(-231362963) , StringTable.GetString2(-231362973) , StringTable.GetString2(-231362959) , StringTable.GetString2(-231363001) , StringTable.GetString2(-231429581) , StringTable.GetString2(-231362987) , StringTable.GetString2(-231363029) , StringTable.GetString2(-231429609) , StringTable.GetString2(-231363015) , StringTable.GetString2(-231363057) , StringTable.GetString2(-231363043) , StringTable.GetString2(-231363053)};
        
        // The bound i <= Length - 1 is the same as i < Length, so all 25 entries are visited and
        // none is skipped.
        for (int i = 0; i <= colorpalette.Length-1; i++)
        {
            ColorEntry colorentry = new ColorEntry(colors.GetMemberType());
            colorentry.Color = System.Drawing.ColorTranslator.FromHtml(colorpalette[i]);                
            colorentry.IX = colors.Add(colorentry);
        }
    }
    
    /// <summary>
    /// Registers 23 font names in array order, and each font's ID is the value dia.Fonts.Add
    /// returns. The fourth name uses the same string-table key that both shape builders try when
    /// their first font lookup fails, so once this has run that fallback can find a font.
    /// </summary>
    public static void AddFonts(Diagram dia)
    {
        string[] fonts = { StringTable.GetString2(-231344046) , StringTable.GetString2(-231460685) , StringTable.GetString2(-231460713) , StringTable.GetString2(-231461047) , StringTable.GetString2(-231362847) , StringTable.GetString2(-231362826) , StringTable.GetString2(-231362875) , StringTable.GetString2(-231362858) , StringTable.GetString2(-231362902) , StringTable.GetString2(-231362888) , StringTable.GetString2(-231362944) , StringTable.GetString2(-231362923) , StringTable.GetString2(-231363222) , StringTable.GetString2(-231363201) , StringTable.GetString2(-231363213) , StringTable.GetString2(-231363263) , StringTable.GetString2(-231363243) , StringTable.GetString2(-231363287) , StringTable.GetString2(-231363267) , StringTable.GetString2(-231363277) , StringTable.GetString2(-231363300) , StringTable.GetString2(-231363309) , StringTable.GetString2(-231458126)};
        
        for (int i = 0; i <= fonts.Length-1; i++)
        {
            Font fontentry = new Font(dia.Fonts.GetMemberType());
            fontentry.Name = fonts[i];
            fontentry.ID = dia.Fonts.Add(fontentry);
        }
    }
    
    /// <summary>
    /// Appends one page and names it from its ID. The page is added to dia.Pages before naming
    /// because the name uses the ID that Add returns: an ID of 0 gives "Page-0". Width and height
    /// are 210/25.4 and 297/25.4, a 210 by 297 mm portrait page when read as inches.
    /// </summary>
    public static void AddDefaultPage(Diagram dia)
    {
        Page page = new Page(dia.Pages.GetMemberType());
        page.ID = dia.Pages.Add(page);
        page.NameU = "Page-" + page.ID;
        page.Name = page.NameU;
        
        page.PageSheet.PageProps.PageWidth.Value = 8.26771653543307;
        page.PageSheet.PageProps.PageHeight.Value = 11.69291338582677;
        page.PageSheet.PrintProps.PaperKind.Value = 9;
        page.PageSheet.PrintProps.PaperSource.Value = 7;
        page.PageSheet.PrintProps.PrintGrid.Value = BOOL.False;
        page.PageSheet.PrintProps.PrintPageOrientation.Value = PrintPageOrientationValue.Portrait;
        
        return;
    }
    
    /// <summary>
    /// Sets the same page size as AddDefaultPage and gives DrawingScale and PageScale the same
    /// value, 1/25.4, since 0.03937007874015748 × 25.4 = 1. Because the two scales are equal their
    /// ratio is 1, and changing only one would alter it. Print properties and names are left as
    /// they are.
    /// </summary>
    public static void ConfigurePage(Page page)
    {
        page.PageSheet.PageProps.PageWidth.Value = 8.26771653543307;
        page.PageSheet.PageProps.PageHeight.Value = 11.69291338582677;
        page.PageSheet.PageProps.DrawingScale.Value = 0.03937007874015748;
        page.PageSheet.PageProps.PageScale.Value = 0.03937007874015748;           
    }
    
    /// <summary>
    /// Builds a rectangle shape that spans the full page width and one twelfth of its height,
    /// centred on the page, with one formatted text run. The shape is linked to dia and given an ID
    /// but is not added to page.Shapes, so the caller must add it. Because the ID is GetMaxId() +
    /// 1, two shapes built before either is added receive the same ID.
    /// </summary>
    public static Shape CreateRectangleShape(Page page, Diagram dia, string text)
    {
        
        Shape shape = new Shape(page.Shapes.GetMemberType());            
        shape.Diagram = dia;
        shape.Type = TypeValue.Shape;
        
        // The given text also becomes NameU, so one string serves as both the shape's name and its
        // shown text.
        shape.NameU = text;
        shape.ID = (page.Shapes.GetMaxId()+1);
        
        // Position and size come from the page at call time. With AddDefaultPage's
        // 8.26771653543307 by 11.69291338582677 page, this gives PinX 4.1339, PinY 5.8465, Width
        // 8.2677 and Height 0.9744. LocPin is then 4.1339 by 0.4872, the shape's own centre, since
        // half of height/12 is height/24, so the shape's centre sits on the page's centre.
        shape.XForm.PinX.Value = (page.PageSheet.PageProps.PageWidth.Value/2);
        shape.XForm.PinY.Value = (page.PageSheet.PageProps.PageHeight.Value/2);
        shape.XForm.Width.Value = page.PageSheet.PageProps.PageWidth.Value;
        shape.XForm.Height.Value = (page.PageSheet.PageProps.PageHeight.Value/12);
        shape.XForm.LocPinX.Value = (page.PageSheet.PageProps.PageWidth.Value/2);
        shape.XForm.LocPinY.Value = (page.PageSheet.PageProps.PageHeight.Value/24);
        shape.XForm.Angle.Value = 0;
        shape.XForm.FlipX.Value = BOOL.False;
        shape.XForm.FlipY.Value = BOOL.False;
        shape.XForm.ResizeMode.Value = ResizeModeValue.UseGroupSetting;
        
        // Fill and shadow colors use two keys crosswise, as Normal's pair does. Both fill
        // transparencies are 1.
        shape.Fill.FillForegnd.Value = StringTable.GetString2(-231428995);
        shape.Fill.FillBkgnd.Value = StringTable.GetString2(-231423664);
        shape.Fill.FillPattern.Value = 1;
        shape.Fill.ShdwForegnd.Value = StringTable.GetString2(-231423664);
        shape.Fill.ShdwBkgnd.Value = StringTable.GetString2(-231428995);
        shape.Fill.ShdwPattern.Value = 0;
        shape.Fill.FillForegndTrans.Value = 1;
        shape.Fill.FillBkgndTrans.Value = 1;
        shape.Fill.ShdwForegndTrans.Value = 0;
        shape.Fill.ShdwBkgndTrans.Value = 0;
        shape.Fill.ShapeShdwType.Value = ShapeShdwTypeValue.UsePage;
        shape.Fill.ShapeShdwOffsetX.Value = 0;
        shape.Fill.ShapeShdwOffsetY.Value = 0;
        shape.Fill.ShapeShdwObliqueAngle.Value = 0;
        shape.Fill.ShapeShdwScaleFactor.Value = 1;
        
        // 0.01041666666666667 is 0.75/72, 0.75 pt when read as inches. It is stored together with
        // LinePattern None.
        shape.Line.LineWeight.Value = 0.01041666666666667;
        shape.Line.LineColor.Value = StringTable.GetString2(-231423664);
        shape.Line.LinePattern.Value = LinePatternValue.None;
        shape.Line.Rounding.Value = 0;
        shape.Line.EndArrowSize.Value = ArrowSizeValue.Medium;
        shape.Line.BeginArrow.Value = 0;
        shape.Line.EndArrow.Value = 0;
        shape.Line.LineCap.Value = BOOL.Undefined;
        shape.Line.BeginArrowSize.Value = ArrowSizeValue.Medium;
        shape.Line.LineColorTrans.Value = 0;
        
        // All three style roles point at whatever GetStyleSheet(0) returns. The fill, line and
        // character values set directly on this shape are local values alongside that style.
        shape.TextStyle = dia.StyleSheets.GetStyleSheet(0);
        shape.LineStyle = dia.StyleSheets.GetStyleSheet(0);
        shape.FillStyle = dia.StyleSheets.GetStyleSheet(0);
        
        // The Char row is added first and only then given IX 0. The Cp(0) written at the end
        // refers to this row.
        Char chart0 = new Char(shape.GetMemberType());
        shape.Chars.Add(chart0);
        chart0.IX = 0;
        
        // The font is chosen in three steps: the name literal, then the string-table name that
        // AddFonts registers fourth, then the fixed value 1 if neither exists. The chosen font's
        // ID goes into Font, but FontName below is set to the literal in every case, even when the
        // fallback font was chosen.
        Font windowsfont = dia.Fonts.GetFont("Microsoft Sans Serif");
        if (windowsfont == null)
        {
            windowsfont = dia.Fonts.GetFont(StringTable.GetString2(-231461047));
            if (windowsfont == null)
            {
                chart0.Font.Value = 1;
            }
            else
            {
                chart0.Font.Value = windowsfont.ID;
            }
        }
        else
        {
            chart0.Font.Value = windowsfont.ID;
        }
        
        
        chart0.FontName.Value = "Microsoft Sans Serif";
        chart0.Color.Value = StringTable.GetString2(-231423664);
        chart0.Size.Value = 0.25;
        
        // The geometry is a single path, section IX 0, whose rows take IX 1 to 5 in order.
        Geom geom = new Geom();
        geom.NoFill.Value = BOOL.Undefined;
        geom.NoLine.Value = BOOL.Undefined;
        geom.NoShow.Value = BOOL.Undefined;
        geom.NoSnap.Value = BOOL.Undefined;
        geom.IX = 0;
        shape.Geoms.Add(geom);
        
        // The path walks (0,0), (W,0), (W,H), (0,H) and back to (0,0), where W and H are the XForm
        // width and height set above; the fifth row closes the rectangle. On the default page, W
        // is 8.2677 and H is 0.9744. The coordinates are copied numbers without formulas, so they
        // keep these values if the XForm changes later.
        MoveTo movetoRow1 = new MoveTo();
        movetoRow1.IX = 1;
        movetoRow1.X.Value = 0;
        movetoRow1.Y.Value = 0;
        geom.CoordinateCol.Add(movetoRow1);
        
        LineTo linetoRow1 = new LineTo();
        linetoRow1.IX = 2;
        linetoRow1.X.Value = shape.XForm.Width.Value;
        linetoRow1.Y.Value = 0;
        geom.CoordinateCol.Add(linetoRow1);
        
        linetoRow1 = new LineTo();
        linetoRow1.IX = 3;
        linetoRow1.X.Value = shape.XForm.Width.Value;
        linetoRow1.Y.Value = shape.XForm.Height.Value;
        geom.CoordinateCol.Add(linetoRow1);
        
        linetoRow1 = new LineTo();
        linetoRow1.IX = 4;
        linetoRow1.X.Value = 0;
        linetoRow1.Y.Value = shape.XForm.Height.Value;
        geom.CoordinateCol.Add(linetoRow1);
        
        linetoRow1 = new LineTo();
        linetoRow1.IX = 5;
        linetoRow1.X.Value = 0;
        linetoRow1.Y.Value = 0;
        geom.CoordinateCol.Add(linetoRow1);
        
        // The text starts with a character-run marker pointing at the Char row with IX 0, followed
        // by the given string.
        shape.Text.Value.Add(new Cp(0));
        shape.Text.Value.Add(new Txt(text));

        return shape;
    }
    
    /// <summary>
    /// Same layout, fill, line, styles, font choice and rectangle geometry as CreateRectangleShape.
    /// The differences are that the name and text come from the diagram's default naming, and the
    /// character color uses key -231363097 instead of -231423664. As with the rectangle, the shape
    /// is not added to page.Shapes here.
    /// </summary>
    public static Shape CreateTextShape(Page page, Diagram dia)
    {
        
        Shape shape = new Shape(page.Shapes.GetMemberType());           
        shape.Diagram = dia;
        shape.Type = TypeValue.Shape;
        
        // The name is built from GetDefaultId and GetDefaultSheetType. It is computed again for
        // the text further down instead of reusing NameU, so the two match only if those calls
        // return the same values both times.
        shape.NameU = dia.GetDefaultNameU(dia.GetDefaultId(), dia.GetDefaultSheetType());
        // Same ID rule as CreateRectangleShape: GetMaxId() + 1 over the page's current shapes, so
        // the caller must add the shape before building another.
        shape.ID = (page.Shapes.GetMaxId()+1);
        
        shape.XForm.PinX.Value = (page.PageSheet.PageProps.PageWidth.Value/2);
        shape.XForm.PinY.Value = (page.PageSheet.PageProps.PageHeight.Value/2);
        shape.XForm.Width.Value = page.PageSheet.PageProps.PageWidth.Value;
        shape.XForm.Height.Value = (page.PageSheet.PageProps.PageHeight.Value/12);
        shape.XForm.LocPinX.Value = (page.PageSheet.PageProps.PageWidth.Value/2);
        shape.XForm.LocPinY.Value = (page.PageSheet.PageProps.PageHeight.Value/24);
        shape.XForm.Angle.Value = 0;
        shape.XForm.FlipX.Value = BOOL.False;
        shape.XForm.FlipY.Value = BOOL.False;
        shape.XForm.ResizeMode.Value = ResizeModeValue.UseGroupSetting;
        
        shape.Fill.FillForegnd.Value = StringTable.GetString2(-231428995);
        shape.Fill.FillBkgnd.Value = StringTable.GetString2(-231423664);
        shape.Fill.FillPattern.Value = 1;
        shape.Fill.ShdwForegnd.Value = StringTable.GetString2(-231423664);
        shape.Fill.ShdwBkgnd.Value = StringTable.GetString2(-231428995);
        shape.Fill.ShdwPattern.Value = 0;
        shape.Fill.FillForegndTrans.Value = 1;
        shape.Fill.FillBkgndTrans.Value = 1;
        shape.Fill.ShdwForegndTrans.Value = 0;
        shape.Fill.ShdwBkgndTrans.Value = 0;
        shape.Fill.ShapeShdwType.Value = ShapeShdwTypeValue.UsePage;
        shape.Fill.ShapeShdwOffsetX.Value = 0;
        shape.Fill.ShapeShdwOffsetY.Value = 0;
        shape.Fill.ShapeShdwObliqueAngle.Value = 0;
        shape.Fill.ShapeShdwScaleFactor.Value = 1;
        
        shape.Line.LineWeight.Value = 0.01041666666666667;
        shape.Line.LineColor.Value = StringTable.GetString2(-231423664);
        shape.Line.LinePattern.Value = LinePatternValue.None;
        shape.Line.Rounding.Value = 0;
        shape.Line.EndArrowSize.Value = ArrowSizeValue.Medium;
        shape.Line.BeginArrow.Value = 0;
        shape.Line.EndArrow.Value = 0;
        shape.Line.LineCap.Value = BOOL.Undefined;
        shape.Line.BeginArrowSize.Value = ArrowSizeValue.Medium;
        shape.Line.LineColorTrans.Value = 0;
        

        
        shape.TextStyle = dia.StyleSheets.GetStyleSheet(0);
        shape.LineStyle = dia.StyleSheets.GetStyleSheet(0);
        shape.FillStyle = dia.StyleSheets.GetStyleSheet(0);
        
        Char chart1 = new Char(shape.GetMemberType());
        shape.Chars.Add(chart1);
        chart1.IX = 0;
        
        // Same three-step font choice as CreateRectangleShape, ending in the fixed value 1 when
        // neither name is registered.
        Font windowsfont = dia.Fonts.GetFont("Microsoft Sans Serif");
        if (windowsfont == null)
        {
            windowsfont = dia.Fonts.GetFont(StringTable.GetString2(-231461047));
            if (windowsfont == null)
            {
                chart1.Font.Value = 1;
            }
            else
            {
                chart1.Font.Value = windowsfont.ID;
            }
        }
        else
        {
            chart1.Font.Value = windowsfont.ID;
        }
        
        
        chart1.FontName.Value = "Microsoft Sans Serif";
        // The character color is the one character cell that differs from CreateRectangleShape.
        chart1.Color.Value = StringTable.GetString2(-231363097);
        chart1.Size.Value = 0.25;
        
        Geom geom1 = new Geom();       
        geom1.NoFill.Value = BOOL.Undefined;
        geom1.NoLine.Value = BOOL.Undefined;
        geom1.NoShow.Value = BOOL.Undefined;
        geom1.NoSnap.Value = BOOL.Undefined;            
        geom1.IX = 0;            
        shape.Geoms.Add(geom1);


        // Rows IX 1 to 5 trace the same closed rectangle as CreateRectangleShape, using the XForm
        // width and height at creation.
        MoveTo movetoRow2 = new MoveTo();
        movetoRow2.IX = 1;
        movetoRow2.X.Value = 0;
        movetoRow2.Y.Value = 0;
        geom1.CoordinateCol.Add(movetoRow2);
        
        LineTo linetoRow2 = new LineTo();
        linetoRow2.IX = 2;
        linetoRow2.X.Value = shape.XForm.Width.Value;
        linetoRow2.Y.Value = 0;
        geom1.CoordinateCol.Add(linetoRow2);
        
        linetoRow2 = new LineTo();
        linetoRow2.IX = 3;
        linetoRow2.X.Value = shape.XForm.Width.Value;
        linetoRow2.Y.Value = shape.XForm.Height.Value;
        geom1.CoordinateCol.Add(linetoRow2);
        
        linetoRow2 = new LineTo();
        linetoRow2.IX = 4;
        linetoRow2.X.Value = 0;
        linetoRow2.Y.Value = shape.XForm.Height.Value;
        geom1.CoordinateCol.Add(linetoRow2);
        
        linetoRow2 = new LineTo();
        linetoRow2.IX = 5;
        linetoRow2.X.Value = 0;
        linetoRow2.Y.Value = 0;
        geom1.CoordinateCol.Add(linetoRow2);
        
        shape.Text.Value.Add(new Cp(0));
        // This is a second call to the default naming, not a read of shape.NameU; its result
        // becomes the shape's visible text after the Cp(0) marker.
        string name = dia.GetDefaultNameU(dia.GetDefaultId(), dia.GetDefaultSheetType());
        shape.Text.Value.Add(new Txt(name));
        
        return shape;
    }
}
