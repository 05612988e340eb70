/*
 * Declares the internal contracts shared across the program, with one mutable struct and several
 * enums alongside them; no method bodies appear, so every behaviour lives in the implementing
 * classes. The interfaces cover layout containers and formatting state, page resources and
 * content, shape, path and gradient drawing, text measurement, configuration and field values, and
 * a few script-facing DOM contracts. Those script-facing ones carry binding attributes that give
 * scripts names different from the C# member names. The enums fix explicit numeric values for
 * vertical alignment, length units, assignment operators and a large set of sprm-named codes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
/// <summary>
/// Implementers must also satisfy IDomVisitor, which this interface inherits, so any container can
/// be handed to code that expects a visitor.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Object)]
internal interface ILayoutContainer : IDomVisitor
{
	/// <summary>
	/// Head, tail and the node list are exposed through separate accessors, and nothing in the
	/// contract ties them together; a caller that changes one through a setter cannot assume the
	/// others follow.
	/// </summary>
	LayoutNode GetHead();
	void SetHead(LayoutNode head);
	LayoutNode GetTail();
	void SetTail(LayoutNode tail);
	List<AbstractCssRule> GetRuns();
	LinkedList<LayoutNode> GetNodes();
	bool ContainsName(string name);
}
internal interface ISwitchable
{
	bool IsEnabled();
	void SetEnabled(bool enabled);
}
/// <summary>
/// Clone returns the interface type, so a caller can obtain another applier without knowing the
/// concrete class behind it.
/// </summary>
internal interface IStyleApplier2
{
	void Apply(LayoutContext context, LayoutOptions options, ResourceKind2 kind);
	IStyleApplier2 Clone();
}
/// <summary>
/// The return types, not the method names, say what each getter hands back: GetColors yields an
/// IGlyphProvider, GetImages an IFontSource2 and GetForms an IValueConverter.
/// </summary>
internal interface IPageResourceSource
{
	IGlyphMapper GetPrimary();
	IChildProvider GetSecondary();
	IFontProvider GetFonts();
	IGlyphProvider GetColors();
	IFontSource2 GetImages();
	IValueConverter GetForms();
}
/// <summary>
/// Open and locked are independent flags, each with its own getter and setter, and Reset is the
/// only member that takes no value and returns nothing.
/// </summary>
internal interface IFormattingState
{
	int GetIndex();
	bool IsOpen();
	void SetOpen(bool open);
	bool IsLocked();
	void SetLocked(bool locked);
	PdfObjectType GetStyle();
	void SetStyle(PdfObjectType style);
	void SetBorder(INamedEntry border);
	INamedEntry GetBorder();
	INamedEntry GetShading();
	/// <summary>
	/// The contract states no valid range for index, so bounds handling is up to each
	/// implementation.
	/// </summary>
	INamedEntry GetBorderAt(int index);
	void Reset();
	/// <summary>
	/// Copy returns a new state object, while CopyFrom overwrites the receiver from source and
	/// returns nothing; pick the one that matches whether the original must stay untouched.
	/// </summary>
	IFormattingState Copy();
	void CopyFrom(IFormattingState source);
}
internal interface IBatchProcessor
{
	void Flush();
	void Complete();
}
/// <summary>
/// The Resources property and GetResources() both return DraneZo.Resources, so the same data is
/// reachable two ways.
/// </summary>
internal interface IPageContent
{
	DraneZo.OperatorCollection Contents { get; }
	DraneZo.Resources Resources { get; }
	DraneZo.Resources GetResources();
}
/// <summary>
/// GetLabel returns a ResolveResult while SetLabel takes a plain string, so a value read back is
/// not the same type as the value written.
/// </summary>
internal interface IControlModel : IXmlNodeHandler
{
	IXmlContext GetLayoutInfo();
	ResolveResult GetLabel();
	AnchorInfo GetAnchor();
	AnchorInfo[] GetAnchors();
	bool HasLabel();
	void SetAnchor(AnchorInfo anchor);
	void SetLabel(string label);
}
/// <summary>
/// GetInfo and GetText take the same field, format and numeric value, differing only in returning a
/// FieldResult or a string.
/// </summary>
internal interface IFieldValueProvider
{
	byte[] GetBytes(FieldContext field);
	object GetRawValue(FieldContext field);
	FieldResult GetInfo(FieldContext field, string format, double value);
	string GetText(FieldContext field, string format, double value);
}
/// <summary>
/// Most members come in get/set pairs of the same type; the exceptions are GetPattern, which has no
/// setter, and SetBackgroundOutline, which has no getter.
/// </summary>
internal interface IShapeStyle
{
	float GetWidth();
	void SetWidth(float value);
	float GetHeight();
	void SetHeight(float value);
	float GetOpacity();
	void SetOpacity(float value);
	System.Drawing.Color GetFillColor();
	void SetFillColor(System.Drawing.Color value);
	string GetName();
	void SetName(string value);
	StrokeInfo GetStroke();
	void SetStroke(StrokeInfo value);
	FillInfo GetFill();
	void SetFill(FillInfo value);
	float GetMiterLimit();
	void SetMiterLimit(float value);
	bool IsDashed();
	void SetDashed(bool value);
	DashPattern GetDashPattern();
	void SetDashPattern(DashPattern value);
	float GetDashOffset();
	void SetDashOffset(float value);
	string GetFontName();
	void SetFontName(string value);
	float GetRotation();
	void SetRotation(float value);
	IResolvedType GetTransform();
	void SetTransform(IResolvedType value);
	IResourceInfo GetClipPath();
	void SetClipPath(IResourceInfo value);
	float GetScaleX();
	void SetScaleX(float value);
	StyleInfo GetEffects();
	void SetEffects(StyleInfo value);
	AlignmentValue GetBlend();
	void SetBlend(AlignmentValue value);
	float GetSkewX();
	void SetSkewX(float value);
	float[] GetMatrix();
	void SetMatrix(float[] value);
	LineSpacingValue GetGradient();
	void SetGradient(LineSpacingValue value);
	float GetScaleY();
	void SetScaleY(float value);
	float GetSkewY();
	void SetSkewY(float value);
	IResolvedType GetShadow();
	void SetShadow(IResolvedType value);
	PatternInfo GetPattern();
	Spacing GetOutline();
	void SetOutline(Spacing value);
	void SetBackgroundOutline(Spacing value);
}
/// <summary>
/// Marked visible to COM through the System.Runtime.InteropServices attribute with an explicit true
/// argument.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Interface)]
internal interface ITextMeasure 
{
	FontInfo GetFontInfo();
	float[] GetCharSpacings();
	float GetAscent();
	TextMetrics GetMetrics();
	/// <summary>
	/// All three flags are passed on every call, so callers must choose trimming, wrapping and a
	/// maximum length together.
	/// </summary>
	string FormatText(bool trim, bool wrap, int maxLength);
}
/// <summary>
/// Uses the System.Net WebRequest and HttpWebResponse types; the caller supplies both the request
/// body stream and the target stream for the response.
/// </summary>
internal interface IWebRequestHandler
{
	string EscapeUrl(string url);
	void WriteRequestBody(System.Net.WebRequest request, Stream body);
	void ReadResponseBody(System.Net.HttpWebResponse response, Stream target);
}
/// <summary>
/// The bare [ComVisible] with no argument cannot be the System.Runtime.InteropServices attribute,
/// whose constructor needs a bool, so it names a separate attribute type.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Scriptable]
[ElementType(ElementKind.Interface)]
internal interface ILinkSource 
{ 
	/// <summary>
	/// BindingName gives scripts the name href, which differs from the C# property name Href.
	/// </summary>
	[BindingName("href")]
	LinkValue Href { get; }
}
internal interface IStreamOpener 
{
	/// <summary>
	/// IsAvailable is a separate query, so a caller can check availability before asking OpenStream
	/// for a stream.
	/// </summary>
	Stream OpenStream(string path);
	bool IsAvailable();
}
/// <summary>
/// Automatic is 0, so default(VerticalAlignment2) and any unset field of this type read as
/// Automatic.
/// </summary>
internal enum VerticalAlignment2
{
	Automatic = 0,
	Top = 1,
	Center = 2,
	Baseline = 3,
	Bottom = 4
}
/// <summary>
/// As with the page resource source, return types differ from what the names suggest:
/// GetDocumentInfo returns a HeaderBlock, GetPageSetup a FooterBlock and GetRelations a LayoutInfo.
/// </summary>
internal interface IDocumentContext2
{
	HeaderBlock GetDocumentInfo();
	FooterBlock GetPageSetup();
	ProviderBase GetStyles();
	NumberingInfo GetNumbering();
	ExpressionList<FontEntry> GetFonts();
	LayoutInfo GetRelations();
}
internal interface IExportSource
{
	Exporter GetExporter();
}
/// <summary>
/// The three flags and the name map are read-only here; the interface declares no setters.
/// </summary>
internal interface IOptionalFlags
{
	bool IsReadOnly();
	bool IsHidden();
	INameValueMap GetNameMap();
	/// <summary>
	/// Returns a nullable int, so an implementation can report that there is no index with null
	/// rather than a sentinel number.
	/// </summary>
	int? GetIndex();
}
internal interface IRenderable
{
	void Render();
}
/// <summary>
/// Every member has an explicit value and the list is not sorted by value (for example 27139 is
/// followed by 18436), so only the numbers identify entries and reordering members changes nothing.
/// Pairs that differ only by a suffix such as 80 or 90, like sprmCBrc80 and sprmCBrc, carry
/// distinct values and are separate members.
/// </summary>
internal enum SprmCode
{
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
	sprmPicBrcTop80 = 27650,
	sprmPicBrcLeft80 = 27651,
	sprmPicBrcBottom80 = 27652,
	sprmPicBrcRight80 = 27653,
	sprmPicBrcTop = 52744,
	sprmPicBrcLeft = 52745,
	sprmPicBrcBottom = 52746,
	sprmPicBrcRight = 52747
}
/// <summary>
/// All three fields are public and mutable, and a default instance has Offset, Length and Kind all
/// zero.
/// </summary>
internal struct TextPosition
{
	public int Offset;
	public int Length;
	public byte Kind;
}
internal interface IGenericCache : IConvertMeta, IScriptInvoker
{
	/// <summary>
	/// The type parameter does not shape the return type, which is object, so callers must cast the
	/// result themselves.
	/// </summary>
	object GetCachedValue<T>();
	bool IsCached();
	int GetNameHash();
}
/// <summary>
/// Adds a strongly typed Format overload on top of IFormatter, taking a FormatContext alongside the
/// value.
/// </summary>
internal interface IStringFormatter<T> : IFormatter
{
	string Format(T value, FormatContext context);
}
internal interface ISettingsProvider
{
	IStateFlags GetStateFlags();
}
internal interface IGradientBuilder
{
	bool IsClosed();
	void AddCurveSegment(float start, float end, float step, float[] values);
	/// <summary>
	/// Takes a grid size in columns and rows plus a jagged three-level curve array, and returns an
	/// array of the same shape type.
	/// </summary>
	float[][][] InterpolateCurves(float x0, float y0, float x1, float y1, int columns, int rows, float[][][] curves);
	float[][] BlendPoints(float start, float end, float step, int count, float[][] first, float[][] second);
	/// <summary>
	/// The single flag chooses between two points, the one returned when last is true and the one
	/// returned when it is false.
	/// </summary>
	float[] GetPoint(bool last);
	void SetStartColor(System.Drawing.Color color);
}
internal interface ITypeResolver2
{
	System.Type ResolveType(string typeName);
}
internal interface IValueConverter2 : IBinder
{
	IFileBase ConvertValue(object value);
}
/// <summary>
/// Offers the same source as both a 32-bit and a 64-bit integer; the contract does not say what
/// happens when a value does not fit in 32 bits.
/// </summary>
internal interface INumericSource2
{
	int GetInt32Value();
	long GetInt64Value();
}
/// <summary>
/// A tree of named nodes: each node has a title, description, key and value, and children reached
/// by name or listed all at once.
/// </summary>
internal interface IConfigReader
{
	string GetTitle();
	string GetDescription();
	string GetKey();
	IConfigReader GetChild(string name);
	/// <summary>
	/// The overload with create adds a flag the one-argument form lacks, letting the caller say
	/// whether a missing child may be created.
	/// </summary>
	IConfigReader GetChild(string name, bool create);
	IConfigReader[] GetChildren();
	IConfigReader[] GetChildren(string name);
	string[] GetKeys();
	string GetString(string name);
	int GetInt32(string name);
	long GetInt64(string name);
	float GetSingle(string name);
	bool GetBoolean(string name);
	string GetValueText();
	int GetValueInt32();
	float GetValueSingle();
	bool GetValueBoolean();
	long GetValueInt64();
	/// <summary>
	/// Each setter returns a value of its own type instead of void, so a call can be used as an
	/// expression.
	/// </summary>
	string SetValueText(string value);
	int SetValueInt32(int value);
	long SetValueInt64(long value);
	float SetValueSingle(float value);
	bool SetValueBoolean(bool value);
	/// <summary>
	/// These overloads mirror the named getters above but add a defaultValue that the
	/// implementation can return when the name is not found.
	/// </summary>
	string GetString(string name, string defaultValue);
	int GetInt32(string name, int defaultValue);
	long GetInt64(string name, long defaultValue);
	float GetSingle(string name, float defaultValue);
	bool GetBoolean(string name, bool defaultValue);
}
/// <summary>
/// Subclasses must override both Initialize and Reset, since neither has a base implementation.
/// </summary>
internal abstract class ActionHandlerBase
{ 
	public abstract void Initialize();
	public abstract void Reset();
}
internal interface IFlagged2
{
	bool IsActive();
}
internal interface ITextBuilder
{
	string BuildText(StringBuilder builder);
}
internal interface IMessageSink
{
	/// <summary>
	/// AddItem and AddItems take a replace flag, and AddItems also takes a ColorValue for the whole
	/// list; EndGroup closes a named group, with force as an extra switch.
	/// </summary>
	void AddItem(string name, IDataValue value, bool replace);
	void AddItems(string name, List<IDataValue> values, bool replace, ColorValue color);
	void EndGroup(string name, bool force);
}
/// <summary>
/// Exposes entries three ways: by enumeration, by index, and through GetFirstEntry, with
/// GetTotalLength returning a long.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Interface)]
internal interface IStringCollection : IEnumerable<string>, System.Collections.IEnumerable
{ 
	string GetFirstEntry();
	long GetTotalLength();
	/// <summary>
	/// IndexerName changes the emitted name of the indexer property from the default Item to Entry,
	/// which is what reflection and other .NET languages see.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Entry")]
	string this[int index] { get; }
	void AddEntry(string entry);
	void RemoveEntry(string entry);
}
/// <summary>
/// The overloads grow from a bare query, to a query with a context, to one that also takes an
/// ActionLink and an expression string.
/// </summary>
internal interface IXPathSelector
{
	SelectorResult CreateSelector(SelectorQuery query);
	SelectorResult CreateSelector(SelectorQuery query, SelectorContext context);
	SelectorResult CreateSelector(ActionLink link, string expression, SelectorQuery query, SelectorContext context);
}
/// <summary>
/// Scripts see this interface as XPathNSResolver and its method as lookupNamespaceURI, not under
/// the C# names.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("XPathNSResolver")]
[ElementType(ElementKind.Interface)]
internal interface IXPathNamespaceResolver
{ 
	[BindingName("lookupNamespaceURI")]
	string LookupNamespaceUri(string prefix);
}
/// <summary>
/// Values run without gaps from 0 to 23, with None as 0 and therefore the default; length, angle,
/// time and frequency units share the one enum.
/// </summary>
internal enum LengthUnit
{
	None = 0,
	Percent = 1,
	EM = 2,
	EX = 3,
	PX = 4,
	GD = 5,
	REM = 6,
	VW = 7,
	VH = 8,
	VM = 9,
	CH = 10,
	MM = 11,
	CM = 12,
	IN = 13,
	PT = 14,
	PC = 15,
	DEG = 16,
	GRAD = 17,
	RAD = 18,
	TURN = 19,
	MS = 20,
	S = 21,
	Hz = 22,
	kHz = 23
}
/// <summary>
/// Besides its sequence of LayoutLength values, the collection holds four separate LayoutItem
/// slots, each with its own getter and setter.
/// </summary>
internal interface IItemCollection4 : IValueCollection, IItemSequence<LayoutLength>, IEnumerable<LayoutLength>, System.Collections.IEnumerable
{
	LayoutItem GetPrimaryItem();
	void SetPrimaryItem(LayoutItem item);
	LayoutItem GetSecondaryItem();
	void SetSecondaryItem(LayoutItem item);
	LayoutItem GetTertiaryItem();
	void SetTertiaryItem(LayoutItem item);
	LayoutItem GetQuaternaryItem();
	void SetQuaternaryItem(LayoutItem item);
	bool IsEmpty2();
}
internal interface IOwnerContainer
{
	OwnerNode GetOwner();
	bool IsOwned();
}
/// <summary>
/// Values run without gaps from 0 to 15, and Assign is 0, so an unset field of this type reads as a
/// plain assignment.
/// </summary>
internal enum AssignOperator
{
	Assign = 0,
	PlusAssign = 1,
	MinusAssign = 2,
	TimesAssign = 3,
	DivideAssign = 4,
	ModuloAssign = 5,
	BitwiseAndAssign = 6,
	BitwiseOrAssign = 7,
	BitwiseXorAssign = 8,
	LeftShiftAssign = 9,
	RightShiftAssign = 10,
	UnsignedRightShiftAssign = 11,
	ExponentiationAssign = 12,
	NullishAssign = 13,
	AndAssign = 14,
	OrAssign = 15
}
/// <summary>
/// Holds a current point (GetCurrentX, GetCurrentY) and a current style; the drawing calls take
/// explicit coordinates and sizes as floats.
/// </summary>
internal interface IPathBuilder6
{
	void SetLineCap(int lineCap);
	void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
	void AddArc(float x, float y, float width, float height);
	void AddRectangle(float x, float y, float width, float height);
	void AddEllipse(float x, float y, float width, float height);
	/// <summary>
	/// Takes another builder of the same interface, so paths can be combined without knowing the
	/// concrete class.
	/// </summary>
	void AppendPath(IPathBuilder6 path);
	void MoveTo(float x, float y);
	void LineTo(float x, float y);
	void DrawPath(IMatrix matrix);
	void ClosePath();
	/// <summary>
	/// Clone returns the interface type, so a path can be duplicated before further MoveTo, LineTo
	/// or ClosePath calls.
	/// </summary>
	IPathBuilder6 Clone();
	float GetCurrentX();
	float GetCurrentY();
	PathStyle GetCurrentStyle();
	void SetCurrentStyle(PathStyle style);
	IVectorBounds GetBounds();
	bool ContainsPoint(float x, float y);
	bool IsClosedPath();
	bool IsValid();
}
/// <summary>
/// AppendSegment writes into a caller-supplied path builder between start and end, while speed is a
/// separate value with its own getter and setter.
/// </summary>
internal interface IPathSegmentSource
{
	IByteCell GetPathSource();
	float GetSpeed();
	void SetSpeed(float speed);
	void AppendSegment(IPathBuilder6 path, float start, float end);
}
