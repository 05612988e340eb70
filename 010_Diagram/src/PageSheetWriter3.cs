/*
 * Loads a page sheet's settings from a token-driven source into the PageSheet of a Diagram. OnEnd
 * walks the tokens, offers each name to five property binders, and sends four section names to
 * dedicated readers. RegisterChildren instead builds a handler table from four of the binders plus
 * two invoker entries. ReadStyleSheets fills the unique ID and resolves the fill, line and text
 * style indices against the diagram's style sheets. The many per-cell methods hand a cell to qgd;
 * for enumerated cells they also read an integer through qgf().dsr and store it as the cell's
 * value.
 */
using Aspose.Diagram;

internal sealed class PageSheetWriter3 : SectionElement
{
  /// <summary>
  /// Supplies the style sheets that ReadStyleSheets resolves indices against.
  /// </summary>
  private Diagram diagram;
  /// <summary>
  /// Receives every value the methods below assign; passed in by the caller and changed in place.
  /// </summary>
  private PageSheet pageSheet;

  /// <summary>
  /// The base gets the page sheet's aesq() value and the loader; the diagram and sheet are kept for
  /// the later reads.
  /// </summary>
  public PageSheetWriter3(Diagram dest, PageSheet items, DisposableBase loader)
    : base(items.aesq(), loader)
  {
    this.pageSheet = items;
    this.diagram = dest;
  }

  protected override void OnEnd()
  {
    // The binders are rebuilt on each OnEnd call, all sharing the same qgf() source the section
    // readers use.
    PageSheetWriter pageProps = new PageSheetWriter(this.pageSheet.PageProps, this.qgf());
    PageLayoutProperties layout = new PageLayoutProperties(this.pageSheet.PageLayout, this.qgf());
    PrintPropsSerializer printProps = new PrintPropsSerializer(this.pageSheet.PrintProps, this.qgf());
    ThemePropsWriter themeProps = new ThemePropsWriter(this.pageSheet.aesu(), this.qgf());
    RulerGridBinder rulerGrid = new RulerGridBinder(this.pageSheet.RulerGrid, this.qgf());
    TokenReader tokenReader = new TokenReader();
    // Seeds the reader's name with an empty string before the first dss call.
    tokenReader.ooh(string.Empty);
    // The loop runs as long as qgb.dss returns true for this reader and qge().wom(); each pass
    // handles one token name.
    while (this.qgb.dss(tokenReader, this.qge().wom()))
    {
      // Every name is offered to all five binders in turn, whether or not an earlier one acted on
      // it, and then to the section checks below.
      pageProps.SetPageProperty(tokenReader.ooh());
      layout.ApplyNamedProperty(tokenReader.ooh());
      printProps.ApplyPrintSetting(tokenReader.ooh());
      themeProps.DispatchName(tokenReader.ooh());
      rulerGrid.ApplyRulerSetting(tokenReader.ooh());
      // A null name skips only the section checks; it does not end the loop, which dss alone
      // controls.
      string name = tokenReader.ooh();
      if (name == null)
        continue;
      // Only these four names open nested readers; any other name gets no further action here.
      if (name == StringTable.GetString2(-231413214))
        this.WriteUsers();
      else if (name == StringTable.GetString2(-231373231))
        this.WriteLayers();
      else if (name == StringTable.GetString2(-231439610))
        this.WriteProps();
      else if (name == StringTable.GetString2(-231388713))
        this.WriteSmartTags();
    }
  }

  /// <summary>
  /// Builds the lookup from the binders' own tables. Unlike OnEnd, it leaves out the theme binder,
  /// passes qgb instead of qgf(), and gives invokers only to the users and layers sections, each
  /// bound to this object by a method name string.
  /// </summary>
  protected void RegisterChildren()
  {
    this.qgd().RegisterAll(new PageSheetWriter(this.pageSheet.PageProps, this.qgb).qgd());
    this.qgd().RegisterAll(new PageLayoutProperties(this.pageSheet.PageLayout, this.qgb).qgd());
    this.qgd().RegisterAll(new PrintPropsSerializer(this.pageSheet.PrintProps, this.qgb).qgd());
    this.qgd().RegisterAll(new RulerGridBinder(this.pageSheet.RulerGrid, this.qgb).qgd());
    this.qgd().Register(StringTable.GetString2(-231413214), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231424771)) });
    this.qgd().Register(StringTable.GetString2(-231373231), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231394381)) });
  }

  protected override void ReadStyleSheets()
  {
    // The current UniqueID is passed as dsr's fallback argument, just as -1 is passed for the
    // three style indices.
    this.pageSheet.UniqueID = this.qgf().dsr(StringTable.GetString2(-231424819), this.pageSheet.UniqueID);
    int fillStyle = this.qgf().dsr(StringTable.GetString2(-231424804), -1);
    int lineStyle = this.qgf().dsr(StringTable.GetString2(-231424852), -1);
    int textStyle = this.qgf().dsr(StringTable.GetString2(-231424836), -1);
    // Each index, -1 included, goes through GetStyleSheet; what -1 resolves to depends on that
    // method.
    this.pageSheet.FillStyle = this.diagram.StyleSheets.GetStyleSheet(fillStyle);
    this.pageSheet.LineStyle = this.diagram.StyleSheets.GetStyleSheet(lineStyle);
    this.pageSheet.TextStyle = this.diagram.StyleSheets.GetStyleSheet(textStyle);
  }

  /// <summary>
  /// Each of the four section methods builds a reader over qge(), the matching page-sheet
  /// collection and qgf(), then runs it; OnEnd calls them by section name.
  /// </summary>
  public void WriteUsers() => new UserSectionReader(this.qge(), this.pageSheet.Users, this.qgf()).__nfc56b58b819c01dce6a03b61();

  public void WriteSmartTags() => new SmartTagDefReader(this.qge(), this.pageSheet.SmartTagDefs, this.qgf()).__nfc56b58b819c01dce6a03b61();

  public void WriteProps() => new PropReader2(this.qge(), this.pageSheet.Props, this.qgf()).__nfc56b58b819c01dce6a03b61();

  public void WriteLayers() => new LayerSerializer(this.qge(), this.pageSheet.Layers, this.qgf()).__nfc56b58b819c01dce6a03b61();

  /// <summary>
  /// Scalar page cells are handed straight to qgd; the scalar layout and print cells below follow
  /// the same one-call pattern.
  /// </summary>
  public void WritePageWidth() => this.qgd(this.pageSheet.PageProps.PageWidth);

  public void WritePageHeight() => this.qgd(this.pageSheet.PageProps.PageHeight);

  public void WriteShadowOffsetX() => this.qgd(this.pageSheet.PageProps.ShdwOffsetX);

  public void WriteShadowOffsetY() => this.qgd(this.pageSheet.PageProps.ShdwOffsetY);

  public void WritePageScale() => this.qgd(this.pageSheet.PageProps.PageScale);

  public void WriteDrawingScale() => this.qgd(this.pageSheet.PageProps.DrawingScale);

  /// <summary>
  /// Enumerated cells first pass their Ufe part to qgd, then cast the dsr result for a shared
  /// attribute key to the cell's enum type, with int.MinValue as the fallback argument.
  /// </summary>
  public void WriteDrawingSizeType()
  {
    this.qgd(this.pageSheet.PageProps.DrawingSizeType.Ufe);
    // A fallback of int.MinValue is cast to the enum as is, so Value can hold a number outside the
    // named members.
    this.pageSheet.PageProps.DrawingSizeType.Value = (DrawingSizeTypeValue) this.qgf().dsr(StringTable.GetString2(-231423295), int.MinValue);
  }

  /// <summary>
  /// Same two-step pattern as WriteDrawingSizeType, with the same attribute key; the other
  /// enumerated setters below repeat it.
  /// </summary>
  public void WriteDrawingScaleType()
  {
    this.qgd(this.pageSheet.PageProps.DrawingScaleType.Ufe);
    this.pageSheet.PageProps.DrawingScaleType.Value = (DrawingScaleTypeValue) this.qgf().dsr(StringTable.GetString2(-231423295), int.MinValue);
  }

  public void WriteInhibitSnap() => this.qgd(this.pageSheet.PageProps.InhibitSnap);

  public void WriteUIVisibility()
  {
    this.qgd(this.pageSheet.PageProps.UIVisibility.Ufe);
    this.pageSheet.PageProps.UIVisibility.Value = (UIVisibilityValue) this.qgf().dsr(StringTable.GetString2(-231423295), int.MinValue);
  }

  public void WriteShadowType()
  {
    this.qgd(this.pageSheet.PageProps.ShdwType.Ufe);
    this.pageSheet.PageProps.ShdwType.Value = (ShdwTypeValue) this.qgf().dsr(StringTable.GetString2(-231423295), int.MinValue);
  }

  public void WriteShadowObliqueAngle() => this.qgd(this.pageSheet.PageProps.ShdwObliqueAngle);

  public void WriteShadowScaleFactor() => this.qgd(this.pageSheet.PageProps.ShdwScaleFactor);

  public void WriteDrawingResizeType()
  {
    this.qgd(this.pageSheet.PageProps.DrawingResizeType.Ufe);
    this.pageSheet.PageProps.DrawingResizeType.Value = (DrawingResizeTypeValue) this.qgf().dsr(StringTable.GetString2(-231423295), int.MinValue);
  }

  /// <summary>
  /// From here on the cells belong to PageLayout instead of PageProps, read through the same qgd
  /// and dsr calls.
  /// </summary>
  public void WriteResizePage() => this.qgd(this.pageSheet.PageLayout.ResizePage);

  public void WriteEnableGrid() => this.qgd(this.pageSheet.PageLayout.EnableGrid);

  public void WriteDynamicsOff() => this.qgd(this.pageSheet.PageLayout.DynamicsOff);

  public void WriteCtrlAsInput() => this.qgd(this.pageSheet.PageLayout.CtrlAsInput);

  public void WritePlaceStyle()
  {
    this.qgd(this.pageSheet.PageLayout.PlaceStyle.Ufe);
    this.pageSheet.PageLayout.PlaceStyle.Value = (PlaceStyleValue) this.qgf().dsr(StringTable.GetString2(-231423295), int.MinValue);
  }

  public void WriteRouteStyle()
  {
    this.qgd(this.pageSheet.PageLayout.RouteStyle.Ufe);
    this.pageSheet.PageLayout.RouteStyle.Value = (RouteStyleValue) this.qgf().dsr(StringTable.GetString2(-231423295), int.MinValue);
  }

  /// <summary>
  /// Same two-step pattern; only the target cell and enum type change.
  /// </summary>
  public void WritePlaceDepth()
  {
    this.qgd(this.pageSheet.PageLayout.PlaceDepth.Ufe);
    this.pageSheet.PageLayout.PlaceDepth.Value = (PlaceDepthValue) this.qgf().dsr(StringTable.GetString2(-231423295), int.MinValue);
  }

  public void WritePlowCode() => this.qgd(this.pageSheet.PageLayout.PlowCode);

  public void WriteLineJumpCode()
  {
    this.qgd(this.pageSheet.PageLayout.LineJumpCode.Ufe);
    this.pageSheet.PageLayout.LineJumpCode.Value = (LineJumpCodeValue) this.qgf().dsr(StringTable.GetString2(-231423295), int.MinValue);
  }

  public void WriteLineJumpStyle()
  {
    this.qgd(this.pageSheet.PageLayout.LineJumpStyle.Ufe);
    this.pageSheet.PageLayout.LineJumpStyle.Value = (LineJumpStyleValue) this.qgf().dsr(StringTable.GetString2(-231423295), int.MinValue);
  }

  public void WritePageLineJumpDirX()
  {
    this.qgd(this.pageSheet.PageLayout.PageLineJumpDirX.Ufe);
    this.pageSheet.PageLayout.PageLineJumpDirX.Value = (PageLineJumpDirXValue) this.qgf().dsr(StringTable.GetString2(-231423295), int.MinValue);
  }

  public void WritePageLineJumpDirY()
  {
    this.qgd(this.pageSheet.PageLayout.PageLineJumpDirY.Ufe);
    this.pageSheet.PageLayout.PageLineJumpDirY.Value = (PageLineJumpDirYValue) this.qgf().dsr(StringTable.GetString2(-231423295), int.MinValue);
  }

  public void WriteLineToNodeX() => this.qgd(this.pageSheet.PageLayout.LineToNodeX);

  public void WriteLineToNodeY() => this.qgd(this.pageSheet.PageLayout.LineToNodeY);

  public void WriteBlockSizeX() => this.qgd(this.pageSheet.PageLayout.BlockSizeX);

  public void WriteBlockSizeY() => this.qgd(this.pageSheet.PageLayout.BlockSizeY);

  public void WriteAvenueSizeX() => this.qgd(this.pageSheet.PageLayout.AvenueSizeX);

  public void WriteAvenueSizeY() => this.qgd(this.pageSheet.PageLayout.AvenueSizeY);

  public void WriteLineToLineX() => this.qgd(this.pageSheet.PageLayout.LineToLineX);

  public void WriteLineToLineY() => this.qgd(this.pageSheet.PageLayout.LineToLineY);

  public void WriteLineJumpFactorX() => this.qgd(this.pageSheet.PageLayout.LineJumpFactorX);

  public void WriteLineJumpFactorY() => this.qgd(this.pageSheet.PageLayout.LineJumpFactorY);

  public void WriteLineAdjustFrom()
  {
    this.qgd(this.pageSheet.PageLayout.LineAdjustFrom.Ufe);
    this.pageSheet.PageLayout.LineAdjustFrom.Value = (LineAdjustFromValue) this.qgf().dsr(StringTable.GetString2(-231423295), int.MinValue);
  }

  public void WriteLineAdjustTo()
  {
    this.qgd(this.pageSheet.PageLayout.LineAdjustTo.Ufe);
    this.pageSheet.PageLayout.LineAdjustTo.Value = (LineAdjustToValue) this.qgf().dsr(StringTable.GetString2(-231423295), int.MinValue);
  }

  public void WritePlaceFlip()
  {
    this.qgd(this.pageSheet.PageLayout.PlaceFlip.Ufe);
    // Value is set first from dsx() and then from dsr(), so the dsr result, or its int.MinValue
    // fallback, is what stays.
    this.pageSheet.PageLayout.PlaceFlip.Value = (PlaceFlipValue) this.qgf().dsx();
    this.pageSheet.PageLayout.PlaceFlip.Value = (PlaceFlipValue) this.qgf().dsr(StringTable.GetString2(-231423295), int.MinValue);
  }

  public void WriteLineRouteExt()
  {
    this.qgd(this.pageSheet.PageLayout.LineRouteExt.Ufe);
    this.pageSheet.PageLayout.LineRouteExt.Value = (LineRouteExtValue) this.qgf().dsr(StringTable.GetString2(-231423295), int.MinValue);
  }

  public void WritePageShapeSplit() => this.qgd(this.pageSheet.PageLayout.PageShapeSplit);

  public void WriteAvoidPageBreaks() => this.qgd(this.pageSheet.PageLayout.AvoidPageBreaks);

  /// <summary>
  /// The margin, scale, page-count and centring cells from here on belong to PrintProps.
  /// </summary>
  public void WritePageLeftMargin() => this.qgd(this.pageSheet.PrintProps.PageLeftMargin);

  public void WritePageRightMargin() => this.qgd(this.pageSheet.PrintProps.PageRightMargin);

  public void WritePageTopMargin() => this.qgd(this.pageSheet.PrintProps.PageTopMargin);

  public void WritePageBottomMargin() => this.qgd(this.pageSheet.PrintProps.PageBottomMargin);

  public void WriteScaleX() => this.qgd(this.pageSheet.PrintProps.ScaleX);

  public void WriteScaleY() => this.qgd(this.pageSheet.PrintProps.ScaleY);

  public void WritePagesX() => this.qgd(this.pageSheet.PrintProps.PagesX);

  public void WritePagesY() => this.qgd(this.pageSheet.PrintProps.PagesY);

  public void WriteCenterX() => this.qgd(this.pageSheet.PrintProps.CenterX);

  public void WriteCenterY() => this.qgd(this.pageSheet.PrintProps.CenterY);

  public void WriteOnPage() => this.qgd(this.pageSheet.PrintProps.OnPage);

  public void WritePrintGrid() => this.qgd(this.pageSheet.PrintProps.PrintGrid);

  public void WritePrintPageOrientation()
  {
    this.qgd(this.pageSheet.PrintProps.PrintPageOrientation.Ufe);
    // Orientation is stored through aevg instead of a Value assignment, unlike the other
    // enumerated cells.
    this.pageSheet.PrintProps.PrintPageOrientation.aevg((PrintPageOrientationValue) this.qgf().dsr(StringTable.GetString2(-231423295), int.MinValue));
  }

  /// <summary>
  /// Paper kind and source are scalar cells, passed to qgd with no dsr read.
  /// </summary>
  public void WritePaperKind() => this.qgd(this.pageSheet.PrintProps.PaperKind);

  public void WritePaperSource() => this.qgd(this.pageSheet.PrintProps.PaperSource);
}
