/// <summary>
/// Declares the shared contracts of the program: interfaces, enums, one struct, one class and one
/// delegate, none with method bodies. Some contracts cover script-facing DOM, canvas and SVG
/// objects, marked with ComVisible and fxe attributes that carry lowerCamel member names. Others
/// cover drawing and text painting, font loading, streams and binary buffers, and a PDF-style
/// object tree. The enums give fixed codes for CSS units and value kinds, Word property
/// identifiers, PDF object kinds, stream filters and script value kinds. Implementers, callers and
/// visitors meet only through these signatures.
/// </summary>
internal interface INodeVisitor
{
	/// <summary>
	/// The overload that runs is chosen at compile time from the argument's static type. A node
	/// held in a variable of some other type reaches one of these four only if that type converts
	/// to xfb, zgt, sya or azy.
	/// </summary>
	public void Visit(xfb node);
	public void Visit(zgt node);
	public void Visit(sya node);
	public void Visit(azy node);
}
/// <summary>
/// Numbering starts at 1, so default(CssValueKind), which is 0, names no member. An uninitialised
/// field of this type therefore fails equality against all eight kinds.
/// </summary>
internal enum CssValueKind
{
	FontRelative = 1,
	ViewportRelative = 2,
	Length = 3,
	Angle = 4,
	Time = 5,
	Frequency = 6,
	Resolution = 7,
	Percentage = 8
}
internal interface IFontResolver
{
	public string ResolveName(string fontName);
	public byte[] LoadFontData(string fontName);
	[abb(true)]
	public byte[] LoadEmbeddedFontData(string fontName);
	/// <summary>
	/// FontStyle is a flags enum, so a style such as Bold | Italic can be passed as one combined
	/// value.
	/// </summary>
	public ian CreateFont(string fontName, float size, System.Drawing.FontStyle style);
}
/// <summary>
/// ComVisible(true) is the .NET interop attribute that exposes the type to COM. Each method carries
/// an fxe string in lowerCamel form matching the HTML canvas path method names.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[vgw]
[obp]
[jcd((oad)1)]
internal interface ICanvasPath2D
{
	[fxe("closePath")]
	public void ClosePath();
	[fxe("moveTo")]
	public void MoveTo(double x, double y);
	[fxe("lineTo")]
	public void LineTo(double x, double y);
	[fxe("quadraticCurveTo")]
	public void QuadraticCurveTo(double cpx, double cpy, double x, double y);
	[fxe("bezierCurveTo")]
	public void BezierCurveTo(double cp1x, double cp1y, double cp2x, double cp2y, double x, double y);
	[fxe("arcTo")]
	public void ArcTo(double x1, double y1, double x2, double y2, double radius);
	[fxe("rect")]
	public void Rect(double x, double y, double width, double height);
	/// <summary>
	/// This overload and the next both carry the string "arc". They differ only in the trailing
	/// anticlockwise flag, so they take five and six arguments.
	/// </summary>
	[fxe("arc")]
	public void Arc(double x, double y, double radius, double startAngle, double endAngle);
	[fxe("arc")]
	public void Arc(double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise);
	/// <summary>
	/// As with Arc, both Ellipse overloads share "ellipse". They take seven and eight arguments,
	/// the extra one being the anticlockwise flag.
	/// </summary>
	[fxe("ellipse")]
	public void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);
	[fxe("ellipse")]
	public void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool anticlockwise);
}
/// <summary>
/// The interface extends IDisposable, so a using block around a context releases it even when
/// drawing throws.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[jcd((oad)3)]
internal interface IPdfGraphicsContext : System.IDisposable
{
	public qw GetFont();
	public ott GetGraphicsState();
	public void Save();
	public void Restore();
	public void SetClipPath(ssv clipPath);
	public void BeginPath();
	public void Translate(System.Drawing.SizeF offset);
	public void EndPath();
	public bool IsPointInRect(Context element, System.Drawing.RectangleF rect);
	public void DrawElement(Context element);
	public void ClosePath();
	public void MoveTo(System.Drawing.PointF point);
	public void LineTo(System.Drawing.PointF point);
	public void AddRectangle(System.Drawing.RectangleF rect);
	/// <summary>
	/// The points come in the same order as BezierCurveTo on the canvas interface: first control
	/// point, second control point, then the end point.
	/// </summary>
	public void CurveTo(System.Drawing.PointF control1, System.Drawing.PointF control2, System.Drawing.PointF end);
	public void Stroke();
	public void SetFillBrush(pah brush);
	public void SetStrokeBrush(pah brush);
	public void SetShadow(pah shadow);
	public void DrawStringAt(string text, System.Drawing.PointF location);
	public void DrawStringOutline(string text, System.Drawing.PointF location);
	/// <summary>
	/// The image arrives as raw bytes plus an aoc descriptor and is placed into the given bounds
	/// rectangle.
	/// </summary>
	public void DrawImage(byte[] imageData, aoc imageInfo, System.Drawing.RectangleF bounds);
	public void Fill();
}
/// <summary>
/// The interface combines five inherited contracts and adds one accessor. IResourceHost itself
/// already extends aari and IPageContext, so those two are reached by both paths.
/// </summary>
internal interface IImageSource : pv, IOperatorInfo, IPageContext, IResourceHost, aari
{
	DraneZo.XImage GetXImage();
}
internal interface IStreamInfo
{
	public bool IsReadable();
	public bool IsWritable();
	public bool IsSeekable();
	public bool IsClosed();
	public object GetState();
	public string GetName();
	/// <summary>
	/// The three capability checks above describe this stream; the interface alone doesn't tie the
	/// two together.
	/// </summary>
	public System.IO.Stream GetStream();
}
internal interface IStyleProvider2
{
	public enl GetStyle();
}
internal interface IScaleConverter
{
	public double Scale(double value);
}
[System.Runtime.InteropServices.ComVisible(true)]
[jcd((oad)1)]
internal interface IValueResolver
{
	public ngb Resolve(IResourceCollection resources);
}
internal interface IParameterBinder
{
	public IPathLayout BindInput(hik parameter);
	public IPathLayout BindOutput(hik parameter);
}
internal interface IDocumentNode
{
	public kon GetParent();
	public string GetTagName();
	public bool IsRoot();
}
/// <summary>
/// Because this is a struct, assignment copies every field. Changing a copy of the text state
/// leaves the original untouched. A default instance has every number at zero, HorizontalScaling
/// included, and both matrices at default(DraneZo.Matrix).
/// </summary>
internal struct TextState2
{
	internal float FontSize;
	internal float CharSpacing;
	internal float WordSpacing;
	internal float HorizontalScaling;
	/// <summary>
	/// RenderingMode and Leading are int, while the other scalar fields are float, so fractional
	/// values stored here are truncated on conversion.
	/// </summary>
	internal int RenderingMode;
	internal float Rise;
	internal DraneZo.Matrix TextMatrix;
	internal int Leading;
	internal float Width;
	internal DraneZo.Matrix LineMatrix;
	internal float Height;
}
/// <summary>
/// All five members are get-only, so a script-facing wrapper can read element neighbours and counts
/// through this interface but cannot set them.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[vgw]
[obp]
[jcd((oad)3)]
internal interface IElementTraversal
{
	[fxe("firstElementChild")]
	[jwx]
	public Context FirstElementChild2
	{
		get;
	}
	[fxe("lastElementChild")]
	[jwx]
	public Context LastElementChild2
	{
		get;
	}
	[fxe("previousElementSibling")]
	public Context PreviousElementSibling
	{
		get;
	}
	[fxe("nextElementSibling")]
	public Context NextElementSibling
	{
		get;
	}
	[fxe("childElementCount")]
	public int ChildElementCount2
	{
		get;
	}
}
/// <summary>
/// CreateFontMetrics has three overloads. One builds metrics from page resources, and two from a
/// size and a gvu font, with the last also taking ndk settings.
/// </summary>
internal interface IShapeFactory
{
	public IFontMetrics CreateFontMetrics(IPageResources resources, yw options);
	public IFontMetrics CreateFontMetrics(float size, gvu font, yw options);
	public IFontMetrics CreateFontMetrics(float size, gvu font, yw options, ndk settings);
	public IKeyParser GetKeyParser();
	/// <summary>
	/// The method takes a whole array of names at once, and the embed flag applies to the entire
	/// set rather than to each name.
	/// </summary>
	public IResourceCatalog CreateFontSet(string[] fontNames, bool embed);
}
/// <summary>
/// Accept is strongly typed and AcceptObject takes any object, so an implementer decides how, or
/// whether, to convert an object to T0.
/// </summary>
internal interface IValueSink<T0>
{
	public void Accept(T0 value);
	public void AcceptObject(object value);
}
/// <summary>
/// Both fields are public and start out null, so Values must be assigned before use. A new
/// Dictionary&lt;string,string&gt; compares keys case-sensitively by default: Add throws on a
/// duplicate key, while the indexer overwrites it.
/// </summary>
internal sealed class NamedValues
{
	public string Name;
	public System.Collections.Generic.Dictionary<string, string> Values;
}
internal interface IConverterFactory
{
	public npi Convert(string source, string target);
	public qil ConvertWith(xfj input, npi converter);
}
/// <summary>
/// Two indexers exist. An int argument binds to the int one and a long to the long one, so offsets
/// beyond int.MaxValue must be passed as long.
/// </summary>
internal interface IBinaryStore : ICounter3
{
	public byte this[int index]
	{
		get;
		set;
	}
	public byte this[long index]
	{
		get;
		set;
	}
	public void Load(System.IO.Stream stream);
	/// <summary>
	/// This overload limits loading to a slice given by a long offset and length. ReadRange takes
	/// the same pair but returns an int.
	/// </summary>
	public void Load(System.IO.Stream stream, long offset, long length);
	public int ReadRange(System.IO.Stream stream, long offset, long length);
}
internal interface IPageProvider
{
	public wel[] GetPages();
}
internal interface IRefreshable2
{
	public void Refresh();
}
/// <summary>
/// Members without an explicit value take the previous member's value plus one. For example,
/// sprmCFRMarkIns follows 2048 and so is 2049, and sprmCFFldVanish is 2050. Declaration order is
/// not numeric order, so inserting a member before an implicit one shifts that member's value.
/// </summary>
internal enum WordSprm
{
	sprmCFRMarkDel = 2048,
	sprmCFRMarkIns,
	sprmCFFldVanish,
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
	/// <summary>
	/// sprmCRsidText and sprmCRsidRMDel are 26646 and 26647, counting on from sprmCRsidProp.
	/// </summary>
	sprmCRsidText,
	sprmCRsidRMDel,
	sprmCFSpecVanish = 2072,
	sprmCFMathPr = 51226,
	sprmCIstd = 18992,
	sprmCIstdPermute = 51761,
	sprmCPlain = 10803,
	sprmCKcd,
	/// <summary>
	/// sprmCFItalic through sprmCFVanish count on from 2101, giving 2102 through 2108.
	/// </summary>
	sprmCFBold = 2101,
	sprmCFItalic,
	sprmCFStrike,
	sprmCFOutline,
	sprmCFShadow,
	sprmCFSmallCaps,
	sprmCFCaps,
	sprmCFVanish,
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
	sprmCRgFtc1,
	sprmCRgFtc2,
	sprmCCharScale = 18514,
	sprmCFDStrike = 10835,
	sprmCFImprint = 2132,
	sprmCFSpec,
	sprmCFObj,
	sprmCPropRMark90 = 51799,
	sprmCFEmboss = 2136,
	sprmCSfxText = 10329,
	sprmCFBiDi = 2138,
	sprmCFBoldBi = 2140,
	sprmCFItalicBi,
	sprmCFtcBi = 19038,
	sprmCLidBi = 18527,
	sprmCIcoBi = 19040,
	sprmCHpsBi,
	sprmCDispFldRMark = 51810,
	sprmCIbstRMarkDel = 18531,
	sprmCDttmRMarkDel = 26724,
	sprmCBrc80,
	sprmCShd80 = 18534,
	sprmCIdslRMarkDel,
	sprmCFUsePgsuSettings = 2152,
	sprmCRgLid0_80 = 18541,
	sprmCRgLid1_80,
	sprmCIdctHint = 10351,
	sprmCCv = 26736,
	sprmCShd = 51825,
	sprmCBrc,
	sprmCRgLid0 = 18547,
	sprmCRgLid1,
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
	/// The sprmP group begins here. As an example of implicit values, sprmPFKeepFollow is 9222 and
	/// sprmPFPageBreakBefore is 9223, following sprmPFKeep = 9221.
	/// </summary>
	sprmPIstd = 17920,
	sprmPIstdPermute = 50689,
	sprmPIncLvl = 9730,
	sprmPJc80 = 9219,
	sprmPFKeep = 9221,
	sprmPFKeepFollow,
	sprmPFPageBreakBefore,
	sprmPIlvl = 9738,
	sprmPIlfo = 17931,
	sprmPFNoLineNumb = 9228,
	sprmPChgTabsPapx = 50701,
	sprmPDxaRight80 = 33806,
	sprmPDxaLeft80,
	sprmPNest80 = 17936,
	sprmPDxaLeft180 = 33809,
	sprmPDyaLine = 25618,
	sprmPDyaBefore = 42003,
	sprmPDyaAfter,
	sprmPChgTabs = 50709,
	sprmPFInTable = 9238,
	sprmPFTtp,
	sprmPDxaAbs = 33816,
	sprmPDyaAbs,
	sprmPDxaWidth,
	sprmPPc = 9755,
	sprmPWr = 9251,
	sprmPBrcTop80 = 25636,
	sprmPBrcLeft80,
	sprmPBrcBottom80,
	sprmPBrcRight80,
	sprmPBrcBetween80,
	sprmPBrcBar80 = 26153,
	sprmPFNoAutoHyph = 9258,
	sprmPWHeightAbs = 17451,
	sprmPDcs,
	sprmPShd80,
	sprmPDyaFromText = 33838,
	sprmPDxaFromText,
	sprmPFLocked = 9264,
	sprmPFWidowControl,
	sprmPFKinsoku = 9267,
	sprmPFWordWrap,
	sprmPFOverflowPunct,
	sprmPFTopLinePunct,
	sprmPFAutoSpaceDE,
	sprmPFAutoSpaceDN,
	sprmPWAlignFont = 17465,
	sprmPFrameTextFlow,
	sprmPOutLvl = 9792,
	sprmPFBiDi = 9281,
	sprmPFNumRMIns = 9283,
	sprmPNumRM = 50757,
	sprmPHugePapx = 26182,
	sprmPFUsePgsuSettings = 9287,
	sprmPFAdjustRight,
	sprmPItap = 26185,
	sprmPDtap,
	sprmPFInnerTableCell = 9291,
	sprmPFInnerTtp,
	sprmPShd = 50765,
	sprmPBrcTop,
	sprmPBrcLeft,
	sprmPBrcBottom,
	sprmPBrcRight,
	sprmPBrcBetween,
	sprmPBrcBar,
	sprmPDxcRight = 17493,
	sprmPDxcLeft,
	sprmPDxcLeft1,
	sprmPDylBefore,
	sprmPDylAfter,
	sprmPFOpenTch = 9306,
	sprmPFDyaBeforeAuto,
	sprmPFDyaAfterAuto,
	sprmPDxaRight = 33885,
	sprmPDxaLeft,
	sprmPNest = 18015,
	sprmPDxaLeft1 = 33888,
	sprmPJc = 9313,
	sprmPFNoAllowOverlap,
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
	sprmPTtwo,
	/// <summary>
	/// The sprmT group begins here. sprmTDyaAbs, sprmTDxaFromText and sprmTDyaFromText become
	/// 37903, 37904 and 37905 after sprmTDxaAbs = 37902.
	/// </summary>
	sprmTJc90 = 21504,
	sprmTDxaLeft = 38401,
	sprmTDxaGapHalf,
	sprmTFCantSplit90 = 13315,
	sprmTTableHeader,
	sprmTTableBorders80 = 54789,
	sprmTDyaRowHeight = 37895,
	sprmTDefTable = 54792,
	sprmTDefTableShd80,
	sprmTTlp = 29706,
	sprmTFBiDi = 22027,
	sprmTDefTableShd3rd = 54796,
	sprmTPc = 13837,
	sprmTDxaAbs = 37902,
	sprmTDyaAbs,
	sprmTDxaFromText,
	sprmTDyaFromText,
	sprmTDefTableShd = 54802,
	sprmTTableBorders,
	sprmTTableWidth = 62996,
	sprmTFAutofit = 13845,
	sprmTDefTableShd2nd = 54806,
	sprmTWidthBefore = 62999,
	sprmTWidthAfter,
	sprmTFKeepFollow = 13849,
	sprmTBrcTopCv = 54810,
	sprmTBrcLeftCv,
	sprmTBrcBottomCv,
	sprmTBrcRightCv,
	sprmTDxaFromTextRight = 37918,
	sprmTDyaFromTextBottom,
	sprmTSetBrc80 = 54816,
	sprmTInsert = 30241,
	sprmTDelete = 22050,
	sprmTDxaCol = 30243,
	sprmTMerge = 22052,
	sprmTSplit,
	sprmTTextFlow = 30249,
	sprmTVertMerge = 54827,
	sprmTVertAlign,
	sprmTSetShd,
	sprmTSetShdOdd,
	sprmTSetBrc,
	sprmTCellPadding = 54834,
	sprmTCellSpacingDefault,
	sprmTCellPaddingDefault,
	sprmTCellWidth,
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
	sprmTFCantSplit,
	sprmTPropRMark = 54887,
	sprmTWall = 13928,
	sprmTIpgp = 29801,
	sprmTCnf = 54890,
	sprmTDefTableShdRaw = 54896,
	sprmTDefTableShdRaw2nd,
	sprmTDefTableShdRaw3rd,
	sprmTRsid = 29817,
	sprmTCellVertAlignStyle = 13436,
	sprmTCellNoWrapStyle,
	sprmTCellBrcTopStyle = 54399,
	/// <summary>
	/// The seven members after this one count up from 54912, so sprmTCellShdStyle is 54919. Then
	/// sprmTCHorzBands jumps back to an explicit 13448.
	/// </summary>
	sprmTCellBrcBottomStyle = 54912,
	sprmTCellBrcLeftStyle,
	sprmTCellBrcRightStyle,
	sprmTCellBrcInsideHStyle,
	sprmTCellBrcInsideVStyle,
	sprmTCellBrcTL2BRStyle,
	sprmTCellBrcTR2BLStyle,
	sprmTCellShdStyle,
	sprmTCHorzBands = 13448,
	sprmTCVertBands,
	sprmTJc = 21642,
	/// <summary>
	/// The sprmS group begins here. sprmSiHeadingPgn is implicitly 12289.
	/// </summary>
	sprmScnsPgn = 12288,
	sprmSiHeadingPgn,
	sprmSDxaColWidth = 61955,
	sprmSDxaColSpacing,
	sprmSFEvenlySpaced = 12293,
	sprmSFProtected,
	sprmSDmBinFirst = 20487,
	sprmSDmBinOther,
	sprmSBkc = 12297,
	sprmSFTitlePage,
	sprmSCcolumns = 20491,
	sprmSDxaColumns = 36876,
	sprmSNfcPgn = 12302,
	sprmSFPgnRestart = 12305,
	sprmSFEndnote,
	sprmSLnc,
	sprmSNLnnMod = 20501,
	sprmSDxaLnn = 36886,
	sprmSDyaHdrTop = 45079,
	sprmSDyaHdrBottom,
	sprmSLBetween = 12313,
	sprmSVjc,
	sprmSLnnMin = 20507,
	sprmSPgnStart97,
	sprmSBOrientation = 12317,
	sprmSXaPage = 45087,
	sprmSYaPage,
	sprmSDxaLeft,
	sprmSDxaRight,
	sprmSDyaTop = 36899,
	sprmSDyaBottom,
	sprmSDzaGutter = 45093,
	sprmSDmPaperReq = 20518,
	sprmSFBiDi = 12840,
	sprmSFRTLGutter = 12842,
	sprmSBrcTop80 = 28715,
	sprmSBrcLeft80,
	sprmSBrcBottom80,
	sprmSBrcRight80,
	sprmSPgbProp = 21039,
	sprmSDxtCharSpace = 28720,
	sprmSDyaLinePitch = 36913,
	sprmSClm = 20530,
	sprmSTextFlow,
	sprmSBrcTop = 53812,
	sprmSBrcLeft,
	sprmSBrcBottom,
	sprmSBrcRight,
	sprmSWall = 12857,
	sprmSRsid = 28730,
	sprmSFpc = 12347,
	sprmSRncFtn,
	sprmSRncEdn = 12350,
	sprmSNFtn = 20543,
	sprmSNfcFtnRef,
	sprmSNEdn,
	sprmSNfcEdnRef,
	sprmSPropRMark = 53827,
	sprmSPgnStart = 28740,
	/// <summary>
	/// The sprmPic group has two runs of four. sprmPicBrcLeft80 through sprmPicBrcRight80 are 27651
	/// to 27653, and sprmPicBrcLeft through sprmPicBrcRight are 52745 to 52747.
	/// </summary>
	sprmPicBrcTop80 = 27650,
	sprmPicBrcLeft80,
	sprmPicBrcBottom80,
	sprmPicBrcRight80,
	sprmPicBrcTop = 52744,
	sprmPicBrcLeft,
	sprmPicBrcBottom,
	sprmPicBrcRight
}
/// <summary>
/// The index and count setters take any int; the interface itself states no range for them relative
/// to GetCount.
/// </summary>
internal interface IStateStore : Context3
{
	public int GetIndex();
	public void SetIndex(int index);
	public int GetCount();
	public void SetCount(int count);
	public int GetValueAt(int index);
	public string GetRangeText(int start, int length);
}
internal interface IResourceHost : aari, IPageContext
{
	DraneZo.Resources GetResources();
}
internal interface ICursor
{
	public void MoveFirst();
	public int MoveBy(int offset);
	public int GetPosition();
	public int GetLength();
	/// <summary>
	/// Mark has two overloads: one takes an explicit position and one takes none.
	/// </summary>
	public void Mark(int position);
	public void Mark();
	public void SetFlag(int flag);
	public void SetMode(int mode);
	public int GetMode();
	public string GetText();
}
/// <summary>
/// The class constraint makes a value-type argument such as IFlaggedStore&lt;int&gt; a compile-time
/// error. Each of the three flags has its own getter and setter.
/// </summary>
internal interface IFlaggedStore<T0> : zpp<T0> where T0 : class
{
	public bool IsEnabled();
	public void SetEnabled(bool value);
	public bool IsVisible();
	public void SetVisible(bool value);
	public bool IsLocked();
	public void SetLocked(bool value);
}
internal interface IStateActions
{
	public void Begin();
	public void Commit();
	public void Rollback();
	public void End();
}
/// <summary>
/// Auto has no explicit value and so is 0. This makes default(StreamFilter) equal to Auto, with
/// None set explicitly to 1 and the rest running to Jpeg = 6.
/// </summary>
internal enum StreamFilter
{
	Auto,
	None = 1,
	Rle = 2,
	Flate = 3,
	LzwBaselinePredictor = 4,
	LzwOptimizedPredictor = 5,
	Jpeg = 6
}
/// <summary>
/// Being abstract, the class forces every derived resolver to implement both the CanResolve test
/// and the Resolve result for an IDocumentModel2.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[jcd((oad)1)]
internal abstract class ValueResolverBase
{
	public abstract bool CanResolve(IDocumentModel2 model);
	public abstract ngb Resolve(IDocumentModel2 model);
}
internal interface IMethodInvoker
{
	public object Invoke(object target, System.Reflection.MethodInfo method, object[] arguments);
}
internal interface IFlushable
{
	public void Flush();
}
internal interface IResettable
{
	public void Reset();
	public void Commit();
}
/// <summary>
/// Streams are opened by name and handed back through CloseStream. The interface also inherits the
/// IEncryptionService contract.
/// </summary>
internal interface IStreamProvider : IEncryptionService
{
	public System.IO.Stream OpenStream(string name);
	public void CloseStream(System.IO.Stream stream);
}
/// <summary>
/// The getters and setters for settings, info, parent, stream and content come in pairs. The
/// remaining accessors are read-only from this interface.
/// </summary>
internal interface IDocumentContext3 : IContentNode, PdfObject, IDocumentNode3
{
	public IAttributeMap4 GetRootNode();
	public ttt GetSettings();
	public void SetSettings(ttt settings);
	public IIndexedCollection2 GetCatalog();
	public dnq GetInfo();
	public void SetInfo(dnq info);
	public IAttributeMap4 GetPageTree();
	public IItemList GetOutline();
	public PdfObject GetParent3();
	public void SetParent(PdfObject parent);
	public IAttributeMap4 GetResources2();
	public INodeSet GetAnnotations();
	public toa GetMetadata();
	public IAttributeMap4 GetAttributes();
	public IContentNode GetDictionary();
	public IContainerNode GetStream();
	public void SetStream(IContainerNode stream);
	public uxb GetContent();
	public void SetContent(uxb content);
	public dyk GetFilter();
	public IAttributeMap4 GetLength();
	/// <summary>
	/// Content can be written either as a uxb value or as raw bytes, and both overloads take a
	/// compress flag.
	/// </summary>
	public void Write(uxb content, bool compress);
	public void Write(byte[] data, bool compress);
	public object GetValue();
	public void Close();
	public void SetEntry(string key, PdfObject value);
	public INodeSet Clone(bool deep);
}
/// <summary>
/// Inputs is get-only, but it returns a List, so callers can still add or remove entries directly
/// without going through AddInput.
/// </summary>
internal interface IPluginHost
{
	public System.Collections.Generic.List<DraneZo.Plugins.IDataSource> Inputs
	{
		get;
	}
	public void AddInput(DraneZo.Plugins.IDataSource input);
}
/// <summary>
/// The enum is backed by byte. Arguments is 0 and the values run to String = 8, so each kind fits
/// in a single byte, and default is Arguments.
/// </summary>
internal enum ScriptValueKind : byte
{
	Arguments,
	Boolean,
	Date,
	Error,
	Function,
	Number,
	Object,
	RegExp,
	String
}
internal interface IIdentifierProvider
{
	/// <summary>
	/// Element and node ids are ushort, so they range from 0 to 65535, while GetNextId returns a
	/// ulong.
	/// </summary>
	public ushort GetElementId(Context element);
	public ushort GetNodeId(ChildNode node);
	public ulong GetNextId();
}
internal interface ITransformer
{
	public bool IsEnabled();
	public ICharSequence Transform(ICharSequence text, string source, string target);
	/// <summary>
	/// Unlike Transform, this method also takes a jagged int[][] map alongside the source and
	/// target strings.
	/// </summary>
	public ICharSequence TransformWithMap(ICharSequence text, int[][] map, string source, string target);
}
/// <summary>
/// Normal is 1 and SmallCaps is 2, so default(FontVariant), which is 0, is neither.
/// </summary>
internal enum FontVariant
{
	Normal = 1,
	SmallCaps
}
[System.Runtime.InteropServices.ComVisible(true)]
[vgw]
[obp]
[jcd((oad)3)]
internal interface IDocumentStyles
{
	[fxe("styleSheets")]
	public IStyleSheetList StyleSheets
	{
		get;
	}
}
/// <summary>
/// The scope extends IDisposable, so disposing it is the point at which the held IImageFrame is
/// released by the implementer.
/// </summary>
internal interface IResourceScope : zou, System.IDisposable
{
	public IImageFrame GetResource();
}
internal interface INode
{
	public PdfObject GetOwner();
	public INode GetNext();
	public IContentNode GetDocument();
	public IResourceTable GetTextRun();
	/// <summary>
	/// Children come back as a mutable List&lt;INode&gt;, while siblings are reached one at a time
	/// through GetNext.
	/// </summary>
	public System.Collections.Generic.List<INode> GetChildren();
	public IContentNode GetFirstChild();
}
[jcd((oad)2)]
internal interface IRangeProvider
{
	public bme GetRange(int start, int end);
}
/// <summary>
/// Values run from None = 0 to Header = 13 in declaration order. For example, Dictionary is 7 and
/// Stream is 9, and default(PdfObjectKind) is None.
/// </summary>
internal enum PdfObjectKind
{
	None,
	Null,
	String,
	Name,
	Comment,
	Boolean,
	Array,
	Dictionary,
	Object,
	Stream,
	Number,
	Trailer,
	FdfTrailer,
	Header
}
internal interface IGeometryOps
{
	public void SetMatrix(float[] matrix, ung mode);
	public bool IsIdentity(float[] matrix);
	public float Multiply(float x, float y);
	public float Scale(float value);
	/// <summary>
	/// GetA through GetD expose four matrix components individually, after SetMatrix has supplied a
	/// float array and a ung mode.
	/// </summary>
	public float GetA();
	public float GetB();
	public float GetC();
	public float GetD();
}
internal interface IPropertyStore
{
	public object GetProperty(object key);
	public void SetProperty(object key, object value);
	public IDocumentSource GetMetadata();
	public void SetMetadata(IDocumentSource metadata);
}
internal interface ITextSerializer
{
	/// <summary>
	/// Each entry is a three-part tuple of a string, an lzz and a string. The second overload lets
	/// the caller choose the text encoding.
	/// </summary>
	public string Serialize(System.Collections.Generic.List<System.Tuple<string, lzz, string>> entries);
	public string Serialize(System.Collections.Generic.List<System.Tuple<string, lzz, string>> entries, System.Text.Encoding encoding);
}
internal interface IPathRenderer2 : System.IDisposable
{
	/// <summary>
	/// Rendering goes through a System.Drawing Graphics onto a GraphicsPath, and the renderer
	/// extends IDisposable.
	/// </summary>
	public void Render(System.Drawing.Graphics graphics, System.Drawing.Drawing2D.GraphicsPath path);
}
/// <summary>
/// Because it implements IEnumerable&lt;KeyValuePair&lt;string,PdfObject&gt;&gt;, a foreach loop
/// over the map yields key and value pairs directly.
/// </summary>
internal interface IAttributeMap2 : IAttributeMap4, PdfObject, IDocumentNode3, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
	public qtf GetAttributes();
	public IImageDecoder GetEntries();
	public IChildCollection GetKeys();
	public IRectangle GetValues();
	public IFlagHolder3 GetFlags();
}
internal interface IChainable
{
	public swv Apply(swv value);
	/// <summary>
	/// GetNext returns another IChainable, so a caller can walk from one link to the next and apply
	/// each swv transformation in turn.
	/// </summary>
	public IChainable GetNext();
}
internal interface ITextSplitter
{
	public string GetText();
	public char GetCharAt(char value);
	public string[] SplitLines();
	public char[] ToCharArray();
}
internal interface ITextPainter
{
	public void Translate(float x, float y);
	public void EndText();
	public void SetFont(ttu font, float size, System.Drawing.FontStyle style, string text);
	public void BeginText();
	public void ShowText(string text);
	public void NewLine();
	public void ShowTextInRect(System.Drawing.RectangleF rect, swv format, string text);
	public void ShowTextWithLink(hrb link, string text);
}
internal interface IBinaryProvider
{
	public byte[] GetBytes();
}
/// <summary>
/// Em starts at 1 and each later unit adds one. So Px is 15, Deg is 16, S is 20, Dppx is 26 and
/// Percentage is 27. A zero value names no unit.
/// </summary>
internal enum CssLengthUnit
{
	Em = 1,
	Ex,
	Ch,
	Rem,
	Vw,
	Vh,
	Vmin,
	Vmax,
	Cm,
	Mm,
	Q,
	In,
	Pc,
	Pt,
	Px,
	Deg,
	Grad,
	Rad,
	Turn,
	S,
	Ms,
	Hz,
	KHz,
	Dpi,
	Dpcm,
	Dppx,
	Percentage
}
/// <summary>
/// The shape matches Func&lt;T0,T1,T2&gt;, but it is a distinct delegate type, so an existing Func
/// instance must be wrapped before it can be passed where a PairTransform is expected.
/// </summary>
internal delegate T2 PairTransform<T0, T1, T2>(T0 first, T1 second);
/// <summary>
/// Disposing the scope ends the reader's lifetime; the IByteCursor comes from GetCursor.
/// </summary>
internal interface IReaderScope : System.IDisposable
{
	public IByteCursor GetCursor();
}
/// <summary>
/// Here the fxe attribute sits on the interface itself with the SVG DOM interface name, and the two
/// get-only properties share the same yzo type.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[vgw]
[fxe("SVGAnimatedPathData")]
[jcd((oad)3)]
internal interface IAnimatedPathData
{
	[fxe("pathSegList")]
	public yzo PathSegList
	{
		get;
	}
	[fxe("animatedPathSegList")]
	public yzo AnimatedPathSegList
	{
		get;
	}
}
