/// <summary>
/// Declares the shared contracts, enumerations and plain data holders for document-processing code:
/// a table of Word binary property-modifier (sprm) codes, Office blip types, tokenizer token kinds,
/// and matrix, text-building, rendering and visitor interfaces. No member here has a body, so all
/// behaviour lives in implementers. The only state is the public fields of four small sealed
/// classes, which enforce no invariants of their own. PendingState and CursorState3 keep
/// object-typed slots, so a value type stored there is boxed and readers must cast it back. For
/// each enum, the number a member carries, whether explicit or implied by its position, is what a
/// stored or parsed value maps to.
/// </summary>
internal sealed class PendingState
{
    public object Payload;
    public object Owner;
    public int Version;
}

/// <summary>
/// Finish takes no argument and returns nothing, so whatever an implementation builds from the
/// VisitNode, VisitPoint and VisitReference calls has to be kept in its own fields or pushed out as
/// a side effect.
/// </summary>
internal interface IElementVisitor2 : ITransformTarget
{
   void VisitNode(FieldMember p0);
   void VisitPoint(Point2D p0);
   void VisitReference(EventMember p0);
   void Finish();
}

internal interface ILifecycleHooks
{
   void Begin();
   void End();
}

/// <summary>
/// Key and Value are object, so storing an int or other struct boxes it. Flags is a plain int with
/// no defined bits here, so its meaning rests entirely on the code that sets it.
/// </summary>
internal sealed class CursorState3
{
    public object Key;
    public object Value;
    public int Flags;
}

/// <summary>
/// Because the provider is IDisposable, the caller that obtains it owns it and must call Dispose,
/// typically through a using block, once it has finished calling OpenStream.
/// </summary>
internal interface IStreamProvider3 : System.IDisposable
{
   IRenderOptions OpenStream();
}

internal interface INamedFilter
{
   string GetLabel();
   bool Matches(IDocumentOptions p0);
}

internal interface ITransformer3
{
   DocumentItem Transform(DocumentItem p0);
}

/// <summary>
/// Fixing the base's type argument to DrawingAdapter means a subclass only supplies OnResult, and
/// the SegmentInfo it receives is bound to that same DrawingAdapter type.
/// </summary>
internal abstract class ResultSinkBase : tre<DrawingAdapter>
{
   public abstract void OnResult(SegmentInfo<DrawingAdapter> p0);
}

/// <summary>
/// Each value is a 16-bit sprm from the Word binary format. Bits 0–8 hold the operation index, bit
/// 9 the special-handling flag, bits 10–12 the group (1 paragraph, 2 character, 3 picture, 4
/// section, 5 table), and bits 13–15 the operand size. A 16-bit code read from a file converts to
/// this enum even when it matches no member, so a switch over it needs a default case.
/// </summary>
internal enum SprmCode : int
{
   /// <summary>
   /// Character modifiers start here. Example: sprmCFBold is 2101 = 0x0835, giving operand-size
   /// code 0 (a one-byte toggle operand), group 2 (character) and index 0x35.
   /// </summary>
   sprmCFRMarkDel = 2048,
   sprmCFRMarkIns = 2049,
   sprmCFFldVanish = 2050,
   sprmCPicLocation = 27139,
   sprmCIbstRMark = 18436,
   sprmCDttmRMark = 26629,
   sprmCFData = 2054,
   sprmCIdslRMark = 18439,
   sprmCSymbol = 27145,
   sprmCFOle2 = 2058,
   sprmCHighlight = 10764,
   sprmCFWebHidden = 2065,
   sprmCRsidProp = 26645,
   sprmCRsidText = 26646,
   sprmCRsidRMDel = 26647,
   sprmCFSpecVanish = 2072,
   sprmCFMathPr = 51226,
   sprmCIstd = 18992,
   sprmCIstdPermute = 51761,
   sprmCPlain = 10803,
   sprmCKcd = 10804,
   sprmCFBold = 2101,
   sprmCFItalic = 2102,
   sprmCFStrike = 2103,
   sprmCFOutline = 2104,
   sprmCFShadow = 2105,
   sprmCFSmallCaps = 2106,
   sprmCFCaps = 2107,
   sprmCFVanish = 2108,
   sprmCKul = 10814,
   sprmCDxaSpace = 34880,
   sprmCIco = 10818,
   sprmCHps = 19011,
   sprmCHpsPos = 18501,
   sprmCMajority = 51783,
   sprmCIss = 10824,
   sprmCHpsKern = 18507,
   sprmCHresi = 18510,
   sprmCRgFtc0 = 19023,
   sprmCRgFtc1 = 19024,
   sprmCRgFtc2 = 19025,
   sprmCCharScale = 18514,
   sprmCFDStrike = 10835,
   sprmCFImprint = 2132,
   sprmCFSpec = 2133,
   sprmCFObj = 2134,
   sprmCPropRMark90 = 51799,
   sprmCFEmboss = 2136,
   sprmCSfxText = 10329,
   sprmCFBiDi = 2138,
   sprmCFBoldBi = 2140,
   sprmCFItalicBi = 2141,
   sprmCFtcBi = 19038,
   sprmCLidBi = 18527,
   sprmCIcoBi = 19040,
   sprmCHpsBi = 19041,
   sprmCDispFldRMark = 51810,
   sprmCIbstRMarkDel = 18531,
   sprmCDttmRMarkDel = 26724,
   sprmCBrc80 = 26725,
   sprmCShd80 = 18534,
   sprmCIdslRMarkDel = 18535,
   sprmCFUsePgsuSettings = 2152,
   sprmCRgLid0_80 = 18541,
   sprmCRgLid1_80 = 18542,
   sprmCIdctHint = 10351,
   sprmCCv = 26736,
   sprmCShd = 51825,
   sprmCBrc = 51826,
   sprmCRgLid0 = 18547,
   sprmCRgLid1 = 18548,
   sprmCFNoProof = 2165,
   sprmCFitText = 51830,
   sprmCCvUl = 26743,
   sprmCFELayout = 51832,
   sprmCLbcCRJ = 10361,
   sprmCFComplexScripts = 2178,
   sprmCWall = 10883,
   sprmCCnf = 51845,
   sprmCNeedFontFixup = 10886,
   sprmCPbiIBullet = 26759,
   sprmCPbiGrf = 18568,
   sprmCPropRMark = 51849,
   sprmCFSdtVanish = 10896,
   sprmCHsp = 27154,
   /// <summary>
   /// Paragraph modifiers start here. Example: sprmPJc80 is 9219 = 0x2403, giving size code 1
   /// (one-byte operand), group 1 (paragraph) and index 3.
   /// </summary>
   sprmPIstd = 17920,
   sprmPIstdPermute = 50689,
   sprmPIncLvl = 9730,
   sprmPJc80 = 9219,
   sprmPFKeep = 9221,
   sprmPFKeepFollow = 9222,
   sprmPFPageBreakBefore = 9223,
   sprmPIlvl = 9738,
   sprmPIlfo = 17931,
   sprmPFNoLineNumb = 9228,
   sprmPChgTabsPapx = 50701,
   sprmPDxaRight80 = 33806,
   sprmPDxaLeft80 = 33807,
   sprmPNest80 = 17936,
   sprmPDxaLeft180 = 33809,
   sprmPDyaLine = 25618,
   sprmPDyaBefore = 42003,
   sprmPDyaAfter = 42004,
   sprmPChgTabs = 50709,
   sprmPFInTable = 9238,
   sprmPFTtp = 9239,
   sprmPDxaAbs = 33816,
   sprmPDyaAbs = 33817,
   sprmPDxaWidth = 33818,
   sprmPPc = 9755,
   sprmPWr = 9251,
   /// <summary>
   /// Compare sprmPBrcTop80 = 25636 = 0x6424 (size code 3, a fixed four-byte operand) with
   /// sprmPBrcTop below, 50766 = 0xC64E (size code 6, a variable-length operand whose length is
   /// stored in front of it). A reader must use the size bits, not the name, to know how many bytes
   /// to skip.
   /// </summary>
   sprmPBrcTop80 = 25636,
   sprmPBrcLeft80 = 25637,
   sprmPBrcBottom80 = 25638,
   sprmPBrcRight80 = 25639,
   sprmPBrcBetween80 = 25640,
   sprmPBrcBar80 = 26153,
   sprmPFNoAutoHyph = 9258,
   sprmPWHeightAbs = 17451,
   sprmPDcs = 17452,
   sprmPShd80 = 17453,
   sprmPDyaFromText = 33838,
   sprmPDxaFromText = 33839,
   sprmPFLocked = 9264,
   sprmPFWidowControl = 9265,
   sprmPFKinsoku = 9267,
   sprmPFWordWrap = 9268,
   sprmPFOverflowPunct = 9269,
   sprmPFTopLinePunct = 9270,
   sprmPFAutoSpaceDE = 9271,
   sprmPFAutoSpaceDN = 9272,
   sprmPWAlignFont = 17465,
   sprmPFrameTextFlow = 17466,
   sprmPOutLvl = 9792,
   sprmPFBiDi = 9281,
   sprmPFNumRMIns = 9283,
   sprmPNumRM = 50757,
   sprmPHugePapx = 26182,
   sprmPFUsePgsuSettings = 9287,
   sprmPFAdjustRight = 9288,
   sprmPItap = 26185,
   sprmPDtap = 26186,
   sprmPFInnerTableCell = 9291,
   sprmPFInnerTtp = 9292,
   sprmPShd = 50765,
   sprmPBrcTop = 50766,
   sprmPBrcLeft = 50767,
   sprmPBrcBottom = 50768,
   sprmPBrcRight = 50769,
   sprmPBrcBetween = 50770,
   sprmPBrcBar = 50771,
   sprmPDxcRight = 17493,
   sprmPDxcLeft = 17494,
   sprmPDxcLeft1 = 17495,
   sprmPDylBefore = 17496,
   sprmPDylAfter = 17497,
   sprmPFOpenTch = 9306,
   sprmPFDyaBeforeAuto = 9307,
   sprmPFDyaAfterAuto = 9308,
   sprmPDxaRight = 33885,
   sprmPDxaLeft = 33886,
   sprmPNest = 18015,
   sprmPDxaLeft1 = 33888,
   sprmPJc = 9313,
   sprmPFNoAllowOverlap = 9314,
   sprmPWall = 9828,
   sprmPIpgp = 25701,
   sprmPCnf = 50790,
   sprmPRsid = 25703,
   sprmPIstdListPermute = 50793,
   sprmPTableProps = 25707,
   sprmPTIstdInfo = 50796,
   sprmPFContextualSpacing = 9325,
   sprmPPropRMark = 50799,
   sprmPFMirrorIndents = 9328,
   sprmPTtwo = 9329,
   /// <summary>
   /// Table modifiers start here. Example: sprmTDefTable is 54792 = 0xD608, giving size code 6
   /// (variable length), group 5 (table), special flag set and index 8.
   /// </summary>
   sprmTJc90 = 21504,
   sprmTDxaLeft = 38401,
   sprmTDxaGapHalf = 38402,
   sprmTFCantSplit90 = 13315,
   sprmTTableHeader = 13316,
   sprmTTableBorders80 = 54789,
   sprmTDyaRowHeight = 37895,
   sprmTDefTable = 54792,
   sprmTDefTableShd80 = 54793,
   sprmTTlp = 29706,
   sprmTFBiDi = 22027,
   sprmTDefTableShd3rd = 54796,
   sprmTPc = 13837,
   sprmTDxaAbs = 37902,
   sprmTDyaAbs = 37903,
   sprmTDxaFromText = 37904,
   sprmTDyaFromText = 37905,
   sprmTDefTableShd = 54802,
   sprmTTableBorders = 54803,
   sprmTTableWidth = 62996,
   sprmTFAutofit = 13845,
   sprmTDefTableShd2nd = 54806,
   sprmTWidthBefore = 62999,
   sprmTWidthAfter = 63000,
   sprmTFKeepFollow = 13849,
   sprmTBrcTopCv = 54810,
   sprmTBrcLeftCv = 54811,
   sprmTBrcBottomCv = 54812,
   sprmTBrcRightCv = 54813,
   sprmTDxaFromTextRight = 37918,
   sprmTDyaFromTextBottom = 37919,
   sprmTSetBrc80 = 54816,
   sprmTInsert = 30241,
   sprmTDelete = 22050,
   sprmTDxaCol = 30243,
   sprmTMerge = 22052,
   sprmTSplit = 22053,
   sprmTTextFlow = 30249,
   sprmTVertMerge = 54827,
   sprmTVertAlign = 54828,
   sprmTSetShd = 54829,
   sprmTSetShdOdd = 54830,
   sprmTSetBrc = 54831,
   sprmTCellPadding = 54834,
   sprmTCellSpacingDefault = 54835,
   sprmTCellPaddingDefault = 54836,
   sprmTCellWidth = 54837,
   sprmTFitText = 63030,
   sprmTFCellNoWrap = 54841,
   sprmTIstd = 22074,
   sprmTCellPaddingStyle = 54846,
   sprmTCellFHideMark = 54850,
   sprmTSetShdTable = 54880,
   sprmTWidthIndent = 63073,
   sprmTCellBrcType = 54882,
   sprmTFBiDi90 = 22116,
   sprmTFNoAllowOverlap = 13413,
   sprmTFCantSplit = 13414,
   sprmTPropRMark = 54887,
   sprmTWall = 13928,
   sprmTIpgp = 29801,
   sprmTCnf = 54890,
   sprmTDefTableShdRaw = 54896,
   sprmTDefTableShdRaw2nd = 54897,
   sprmTDefTableShdRaw3rd = 54898,
   sprmTRsid = 29817,
   sprmTCellVertAlignStyle = 13436,
   sprmTCellNoWrapStyle = 13437,
   sprmTCellBrcTopStyle = 54399,
   sprmTCellBrcBottomStyle = 54912,
   sprmTCellBrcLeftStyle = 54913,
   sprmTCellBrcRightStyle = 54914,
   sprmTCellBrcInsideHStyle = 54915,
   sprmTCellBrcInsideVStyle = 54916,
   sprmTCellBrcTL2BRStyle = 54917,
   sprmTCellBrcTR2BLStyle = 54918,
   sprmTCellShdStyle = 54919,
   sprmTCHorzBands = 13448,
   sprmTCVertBands = 13449,
   sprmTJc = 21642,
   /// <summary>
   /// Section modifiers start here. Example: sprmSXaPage is 45087 = 0xB01F, giving size code 5
   /// (two-byte operand) and group 4 (section).
   /// </summary>
   sprmScnsPgn = 12288,
   sprmSiHeadingPgn = 12289,
   sprmSDxaColWidth = 61955,
   sprmSDxaColSpacing = 61956,
   sprmSFEvenlySpaced = 12293,
   sprmSFProtected = 12294,
   sprmSDmBinFirst = 20487,
   sprmSDmBinOther = 20488,
   sprmSBkc = 12297,
   sprmSFTitlePage = 12298,
   sprmSCcolumns = 20491,
   sprmSDxaColumns = 36876,
   sprmSNfcPgn = 12302,
   sprmSFPgnRestart = 12305,
   sprmSFEndnote = 12306,
   sprmSLnc = 12307,
   sprmSNLnnMod = 20501,
   sprmSDxaLnn = 36886,
   sprmSDyaHdrTop = 45079,
   sprmSDyaHdrBottom = 45080,
   sprmSLBetween = 12313,
   sprmSVjc = 12314,
   sprmSLnnMin = 20507,
   sprmSPgnStart97 = 20508,
   sprmSBOrientation = 12317,
   sprmSXaPage = 45087,
   sprmSYaPage = 45088,
   sprmSDxaLeft = 45089,
   sprmSDxaRight = 45090,
   sprmSDyaTop = 36899,
   sprmSDyaBottom = 36900,
   sprmSDzaGutter = 45093,
   sprmSDmPaperReq = 20518,
   sprmSFBiDi = 12840,
   sprmSFRTLGutter = 12842,
   sprmSBrcTop80 = 28715,
   sprmSBrcLeft80 = 28716,
   sprmSBrcBottom80 = 28717,
   sprmSBrcRight80 = 28718,
   sprmSPgbProp = 21039,
   sprmSDxtCharSpace = 28720,
   sprmSDyaLinePitch = 36913,
   sprmSClm = 20530,
   sprmSTextFlow = 20531,
   sprmSBrcTop = 53812,
   sprmSBrcLeft = 53813,
   sprmSBrcBottom = 53814,
   sprmSBrcRight = 53815,
   sprmSWall = 12857,
   sprmSRsid = 28730,
   sprmSFpc = 12347,
   sprmSRncFtn = 12348,
   sprmSRncEdn = 12350,
   sprmSNFtn = 20543,
   sprmSNfcFtnRef = 20544,
   sprmSNEdn = 20545,
   sprmSNfcEdnRef = 20546,
   sprmSPropRMark = 53827,
   sprmSPgnStart = 28740,
   /// <summary>
   /// Picture modifiers start here. Example: sprmPicBrcTop80 is 27650 = 0x6C02, giving size code 3
   /// (four-byte operand) and group 3 (picture).
   /// </summary>
   sprmPicBrcTop80 = 27650,
   sprmPicBrcLeft80 = 27651,
   sprmPicBrcBottom80 = 27652,
   sprmPicBrcRight80 = 27653,
   sprmPicBrcTop = 52744,
   sprmPicBrcLeft = 52745,
   sprmPicBrcBottom = 52746,
   sprmPicBrcRight = 52747,
}

internal interface IContentSource2 : IContentOperator, ContentItem2, ChildPage, IContainerNode
{
   INamedNodeCollection CreateBounds();
   IFlowNode CreateOptions();
}

/// <summary>
/// OnError accepts only an IOException, so failures of other exception types cannot be reported
/// through this listener without being wrapped.
/// </summary>
internal interface IErrorListener : IBufferSink
{
   void OnError(object p0, System.IO.IOException p1);
   void OnProgress(object p0, int p1);
}

internal interface ICursor
{
   bool IsReady();
   object GetState();
   void Reset();
}

[System.Runtime.InteropServices.ComVisible(true)]
[Priority((PriorityLevel)1)]
internal interface IComBridge
{
   xwa ResolveBridge(IOutlineTree p0);
}

/// <summary>
/// Numbering starts at 1, so default(LengthUnit2), the value of an unassigned field, is 0 and
/// matches no member. Code switching on this enum must handle that value.
/// </summary>
internal enum LengthUnit2 : int
{
   FontRelative = 1,
   ViewportRelative = 2,
   Length = 3,
   Angle = 4,
   Time = 5,
   Frequency = 6,
   Resolution = 7,
   Percentage = 8,
}

internal interface IValueHolder9
{
   int GetCount();
   void SetCount(int p0);
}

internal interface INameRegistry
{
   CatalogEntry FindEntry(string p0, string p1);
   System.Collections.Generic.IList<CatalogEntry> GetAllEntries();
}

/// <summary>
/// The method is internal abstract, so only classes in the same assembly can derive from this base.
/// It receives the BDC operator object, the PDF marked-content begin operator that carries a
/// property list.
/// </summary>
internal abstract class BdcOperatorHandler
{
   internal abstract void ProcessBdc(DraneZo.Operators.BDC p0);
}

internal interface ILocalizer
{
   string Format(System.Globalization.CultureInfo p0);
   bool IsSupported(string p0);
}

internal interface IGlyphResolver
{
   unf ResolveGlyph(iai p0, int p1);
}

/// <summary>
/// The Accept overloads are chosen at compile time from the argument's static type, so a caller
/// holding an object through a more general reference must cast it before calling Accept for the
/// right overload to be picked.
/// </summary>
internal interface IDrawableVisitor
{
   void Accept(FileEntry p0);
   void Accept(cdl p0);
   void Accept(mgr p0);
   void Accept(TextTable p0);
   void Accept(ezy p0);
}

internal interface IBlockProvider
{
   QualifiedName2[] GetTables();
   ChildNode[] GetGlyphs();
}

/// <summary>
/// Both fields start out null and nothing here ties them together. Code that builds the table must
/// assign Entries and Index, and keep every index value within Entries' bounds, before any lookup.
/// </summary>
internal sealed class LookupTable3
{
    public GlyphData[] Entries;
    public System.Collections.Generic.Dictionary<string, int> Index;
}

internal interface ITimeZoneProvider
{
   System.Collections.Generic.IList<EventBinder> GetRules();
   System.TimeZoneInfo GetZone();
   void SetZone(System.TimeZoneInfo p0);
   IScriptScope ResolveRule(CreationContext p0);
}

internal interface IPlacementLayout : IStyleMetrics, ISized
{
   void Place(Canvas2 p0, System.Drawing.PointF p1, System.Drawing.SizeF p2);
}

internal interface IToggleable2 : PdfObject
{
   bool IsEnabled();
   void SetEnabled(bool p0);
}

internal interface IDualValueSetting : PdfObject
{
   double GetAmount();
   void SetAmount(double p0);
   string GetLabel();
   void SetLabel(string p0);
}

/// <summary>
/// Every method returns ITextBuilder so that calls can be chained. Whether the returned instance is
/// the same object depends on the implementation.
/// </summary>
internal interface ITextBuilder : IThemeHost
{
   ITextBuilder Newline();
   ITextBuilder Indent();
   ITextBuilder Offset(double p0, double p1);
   ITextBuilder Scale(double p0, double p1);
   ITextBuilder Reset();
   ITextBuilder Transform(double p0, double p1, double p2, double p3, double p4, double p5);
   ITextBuilder Write(string p0, double p1, double p2, FontObjectRef p3);
   ITextBuilder Write(string p0, double p1, double p2);
   /// <summary>
   /// A null literal passed as the fourth argument to one of the five-argument Write overloads is
   /// ambiguous between the FontObjectRef, string and ITextRenderingState forms, so callers must
   /// cast it to pick one.
   /// </summary>
   ITextBuilder Write(string p0, double p1, double p2, FontObjectRef p3, double p4);
   /// <summary>
   /// WriteFont takes the same parameter types as the string Write overload below it, so C#
   /// requires it to have a distinct name.
   /// </summary>
   ITextBuilder WriteFont(string p0, double p1, double p2, string p3, double p4);
   ITextBuilder Write(string p0, double p1, double p2, string p3, double p4);
   ITextBuilder Write(string p0, double p1, double p2, ITextRenderingState p3, double p4);
   ITextBuilder Leading(double p0);
   ITextBuilder Kerning(double p0);
   ITextBuilder Spacing(double p0);
   ITextBuilder Size(double p0);
   ITextBuilder SetFont(string p0, double p1);
   ITextBuilder RenderingMode(DraneZo.Text.TextRenderingMode p0);
   ITextBuilder Rise(double p0);
}

/// <summary>
/// The IDisplayNames constraint lets an implementation of Check use that interface's members on p0
/// without casting, and it rejects at compile time any type argument that lacks the interface.
/// </summary>
internal interface IConstraintChecker<T0> where T0 : IDisplayNames
{
   bool Check(T0 p0);
}

[Scriptable]
[InteropMarker]
internal interface IProtocolRegistration
{
   [DomName("registerProtocolHandler")]
   void RegisterProtocolHandler(string p0, string p1);
   [DomName("unregisterProtocolHandler")]
   void UnregisterProtocolHandler(string p0, string p1);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Priority((PriorityLevel)3)]
internal abstract class AccessRuleBase
{
   public abstract bool IsApplicable(HttpContextInfo p0);
}

internal interface IRenderingSettings
{
   bool IsEnabled();
   /// <summary>
   /// IndexerName sets the metadata name of the indexer property, which is the name other .NET
   /// languages see. Item is already the default, so changing this string renames the property for
   /// those callers.
   /// </summary>
   [System.Runtime.CompilerServices.IndexerName("Item")]
   IOperatorSink this[string p0] { get; }
   string GetMode();
   bool IsVisible();
   void SetVisible(bool p0);
   bool IsSmoothed();
   void SetSmoothed(bool p0);
   DraneZo.RenderingOptions GetOptions();
   void SetOptions(DraneZo.RenderingOptions p0);
   bool IsCached();
   void SetCached(bool p0);
   bool IsClipped();
   void SetClipped(bool p0);
   RenderedPage Render(CoreDocument p0, AnnotatedPage p1, IBindingSource p2);
   /// <summary>
   /// This overload also hands back a GraphicsState4 through the out parameter. An implementation
   /// must assign it on every path that returns normally.
   /// </summary>
   RenderedPage Render(CoreDocument p0, AnnotatedPage p1, IBindingSource p2, out GraphicsState4 p3);
   RenderedPage Render(CoreDocument p0, PdfObject p1, IDictionaryMap p2, IBindingSource p3, IMatrixTransform p4);
   RenderedPage Render(System.Collections.Generic.List<IOperatorSink> p0, GraphicsState4 p1);
   System.Collections.Generic.List<IOperatorSink> CollectItems(PdfObject p0, INodeContainer p1);
   RenderedPage Render(CoreDocument p0, PdfObject p1, IDictionaryMap p2, GraphicsState4 p3);
   RenderedPage Render(CoreDocument p0, AnnotatedPage p1, GraphicsState4 p2);
}

internal interface IGeometryProvider
{
   Provider2 GetProvider();
}

/// <summary>
/// The six values can be read one at a time or as the array from GetElements, and written back with
/// SetElements.
/// </summary>
internal interface IMatrixTransform
{
   float GetScaleX();
   float GetScaleY();
   float GetShearX();
   float GetShearY();
   float GetTranslateX();
   float GetTranslateY();
   float[] GetElements();
   IMatrixTransform Clone();
   /// <summary>
   /// Invert, Reset, Multiply, Translate and Combine return void, so they change this instance in
   /// place. Call Clone first if the original matrix is still needed.
   /// </summary>
   void Invert();
   void Reset();
   void Multiply(IMatrixTransform p0);
   /// <summary>
   /// MatrixOrder comes from System.Drawing.Drawing2D and selects whether p0 is prepended or
   /// appended to the product. The single-argument overload above leaves that choice to the
   /// implementation.
   /// </summary>
   void Multiply(IMatrixTransform p0, System.Drawing.Drawing2D.MatrixOrder p1);
   void Translate(float p0, float p1);
   void Combine(IMatrixTransform p0);
   void SetElements(float p0, float p1, float p2, float p3, float p4, float p5);
   void TransformPoint(float p0, float p1, out float p2, out float p3);
   void TransformVector(float p0, float p1, out float p2, out float p3);
   void InverseTransformPoint(float p0, float p1, out float p2, out float p3);
}

[System.Runtime.InteropServices.ComVisible(true)]
[DomName("ChildNode")]
[InteropMarker]
[Priority((PriorityLevel)3)]
internal interface IRemovableNode
{
   [DomName("remove")]
   void Remove();
}

internal interface IPageProcessor
{
   void ProcessPage(DraneZo.Page p0, DraneZo.OperatorCollection p1, DraneZo.Resources p2);
}

internal interface IBinaryReader
{
   ushort ReadUShort(Element6 p0);
   ushort ReadUShort(Node3 p0);
   ulong ReadULong();
}

internal interface IRefreshable
{
   void Refresh();
}

/// <summary>
/// With no explicit numbers, the members take the values 0 to 6 in order, so StartTag is 0 and EOF
/// is 6. Inserting or reordering members changes those values. The Description strings give each
/// member a fixed display text.
/// </summary>
[fag]
internal enum TokenKind7 : int
{
   [System.ComponentModel.Description("StartTag")]
   StartTag,
   [System.ComponentModel.Description("EndTag")]
   EndTag,
   [System.ComponentModel.Description("Character")]
   Character,
   [System.ComponentModel.Description("Comment")]
   Comment,
   [System.ComponentModel.Description("Doctype")]
   Doctype,
   [System.ComponentModel.Description("Attribute")]
   Attribute,
   [System.ComponentModel.Description("EOF")]
   EOF,
}

internal interface IExecutionContext
{
   bool IsEmpty();
   BoundValue GetValue();
   void SetValue(BoundValue p0);
   ConfigContext GetScope();
   IPageContext2 GetTrace();
   BoundValue GetParent();
   BoundValue Resolve(BoundValue p0);
   void Invoke(NamedListNode p0, ConfigContext p1, BoundValue[] p2);
}

internal interface IGraphicsFactory3
{
   IStyleBuilder CreateSpec(qmr p0);
   BrushValue GetItem(int p0);
   BrushValue GetSlot(int p0);
   aiq GetBlock(int p0);
}

internal interface ITypeDescriptor
{
   object GetValue();
   System.Type GetSourceType();
   System.Type GetTargetType();
   ScalarStyle GetMetadata();
}

/// <summary>
/// Parent and Depth are independent fields, so code that re-parents a node must update Depth
/// itself. Nothing here keeps Left at or below Right, or Top at or below Bottom.
/// </summary>
internal sealed class TreeNode7
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Depth;
    public string Label;
    public TreeNode7 Parent;
}

internal interface IContentConverter
{
   INumericInfo Convert(svm p0);
}

internal interface IItemSource3
{
   System.Collections.Generic.IEnumerable<IRingBuffer> GetItems();
}

/// <summary>
/// Values are explicit, 0 to 3, so reordering the members does not change them, and
/// default(Direction2) is RIGHT.
/// </summary>
internal enum Direction2 : int
{
   RIGHT = 0,
   LEFT = 1,
   UP = 2,
   DOWN = 3,
}

internal interface IDrawingHolder
{
   IReadyNotifier GetDrawing();
   void SetDrawing(IReadyNotifier p0);
}

/// <summary>
/// Center is 0, so it is also the value of any Alignment7 field that was never assigned.
/// </summary>
internal enum Alignment7 : int
{
   Center = 0,
   LeftJustified = 1,
   RightJustified = 2,
   FullyJustified = 3,
}

/// <summary>
/// Every method takes an object first, and every method except Flush ends with an IRange. Several
/// numbered variants share the signature (object, string, string, IRange), so callers can tell them
/// apart only by name.
/// </summary>
internal interface IRecordWriter : IBufferSink
{
   void Emit(object p0, string p1, AttributeKey2 p2, IRange p3);
   void Emit(object p0, string p1, string p2, string p3, bool p4, IRange p5);
   void Emit(object p0, string p1, AttributeKey2 p2, string p3, IRange p4);
   void Emit(object p0, string p1, string p2, bool p3, IRange p4);
   void Emit8(object p0, string p1, string p2, IRange p3);
   void Emit2(object p0, string p1, string p2, bool p3, IRange p4);
   void Emit5(object p0, string p1, string p2, IRange p3);
   void Emit9(object p0, string p1, string p2, IRange p3);
   void Emit(object p0, IRange p1);
   void Emit3(object p0, string p1, string p2, IRange p3);
   void Emit2(object p0, string p1, string p2, IRange p3);
   void Emit(object p0, string p1, AttributeKey2 p2, bool p3, IRange p4);
   void EmitError(object p0, string p1, string p2, string p3, EvaluationException p4, IRange p5);
   void Emit(object p0, string p1, string p2, IRange p3);
   void Emit3(object p0, string p1, IRange p2);
   void EmitError(object p0, string p1, UnsupportedException p2, IRange p3);
   void Emit(object p0, string p1, string p2, string p3, IRange p4);
   void Emit7(object p0, string p1, string p2, IRange p3);
   void Emit4(object p0, string p1, string p2, IRange p3);
   void Emit6(object p0, string p1, string p2, IRange p3);
   void Emit10(object p0, string p1, string p2, IRange p3);
   void Emit3(object p0, string p1, string p2, bool p3, IRange p4);
   void Emit2(object p0, string p1, IRange p2);
   void Emit(object p0, string p1, IRange p2);
   void Flush(object p0);
   void Emit2(object p0, string p1, AttributeKey2 p2, IRange p3);
   void Emit4(object p0, string p1, IRange p2);
}

internal enum BlipType : int
{
   MsoblipError,
   MsoblipUnknown,
   MsoblipEmf,
   MsoblipWmf,
   MsoblipPict,
   MsoblipJpeg,
   MsoblipPng,
   MsoblipDib,
   /// <summary>
   /// The implicit members before this one run from 0 to 7, and Tiff jumps to 17, so
   /// MsoblipCmykjpeg, which follows it with no number, becomes 18. Any member added after Tiff
   /// would shift that value.
   /// </summary>
   MsoblipTiff = 17,
   MsoblipCmykjpeg,
}

internal interface IPageDescriptor : ITreeNode2, INode2
{
   NodeKind GetRegion();
   string GetTitle();
   string GetAuthor();
   ResourceMap<string, ResourceMap<string, PdfObject>> GetResources();
   string GetSubject();
   string GetKeywords();
   string GetCreator();
   string GetProducer();
   string GetLanguage();
   string GetVersion();
   string GetLayout();
   string GetMode();
   ResourceMap<string, PdfObject> GetEntries(string p0);
}

internal interface IPathBuilder
{
   System.Drawing.PointF GetPointFor(NamedValue2 p0);
   double GetDistance(LiteralValue p0, bool p1);
   void MoveTo(double p0, double p1);
   System.Drawing.PointF GetCurrentPoint();
   void SetCurrentPoint(System.Drawing.PointF p0);
   EvalScope GetStyle();
   [ElementTag(true)]
   PenSettings CreateBrush();
   [ElementTag(true)]
   BrushBase3 CreatePen(INodeOperation p0, PathElement p1);
   double GetWidth();
   double GetHeight();
   bool IsClosed();
   void SetClosed(bool p0);
}

/// <summary>
/// The canvas is IDisposable, so its owner must dispose it once drawing is done. DrawImage takes
/// its source as another IBitmapCanvas, so any implementation of this interface can serve as the
/// source.
/// </summary>
internal interface IBitmapCanvas : System.IDisposable
{
   int GetWidth();
   int GetHeight();
   float GetHorizontalResolution();
   float GetVerticalResolution();
   SecurityCertificate GetPixelFormat();
   System.Drawing.Color[] GetPalette();
   CodecKind GetGraphics();
   void SetBackground(System.Drawing.Color p0);
   void DrawImage(System.Drawing.Rectangle p0, System.Drawing.Rectangle p1, IBitmapCanvas p2);
   void FillRegion(System.Drawing.Rectangle p0, ITypedObject p1);
   void Apply(RotateFlipMode p0);
   ISecurityInfo CreateSnapshot(bool p0, bool p1);
}
