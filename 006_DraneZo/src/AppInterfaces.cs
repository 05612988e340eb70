/*
 * Declares the contracts, enums and small data holders that other parts of the program share. The
 * contracts cover block transforms, document and window services, drawing and path building, text
 * and log writing, tree and cursor access, and a table of sprm property codes. The interfaces
 * carry no behavior of their own, so results, ordering and error handling come from whichever
 * class implements them. The types connect only through their signatures; for example, INamedItem
 * extends IDocumentNode, and IDocumentNode.GetNamedItem and IAnnotation.GetItemName both return
 * INamedItem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using DraneZo;

/// <summary>
/// Block transform contract. SetFlag takes a switch and its parameters in one call, and
/// GetBlockSize reports the unit of work. TransformBlock then works between an input buffer and an
/// output buffer, each at its own offset. The interface requires no call order, so whether
/// TransformBlock may run before SetFlag, and what Reset restores, depends on the implementation.
/// </summary>
internal interface ICipherTransform
{
  string GetAlgorithmName();
  void SetFlag(bool enabled, lw parameters);
  int GetBlockSize();
  bool IsReusable();
  /// <summary>
  /// No length argument is passed, only two offsets, so the implementation decides how many bytes
  /// one call touches. The meaning of the int it returns is also left to the implementation.
  /// </summary>
  int TransformBlock(byte[] input, int inputOffset, byte[] output, int outputOffset);
  void Reset();
}
/// <summary>
/// Unlike ICipherTransform, this contract reports separate input and output block sizes and takes
/// an explicit length, so the amount read and the amount written are not tied together by the
/// signature.
/// </summary>
internal interface IRandomizedTransform
{
  int InputBlockSize();
  int OutputBlockSize();
  /// <summary>
  /// The RandomNumberGenerator from System.Security.Cryptography is an argument, so each call can
  /// be given its own source of random bytes.
  /// </summary>
  int TransformBlockRandom(
    byte[] input,
    int inputOffset,
    int length,
    byte[] output,
    int outputOffset,
    RandomNumberGenerator random);
}
/// <summary>
/// The class has no instance members, so its only use is through the static field below.
/// </summary>
internal sealed class GlyphNameTable
{
  /// <summary>
  /// A static reference field starts as null and nothing in this class assigns it, so readers need
  /// it set first. As a public field it can be replaced or changed by any code in the assembly.
  /// </summary>
  internal static Dictionary<string, int> Codes;
}
/// <summary>
/// An implementer must supply the members inherited from IWindowProvider and IBaseResolver as well
/// as the four declared here.
/// </summary>
internal interface IDocumentService : IWindowProvider, IBaseResolver
{
  ihy CreateHandler(ldd source);
  /// <summary>
  /// GetPageSource and GetTextLayout take the same IWindow2, so one window value can be used to get
  /// both from the same service.
  /// </summary>
  IRangeEditor GetPageSource(IWindow2 window);
  ldf GetTextLayout(IWindow2 window);
  IConsole CreateContext(IServiceProvider services);
}
internal interface IToggleable3
{
  bool IsEnabled();
  void SetEnabled(bool enabled);
}
internal interface IPointSource
{
  /// <summary>
  /// The x and y values come in two parallel arrays, so the entries at the same index form one
  /// point. GetPoints instead returns a single array whose layout the implementation defines.
  /// </summary>
  void CopyPoints(float[] xs, float[] ys);
  float[] GetPoints();
}
/// <summary>
/// No member has an explicit value, so they number from zero in order: Default 0, Picture 1, Photo
/// 2, Graph 3, Last 4. A zero-filled field therefore reads as Default. Inserting a member shifts
/// every later value, which matters wherever these numbers are stored.
/// </summary>
internal enum ImageKind
{
  Default,
  Picture,
  Photo,
  Graph,
  Last,
}
/// <summary>
/// DrawSegment and DrawPath take a start and an end OpcodeEntry. FillShape, StrokeShape and
/// DrawText take a single entry, so a caller passes either a span or one entry.
/// </summary>
internal interface IDrawingTarget
{
  void DrawSegment(OpcodeEntry start, OpcodeEntry end);
  void FillShape(OpcodeEntry entry);
  /// <summary>
  /// The close flag is passed on each call, so the same pair of entries can be drawn open or closed
  /// as the caller chooses.
  /// </summary>
  void DrawPath(OpcodeEntry start, OpcodeEntry end, GraphicsStateValue state, bool close);
  void DrawText(OpcodeEntry entry, GraphicsStateValue state);
  void StrokeShape(OpcodeEntry entry);
}
/// <summary>
/// Five settings (locked, visible, rendering options, antialiased, hinted) each have a getter and a
/// matching setter, so each can be read and written.
/// </summary>
internal interface IRenderConfig
{
  bool IsReady();
  /// <summary>
  /// IndexerName fixes the metadata name of this string-keyed indexer. Item is also the C# default,
  /// so other .NET languages see the indexer as a property named Item.
  /// </summary>
  [IndexerName("Item")]
  IContentNode this[string name] { get; }
  string GetSourceName();
  bool IsLocked();
  void SetLocked(bool locked);
  bool IsVisible();
  void SetVisible(bool visible);
  RenderingOptions GetRenderingOptions();
  void SetRenderingOptions(RenderingOptions options);
  bool IsAntialiased();
  void SetAntialiased(bool antialiased);
  bool IsHinted();
  void SetHinted(bool hinted);
  /// <summary>
  /// Render has six overloads that differ by input: an IElement, an IDocumentNode with an
  /// IPdfContainer, or a ready list of IContentNode. All of them return IContentWriter3, so callers
  /// get the same result type whichever path they use.
  /// </summary>
  IContentWriter3 Render(IDocumentWriter2 writer, IElement element, IStatementRunner runner);
  /// <summary>
  /// The language requires every implementation to assign the out MatrixFactory before returning
  /// normally, so a caller that gets the writer back also gets a matrix.
  /// </summary>
  IContentWriter3 Render(IDocumentWriter2 writer, IElement element, IStatementRunner runner, out MatrixFactory matrix);
  /// <summary>
  /// This is the only overload that takes an IMatrix. The others that take a transform take a
  /// MatrixFactory, so a caller must hold the matching type to reach the right overload.
  /// </summary>
  IContentWriter3 Render(IDocumentWriter2 writer, IDocumentNode node, IPdfContainer container, IStatementRunner runner, IMatrix matrix);
  IContentWriter3 Render(List<IContentNode> nodes, MatrixFactory matrix);
  /// <summary>
  /// The result type, List&lt;IContentNode&gt;, is what the list-based Render overload accepts, so
  /// characters fetched here can be passed straight to it.
  /// </summary>
  List<IContentNode> GetCharacters(IDocumentNode node, INodeBase parent);
  IContentWriter3 Render(IDocumentWriter2 writer, IDocumentNode node, IPdfContainer container, MatrixFactory matrix);
  IContentWriter3 Render(IDocumentWriter2 writer, IElement element, MatrixFactory matrix);
}
/// <summary>
/// Each value is a 16-bit sprm code from the binary document format these names come from. Bits 0-8
/// are an index, bit 9 is the special-handling flag, bits 10-12 are the group (1 paragraph, 2
/// character, 3 picture, 4 section, 5 table) and bits 13-15 are the operand size code. The
/// underlying type is int, so codes at or above 0x8000 stay positive here. A code read as a signed
/// 16-bit number must go through ushort before it will match.
/// </summary>
internal enum WordSprm
{
  /// <summary>
  /// Character properties start here, and for each member through sprmCHsp the group bits give 2.
  /// For sprmCFBold, 0x0835 &gt;&gt; 10 = 2, and 2 &amp; 7 = 2. Its size bits, 0x0835 &gt;&gt; 13 =
  /// 0, mean a one-byte toggle operand.
  /// </summary>
  sprmCFRMarkDel = 2048, // 0x0800
  sprmCFRMarkIns = 2049, // 0x0801
  sprmCFFldVanish = 2050, // 0x0802
  sprmCPicLocation = 27139, // 0x6A03
  sprmCIbstRMark = 18436, // 0x4804
  sprmCDttmRMark = 26629, // 0x6805
  sprmCFData = 2054, // 0x0806
  sprmCIdslRMark = 18439, // 0x4807
  sprmCSymbol = 27145, // 0x6A09
  sprmCFOle2 = 2058, // 0x080A
  sprmCHighlight = 10764, // 0x2A0C
  sprmCFWebHidden = 2065, // 0x0811
  sprmCRsidProp = 26645, // 0x6815
  sprmCRsidText = 26646, // 0x6816
  sprmCRsidRMDel = 26647, // 0x6817
  sprmCFSpecVanish = 2072, // 0x0818
  /// <summary>
  /// 0xC81A &gt;&gt; 13 = 6, the size code for a variable-length operand. Every code starting 0xC
  /// or 0xD in this enum shares it.
  /// </summary>
  sprmCFMathPr = 51226, // 0xC81A
  sprmCIstd = 18992, // 0x4A30
  sprmCIstdPermute = 51761, // 0xCA31
  /// <summary>
  /// Bit 9 is set here: 0x2A33 &gt;&gt; 9 = 21, which is odd, marking a property that needs special
  /// handling. By contrast, sprmCFBold gives 0x0835 &gt;&gt; 9 = 4, which is even.
  /// </summary>
  sprmCPlain = 10803, // 0x2A33
  sprmCKcd = 10804, // 0x2A34
  sprmCFBold = 2101, // 0x0835
  sprmCFItalic = 2102, // 0x0836
  sprmCFStrike = 2103, // 0x0837
  sprmCFOutline = 2104, // 0x0838
  sprmCFShadow = 2105, // 0x0839
  sprmCFSmallCaps = 2106, // 0x083A
  sprmCFCaps = 2107, // 0x083B
  sprmCFVanish = 2108, // 0x083C
  sprmCKul = 10814, // 0x2A3E
  /// <summary>
  /// 0x8840 &gt;&gt; 13 = 4, a size code for a two-byte operand. That is the same width as code 2,
  /// which is used by 0x4… values such as sprmCHps.
  /// </summary>
  sprmCDxaSpace = 34880, // 0x8840
  sprmCIco = 10818, // 0x2A42
  sprmCHps = 19011, // 0x4A43
  sprmCHpsPos = 18501, // 0x4845
  sprmCMajority = 51783, // 0xCA47
  sprmCIss = 10824, // 0x2A48
  sprmCHpsKern = 18507, // 0x484B
  sprmCHresi = 18510, // 0x484E
  sprmCRgFtc0 = 19023, // 0x4A4F
  sprmCRgFtc1 = 19024, // 0x4A50
  sprmCRgFtc2 = 19025, // 0x4A51
  sprmCCharScale = 18514, // 0x4852
  sprmCFDStrike = 10835, // 0x2A53
  sprmCFImprint = 2132, // 0x0854
  sprmCFSpec = 2133, // 0x0855
  sprmCFObj = 2134, // 0x0856
  sprmCPropRMark90 = 51799, // 0xCA57
  sprmCFEmboss = 2136, // 0x0858
  sprmCSfxText = 10329, // 0x2859
  sprmCFBiDi = 2138, // 0x085A
  sprmCFBoldBi = 2140, // 0x085C
  sprmCFItalicBi = 2141, // 0x085D
  sprmCFtcBi = 19038, // 0x4A5E
  sprmCLidBi = 18527, // 0x485F
  sprmCIcoBi = 19040, // 0x4A60
  sprmCHpsBi = 19041, // 0x4A61
  sprmCDispFldRMark = 51810, // 0xCA62
  sprmCIbstRMarkDel = 18531, // 0x4863
  sprmCDttmRMarkDel = 26724, // 0x6864
  sprmCBrc80 = 26725, // 0x6865
  sprmCShd80 = 18534, // 0x4866
  sprmCIdslRMarkDel = 18535, // 0x4867
  sprmCFUsePgsuSettings = 2152, // 0x0868
  sprmCRgLid0_80 = 18541, // 0x486D
  sprmCRgLid1_80 = 18542, // 0x486E
  sprmCIdctHint = 10351, // 0x286F
  sprmCCv = 26736, // 0x6870
  sprmCShd = 51825, // 0xCA71
  sprmCBrc = 51826, // 0xCA72
  sprmCRgLid0 = 18547, // 0x4873
  sprmCRgLid1 = 18548, // 0x4874
  sprmCFNoProof = 2165, // 0x0875
  sprmCFitText = 51830, // 0xCA76
  sprmCCvUl = 26743, // 0x6877
  sprmCFELayout = 51832, // 0xCA78
  sprmCLbcCRJ = 10361, // 0x2879
  sprmCFComplexScripts = 2178, // 0x0882
  sprmCWall = 10883, // 0x2A83
  sprmCCnf = 51845, // 0xCA85
  sprmCNeedFontFixup = 10886, // 0x2A86
  sprmCPbiIBullet = 26759, // 0x6887
  sprmCPbiGrf = 18568, // 0x4888
  sprmCPropRMark = 51849, // 0xCA89
  sprmCFSdtVanish = 10896, // 0x2A90
  sprmCHsp = 27154, // 0x6A92
  /// <summary>
  /// Paragraph properties start here: 0x4600 &gt;&gt; 10 = 17, and 17 &amp; 7 = 1, the paragraph
  /// group. 0x4600 &gt;&gt; 13 = 2 gives a two-byte operand.
  /// </summary>
  sprmPIstd = 17920, // 0x4600
  sprmPIstdPermute = 50689, // 0xC601
  sprmPIncLvl = 9730, // 0x2602
  sprmPJc80 = 9219, // 0x2403
  sprmPFKeep = 9221, // 0x2405
  sprmPFKeepFollow = 9222, // 0x2406
  sprmPFPageBreakBefore = 9223, // 0x2407
  sprmPIlvl = 9738, // 0x260A
  sprmPIlfo = 17931, // 0x460B
  sprmPFNoLineNumb = 9228, // 0x240C
  sprmPChgTabsPapx = 50701, // 0xC60D
  sprmPDxaRight80 = 33806, // 0x840E
  sprmPDxaLeft80 = 33807, // 0x840F
  sprmPNest80 = 17936, // 0x4610
  sprmPDxaLeft180 = 33809, // 0x8411
  sprmPDyaLine = 25618, // 0x6412
  sprmPDyaBefore = 42003, // 0xA413
  sprmPDyaAfter = 42004, // 0xA414
  sprmPChgTabs = 50709, // 0xC615
  sprmPFInTable = 9238, // 0x2416
  sprmPFTtp = 9239, // 0x2417
  sprmPDxaAbs = 33816, // 0x8418
  sprmPDyaAbs = 33817, // 0x8419
  sprmPDxaWidth = 33818, // 0x841A
  sprmPPc = 9755, // 0x261B
  sprmPWr = 9251, // 0x2423
  sprmPBrcTop80 = 25636, // 0x6424
  sprmPBrcLeft80 = 25637, // 0x6425
  sprmPBrcBottom80 = 25638, // 0x6426
  sprmPBrcRight80 = 25639, // 0x6427
  sprmPBrcBetween80 = 25640, // 0x6428
  sprmPBrcBar80 = 26153, // 0x6629
  sprmPFNoAutoHyph = 9258, // 0x242A
  sprmPWHeightAbs = 17451, // 0x442B
  sprmPDcs = 17452, // 0x442C
  sprmPShd80 = 17453, // 0x442D
  sprmPDyaFromText = 33838, // 0x842E
  sprmPDxaFromText = 33839, // 0x842F
  sprmPFLocked = 9264, // 0x2430
  sprmPFWidowControl = 9265, // 0x2431
  sprmPFKinsoku = 9267, // 0x2433
  sprmPFWordWrap = 9268, // 0x2434
  sprmPFOverflowPunct = 9269, // 0x2435
  sprmPFTopLinePunct = 9270, // 0x2436
  sprmPFAutoSpaceDE = 9271, // 0x2437
  sprmPFAutoSpaceDN = 9272, // 0x2438
  sprmPWAlignFont = 17465, // 0x4439
  sprmPFrameTextFlow = 17466, // 0x443A
  sprmPOutLvl = 9792, // 0x2640
  sprmPFBiDi = 9281, // 0x2441
  sprmPFNumRMIns = 9283, // 0x2443
  sprmPNumRM = 50757, // 0xC645
  sprmPHugePapx = 26182, // 0x6646
  sprmPFUsePgsuSettings = 9287, // 0x2447
  sprmPFAdjustRight = 9288, // 0x2448
  sprmPItap = 26185, // 0x6649
  sprmPDtap = 26186, // 0x664A
  sprmPFInnerTableCell = 9291, // 0x244B
  sprmPFInnerTtp = 9292, // 0x244C
  sprmPShd = 50765, // 0xC64D
  sprmPBrcTop = 50766, // 0xC64E
  sprmPBrcLeft = 50767, // 0xC64F
  sprmPBrcBottom = 50768, // 0xC650
  sprmPBrcRight = 50769, // 0xC651
  sprmPBrcBetween = 50770, // 0xC652
  sprmPBrcBar = 50771, // 0xC653
  sprmPDxcRight = 17493, // 0x4455
  sprmPDxcLeft = 17494, // 0x4456
  sprmPDxcLeft1 = 17495, // 0x4457
  sprmPDylBefore = 17496, // 0x4458
  sprmPDylAfter = 17497, // 0x4459
  sprmPFOpenTch = 9306, // 0x245A
  sprmPFDyaBeforeAuto = 9307, // 0x245B
  sprmPFDyaAfterAuto = 9308, // 0x245C
  sprmPDxaRight = 33885, // 0x845D
  sprmPDxaLeft = 33886, // 0x845E
  sprmPNest = 18015, // 0x465F
  sprmPDxaLeft1 = 33888, // 0x8460
  sprmPJc = 9313, // 0x2461
  sprmPFNoAllowOverlap = 9314, // 0x2462
  sprmPWall = 9828, // 0x2664
  sprmPIpgp = 25701, // 0x6465
  sprmPCnf = 50790, // 0xC666
  sprmPRsid = 25703, // 0x6467
  sprmPIstdListPermute = 50793, // 0xC669
  sprmPTableProps = 25707, // 0x646B
  sprmPTIstdInfo = 50796, // 0xC66C
  sprmPFContextualSpacing = 9325, // 0x246D
  sprmPPropRMark = 50799, // 0xC66F
  sprmPFMirrorIndents = 9328, // 0x2470
  sprmPTtwo = 9329, // 0x2471
  /// <summary>
  /// Table properties start here: 0x5400 &gt;&gt; 10 = 21, and 21 &amp; 7 = 5. sprmTJc90 and
  /// sprmTJc further down are distinct codes and must not be treated as one.
  /// </summary>
  sprmTJc90 = 21504, // 0x5400
  sprmTDxaLeft = 38401, // 0x9601
  sprmTDxaGapHalf = 38402, // 0x9602
  sprmTFCantSplit90 = 13315, // 0x3403
  sprmTTableHeader = 13316, // 0x3404
  sprmTTableBorders80 = 54789, // 0xD605
  sprmTDyaRowHeight = 37895, // 0x9407
  sprmTDefTable = 54792, // 0xD608
  sprmTDefTableShd80 = 54793, // 0xD609
  sprmTTlp = 29706, // 0x740A
  sprmTFBiDi = 22027, // 0x560B
  sprmTDefTableShd3rd = 54796, // 0xD60C
  sprmTPc = 13837, // 0x360D
  sprmTDxaAbs = 37902, // 0x960E
  sprmTDyaAbs = 37903, // 0x960F
  sprmTDxaFromText = 37904, // 0x9610
  sprmTDyaFromText = 37905, // 0x9611
  sprmTDefTableShd = 54802, // 0xD612
  sprmTTableBorders = 54803, // 0xD613
  /// <summary>
  /// 0xF614 &gt;&gt; 13 = 7, the size code for a three-byte operand. sprmTWidthBefore,
  /// sprmTWidthAfter, sprmTFitText, sprmTWidthIndent and the 0xF2… section codes use the same
  /// width.
  /// </summary>
  sprmTTableWidth = 62996, // 0xF614
  sprmTFAutofit = 13845, // 0x3615
  sprmTDefTableShd2nd = 54806, // 0xD616
  sprmTWidthBefore = 62999, // 0xF617
  sprmTWidthAfter = 63000, // 0xF618
  sprmTFKeepFollow = 13849, // 0x3619
  sprmTBrcTopCv = 54810, // 0xD61A
  sprmTBrcLeftCv = 54811, // 0xD61B
  sprmTBrcBottomCv = 54812, // 0xD61C
  sprmTBrcRightCv = 54813, // 0xD61D
  sprmTDxaFromTextRight = 37918, // 0x961E
  sprmTDyaFromTextBottom = 37919, // 0x961F
  sprmTSetBrc80 = 54816, // 0xD620
  sprmTInsert = 30241, // 0x7621
  sprmTDelete = 22050, // 0x5622
  sprmTDxaCol = 30243, // 0x7623
  sprmTMerge = 22052, // 0x5624
  sprmTSplit = 22053, // 0x5625
  sprmTTextFlow = 30249, // 0x7629
  sprmTVertMerge = 54827, // 0xD62B
  sprmTVertAlign = 54828, // 0xD62C
  sprmTSetShd = 54829, // 0xD62D
  sprmTSetShdOdd = 54830, // 0xD62E
  sprmTSetBrc = 54831, // 0xD62F
  sprmTCellPadding = 54834, // 0xD632
  sprmTCellSpacingDefault = 54835, // 0xD633
  sprmTCellPaddingDefault = 54836, // 0xD634
  sprmTCellWidth = 54837, // 0xD635
  sprmTFitText = 63030, // 0xF636
  sprmTFCellNoWrap = 54841, // 0xD639
  sprmTIstd = 22074, // 0x563A
  sprmTCellPaddingStyle = 54846, // 0xD63E
  sprmTCellFHideMark = 54850, // 0xD642
  sprmTSetShdTable = 54880, // 0xD660
  sprmTWidthIndent = 63073, // 0xF661
  sprmTCellBrcType = 54882, // 0xD662
  sprmTFBiDi90 = 22116, // 0x5664
  sprmTFNoAllowOverlap = 13413, // 0x3465
  sprmTFCantSplit = 13414, // 0x3466
  sprmTPropRMark = 54887, // 0xD667
  sprmTWall = 13928, // 0x3668
  sprmTIpgp = 29801, // 0x7469
  sprmTCnf = 54890, // 0xD66A
  sprmTDefTableShdRaw = 54896, // 0xD670
  sprmTDefTableShdRaw2nd = 54897, // 0xD671
  sprmTDefTableShdRaw3rd = 54898, // 0xD672
  sprmTRsid = 29817, // 0x7479
  sprmTCellVertAlignStyle = 13436, // 0x347C
  sprmTCellNoWrapStyle = 13437, // 0x347D
  sprmTCellBrcTopStyle = 54399, // 0xD47F
  sprmTCellBrcBottomStyle = 54912, // 0xD680
  sprmTCellBrcLeftStyle = 54913, // 0xD681
  sprmTCellBrcRightStyle = 54914, // 0xD682
  sprmTCellBrcInsideHStyle = 54915, // 0xD683
  sprmTCellBrcInsideVStyle = 54916, // 0xD684
  sprmTCellBrcTL2BRStyle = 54917, // 0xD685
  sprmTCellBrcTR2BLStyle = 54918, // 0xD686
  sprmTCellShdStyle = 54919, // 0xD687
  sprmTCHorzBands = 13448, // 0x3488
  sprmTCVertBands = 13449, // 0x3489
  sprmTJc = 21642, // 0x548A
  /// <summary>
  /// Section properties start here: 0x3000 &gt;&gt; 10 = 12, and 12 &amp; 7 = 4. 0x3000 &gt;&gt; 13
  /// = 1 gives a one-byte operand.
  /// </summary>
  sprmScnsPgn = 12288, // 0x3000
  sprmSiHeadingPgn = 12289, // 0x3001
  sprmSDxaColWidth = 61955, // 0xF203
  sprmSDxaColSpacing = 61956, // 0xF204
  sprmSFEvenlySpaced = 12293, // 0x3005
  sprmSFProtected = 12294, // 0x3006
  sprmSDmBinFirst = 20487, // 0x5007
  sprmSDmBinOther = 20488, // 0x5008
  sprmSBkc = 12297, // 0x3009
  sprmSFTitlePage = 12298, // 0x300A
  sprmSCcolumns = 20491, // 0x500B
  sprmSDxaColumns = 36876, // 0x900C
  sprmSNfcPgn = 12302, // 0x300E
  sprmSFPgnRestart = 12305, // 0x3011
  sprmSFEndnote = 12306, // 0x3012
  sprmSLnc = 12307, // 0x3013
  sprmSNLnnMod = 20501, // 0x5015
  sprmSDxaLnn = 36886, // 0x9016
  sprmSDyaHdrTop = 45079, // 0xB017
  sprmSDyaHdrBottom = 45080, // 0xB018
  sprmSLBetween = 12313, // 0x3019
  sprmSVjc = 12314, // 0x301A
  sprmSLnnMin = 20507, // 0x501B
  sprmSPgnStart97 = 20508, // 0x501C
  sprmSBOrientation = 12317, // 0x301D
  sprmSXaPage = 45087, // 0xB01F
  sprmSYaPage = 45088, // 0xB020
  sprmSDxaLeft = 45089, // 0xB021
  sprmSDxaRight = 45090, // 0xB022
  sprmSDyaTop = 36899, // 0x9023
  sprmSDyaBottom = 36900, // 0x9024
  sprmSDzaGutter = 45093, // 0xB025
  sprmSDmPaperReq = 20518, // 0x5026
  sprmSFBiDi = 12840, // 0x3228
  sprmSFRTLGutter = 12842, // 0x322A
  sprmSBrcTop80 = 28715, // 0x702B
  sprmSBrcLeft80 = 28716, // 0x702C
  sprmSBrcBottom80 = 28717, // 0x702D
  sprmSBrcRight80 = 28718, // 0x702E
  sprmSPgbProp = 21039, // 0x522F
  sprmSDxtCharSpace = 28720, // 0x7030
  sprmSDyaLinePitch = 36913, // 0x9031
  sprmSClm = 20530, // 0x5032
  sprmSTextFlow = 20531, // 0x5033
  sprmSBrcTop = 53812, // 0xD234
  sprmSBrcLeft = 53813, // 0xD235
  sprmSBrcBottom = 53814, // 0xD236
  sprmSBrcRight = 53815, // 0xD237
  sprmSWall = 12857, // 0x3239
  sprmSRsid = 28730, // 0x703A
  sprmSFpc = 12347, // 0x303B
  sprmSRncFtn = 12348, // 0x303C
  sprmSRncEdn = 12350, // 0x303E
  sprmSNFtn = 20543, // 0x503F
  sprmSNfcFtnRef = 20544, // 0x5040
  sprmSNEdn = 20545, // 0x5041
  sprmSNfcEdnRef = 20546, // 0x5042
  sprmSPropRMark = 53827, // 0xD243
  sprmSPgnStart = 28740, // 0x7044
  /// <summary>
  /// Picture properties: 0x6C02 &gt;&gt; 10 = 27, and 27 &amp; 7 = 3. 0x6C02 &gt;&gt; 13 = 3 gives
  /// a four-byte operand.
  /// </summary>
  sprmPicBrcTop80 = 27650, // 0x6C02
  sprmPicBrcLeft80 = 27651, // 0x6C03
  sprmPicBrcBottom80 = 27652, // 0x6C04
  sprmPicBrcRight80 = 27653, // 0x6C05
  sprmPicBrcTop = 52744, // 0xCE08
  sprmPicBrcLeft = 52745, // 0xCE09
  sprmPicBrcBottom = 52746, // 0xCE0A
  sprmPicBrcRight = 52747, // 0xCE0B
}
/// <summary>
/// Handlers are registered by string name. What happens when a name is registered twice is left to
/// the implementation.
/// </summary>
internal interface IStyleHandler
{
  void RegisterHandler(string name, Action<mlv.mlw> handler);
}
/// <summary>
/// Encode maps bytes to bytes, but Decode returns mps rather than byte[]. The two are therefore not
/// inverse in type, and Decode(Encode(x)) does not give back a byte array.
/// </summary>
internal interface IBlobCodec
{
  mps Decode(byte[] data);
  byte[] Encode(byte[] data);
}
/// <summary>
/// Because the interface inherits IDisposable, a using statement can end the scope. Lookup by type
/// comes from IServiceProvider.GetService, and GetContext adds one more accessor.
/// </summary>
internal interface IServiceScope : IServiceProvider, IDisposable
{
  suh GetContext();
}
/// <summary>
/// A mutable holder with three public fields and no methods. A new instance has Payload and State
/// null and Index 0, so an Index of 0 alone cannot tell an unset slot from the first slot.
/// </summary>
internal sealed class SlotHolder
{
  public object Payload;
  public object State;
  public int Index;
}
internal interface IGlyphMeasurer
{
  bool IsAvailable();
  /// <summary>
  /// The two overloads differ only by the trailing count. Both return a jagged array, so each inner
  /// array can have its own length.
  /// </summary>
  int[][] MeasureGlyphs(IStringSlice text, string fontName, string language, int count);
  int[][] MeasureGlyphs(IStringSlice text, string fontName, string language);
}
/// <summary>
/// Path contract built around a current point that GetCurrentX and GetCurrentY expose. MoveTo,
/// LineTo, QuadTo and CurveTo take no start point, so each segment continues from wherever the
/// previous call left the path.
/// </summary>
internal interface IGraphicsPath
{
  void SetFillMode(int mode);
  void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
  void QuadTo(float x1, float y1, float x2, float y2);
  void ArcTo(float x, float y, float width, float height);
  void AddRect(float x, float y, float width, float height);
  void AppendPath(IGraphicsPath path);
  void MoveTo(float x, float y);
  void LineTo(float x, float y);
  /// <summary>
  /// Transform returns nothing, so a caller who also needs the path before transformation should
  /// call Clone first.
  /// </summary>
  void Transform(IMatrix matrix);
  void ClosePath();
  IGraphicsPath Clone();
  float GetCurrentX();
  float GetCurrentY();
  sva GetBounds();
  void SetBounds(sva bounds);
  IColorComponents GetState();
  bool Contains(float x, float y);
  bool IsEmpty();
  bool IsClosed();
}
/// <summary>
/// GetLength and GetPosition are separate members, so the write position need not equal the length.
/// Append has a string and a char overload, while Write takes only a string.
/// </summary>
internal interface ITextWriter
{
  int GetLength();
  int GetPosition();
  void Flush();
  void Close();
  void Write(string text);
  void Append(string text);
  void Append(char value);
  void Reset();
}
internal interface IWidthMeasurer
{
  double Measure(INumberParser parser);
}
/// <summary>
/// A mutable value type, so assignment copies all three fields. Changing X on a copy taken with var
/// p = list[i] leaves the stored point unchanged. A default PackedPoint is (0, 0) with Flags 0.
/// </summary>
internal struct PackedPoint
{
  public int X;
  public int Y;
  public byte Flags;
}
/// <summary>
/// This interface extends IDocumentNode, and IDocumentNode.GetNamedItem returns INamedItem, so the
/// two types refer to each other.
/// </summary>
internal interface INamedItem : IDocumentNode
{
  string GetName();
  string GetDescription();
  void SetLabel(string label);
  /// <summary>
  /// Redeclaring ToString adds no work for an implementer, because the public object.ToString every
  /// class inherits already satisfies it. The same holds for IMeasuredItem and IDocumentNode.
  /// </summary>
  string ToString();
}
/// <summary>
/// Combines five interfaces and adds only GetImage, so an implementer carries all of their members.
/// </summary>
internal interface IImageSource : abdn, IOperatorInfo, IPageBuilder, IResourceHolder2, IPageCollectionHolder
{
  XImage GetImage();
}
internal interface ILogWriter
{
  void Write(IImageInfo image);
  void Open();
  void Close();
  void WriteKeyValue(string key, string value);
  void WriteAttribute(string name, string value);
  void WriteElement(string name);
  void WriteTag(string prefix, string name, string ns, IMessageTable messages);
  void WriteNode(string prefix, string name, string ns);
  /// <summary>
  /// WriteChars and WriteRaw take the same buffer, index and count arguments. For example, index 2
  /// and count 3 name buffer[2], buffer[3] and buffer[4].
  /// </summary>
  void WriteChars(char[] buffer, int index, int count);
  void WriteRaw(char[] buffer, int index, int count);
  void WriteText(string text);
}
/// <summary>
/// Items can be reached by int position (indexer, Swap, RemoveAt) or by string through Resolve.
/// Create&lt;T&gt; has no constraint on T and returns object, so callers must cast the result.
/// </summary>
internal interface IKeyedList : IFactoryBase, IValueReader2
{
  object Create<T>();
  string Resolve(string key);
  void Clear();
  void Swap(int first, int second);
  string GetKey();
  string GetPrefix();
  void RemoveAt(int index);
  [IndexerName("Item")]
  object this[int index] { get; set; }
}
internal interface IAttachable
{
  void Attach(IWorkspaceHolder workspace);
  void Accept(IVisitor visitor);
}
internal interface IMeasuredItem : IBoundsProvider
{
  RenderArgs GetExtent();
  double GetWidth2();
  double GetHeight2();
  void SetOpacity(double opacity);
  xic GetInfo();
  string ToString();
}
/// <summary>
/// GetIndex returns int?, so an annotation can report no index as null, which is distinct from
/// index 0.
/// </summary>
internal interface IAnnotation : IPageCollectionHolder, IPageBuilder
{
  vgo GetStyle();
  string GetTitle();
  INamedNodeCollection GetOwner();
  INamedItem GetItemName();
  int? GetIndex();
  string GetText();
  string GetUrl();
  string GetAuthor();
  string GetComment();
  IDocumentSource GetParent2();
  string GetSubject();
}
/// <summary>
/// A profile can be changed through SetState with a flag, or through AddState and RemoveState
/// without one. ClearStates takes no profile at all.
/// </summary>
internal interface IStateful
{
  void SetState(IProfile profile, bool enabled);
  void AddState(IProfile profile);
  void RemoveState(IProfile profile);
  void ClearStates();
}
internal interface IWeighted
{
  /// <summary>
  /// The weight is a short, so it ranges from -32768 to 32767 and an int argument needs an explicit
  /// cast.
  /// </summary>
  void SetWeight(short weight);
}
/// <summary>
/// The four members inherited from TokenBase are declared abstract override. This forces every
/// concrete filter to supply its own versions even if TokenBase had bodies for them.
/// </summary>
internal abstract class FilterBase : TokenBase
{
  /// <summary>
  /// SpecialName marks Label in metadata as having special meaning to tools and compilers, in the
  /// same way property accessors are marked.
  /// </summary>
  [SpecialName]
  public abstract override string Label();
  public abstract override void Apply(ContentContext context);
  public abstract override int Find(string name);
  /// <summary>
  /// Declaring ToString as abstract override hides object's version from subclasses, so each
  /// concrete filter must write its own.
  /// </summary>
  public abstract override string ToString();
}
internal interface IRangeCheck : gcp
{
  /// <summary>
  /// IsInRange and Clamp take the same double. Whether the bounds are inclusive and how NaN is
  /// treated are left to the implementation.
  /// </summary>
  bool IsInRange(double value);
  double Clamp(double value);
}
internal interface IRegionProvider : ITaskExecutor
{
  bool HasContent();
  ahz GetBox();
  ushort GetFlags();
  dpz GetPalette();
  /// <summary>
  /// RectangleF is a struct, so the region is returned by value and changing it leaves the provider
  /// unaffected.
  /// </summary>
  RectangleF GetRegion(IRenderContext2 context);
}
/// <summary>
/// T has no in or out modifier, so the interface is invariant: an IReader&lt;Derived&gt; cannot be
/// used as an IReader&lt;Base&gt;.
/// </summary>
internal interface IReader<T> : baq
{
  T Read(ResolveContext context, string value);
}
internal interface IStyleSource
{
  char GetSeparator();
  abej GetFormat();
  hyo GetColor();
  double GetScale();
  int GetStart();
  int GetLength();
}
internal interface ITransaction
{
  /// <summary>
  /// The interface does not extend IDisposable, so nothing here ends a transaction on which neither
  /// Rollback nor Commit is called.
  /// </summary>
  void Rollback();
  void Commit();
}
/// <summary>
/// HasChildren and GetChildren are separate calls, so an implementation needs them to agree: true
/// exactly when the list is non-empty.
/// </summary>
internal interface IHierarchical
{
  ITreeNode2 GetParent();
  List<ITreeNode2> GetChildren();
  bool HasChildren();
}
/// <summary>
/// Center is listed first, so its value is 0 and a zero-filled field means Center, not
/// LeftJustified. LeftJustified is 1, RightJustified 2 and FullyJustified 3.
/// </summary>
internal enum Justification
{
  Center,
  LeftJustified,
  RightJustified,
  FullyJustified,
}
/// <summary>
/// Inheriting both the generic and the non-generic IEnumerable lets a cursor be used in foreach.
/// The other members offer explicit stepping alongside that.
/// </summary>
internal interface IItemCursor : ISequence<INode>, IEnumerable<INode>, IEnumerable
{
  INode First();
  INode Last();
  INode Next();
  INode Previous();
  bool HasMore();
}
internal interface IByteSink : IXmlReaderSink
{
  /// <summary>
  /// The offset comes before the array here, the reverse of TransformBlock's argument order.
  /// </summary>
  void WriteBytes(int offset, byte[] data);
}
/// <summary>
/// ComVisible(true) exposes this interface to COM. The DomName values tie the interface and its
/// three read-only properties to the names CSSImportRule, href, media and styleSheet.
/// </summary>
[ComVisible(true)]
[DomInterface]
[DomName("CSSImportRule")]
[Exposure(ExposureLevel.ISupportErrorInfo)]
internal interface ICssImportRule : ICssRule
{
  [DomName("href")]
  string Href { get; }
  [DomName("media")]
  IStringList Media { get; }
  [DomName("styleSheet")]
  [mob]
  IStyleSheet2 StyleSheet { get; }
}
internal interface IStyleSheet : IXmlNodeHandler
{
  IDocumentInfo GetDocumentInfo();
  lkg GetRuleList();
  vgc GetParentRule();
  vgc[] GetAllRules();
  bool IsDisabled();
  void InsertRule(vgc rule);
  void SetTitle(string title);
}
/// <summary>
/// Every setter except SetEnabled ends with a bool apply argument.
/// </summary>
internal interface IDrawingState
{
  void SetEnabled(bool enabled);
  void SetFont(string name, bool bold, bool italic, float size, bool underline, bool apply);
  void SetLabel(string label, bool apply);
  void SetBorder(bool visible, bool rounded, float width, bool apply);
  void SetStyle(bool bold, bool italic, bool apply);
  /// <summary>
  /// This overload takes two arguments and the other takes three. So SetStyle(true, false) calls
  /// this one, with value true and apply false, rather than setting bold and italic.
  /// </summary>
  void SetStyle(bool value, bool apply);
  void SetShadow(bool shadow, bool apply);
  void SetOpacity(float opacity, bool apply);
  void SetBrush(zlx brush, bool apply);
  void SetClip(bool clip, bool apply);
  void SetGrid(bool grid, bool apply);
  void SetSpacing(float spacing, bool apply);
  void SetLevel(int level, bool apply);
  void SetWidth(float width, bool apply);
  /// <summary>
  /// System.Drawing.FontStyle is a flags enum, so FontStyle.Bold | FontStyle.Italic passes both in
  /// one value.
  /// </summary>
  gds CreateFont(string name, float size, FontStyle style);
}
/// <summary>
/// Any is first, so it has value 0 and is the default.
/// </summary>
internal enum TextFlowMode
{
  Any,
  Block,
  Flow,
}
internal abstract class SampleBase : aaam
{
  public abstract float[] GetSamples();
  public abstract float[] GetWeights();
}
internal interface IOrderable<T>
{
  /// <summary>
  /// Each type argument must be T or a type deriving from or implementing T, which the compiler
  /// checks. OnTop and OnBottom take no type at all.
  /// </summary>
  void InsteadOf<TRegistrationType>() where TRegistrationType : T;
  void Before<TRegistrationType>() where TRegistrationType : T;
  void After<TRegistrationType>() where TRegistrationType : T;
  void OnTop();
  void OnBottom();
}
internal abstract class NodeVisitor
{
  public abstract void Visit(abqg node);
}
internal interface IShapeFactory
{
  aaon Create(IResourceSet resources, IPropertySet properties);
  aaon Create(float size, Bounds2 bounds, IPropertySet properties);
  /// <summary>
  /// This overload is the same as the previous one with a trailing jaw argument.
  /// </summary>
  aaon Create(float size, Bounds2 bounds, IPropertySet properties, jaw options);
  IParser GetDefaults();
  IPropertyCollection2 CreateFromNames(string[] names, bool strict);
  IPropertySet Transform(IPropertySet properties, MatrixValue matrix, StyleRecord style, nbm target);
}
/// <summary>
/// The in modifier makes T contravariant. A processor of ITokenPair can therefore be used wherever
/// a processor of any type implementing ITokenPair is expected, since it accepts the wider type.
/// </summary>
internal interface IBatchProcessor<in T> where T : ITokenPair
{
  void ProcessBatch(T[] items);
}
internal interface IItemContainer
{
  List<IProviderSource> GetItems();
  void AddItem(IProviderSource item);
}
internal interface IDocumentNode
{
  IGraphicsNode GetAttributes();
  void SetAttributes(IGraphicsNode attributes);
  Stream GetStream();
  string GetText();
  bool IsReadOnly();
  bool IsHidden();
  bool IsSealed();
  bool IsEmpty();
  bool IsLocked();
  bool IsDirty();
  bool IsDefault();
  bool IsOptional();
  bool IsVisible();
  bool IsActive();
  IAttributeCollection GetState();
  ITextNode GetTextNode();
  INamedItem GetNamedItem();
  INamedNodeCollection GetOwner2();
  IPdfArray GetMetadata();
  IValueHolder GetLayout();
  IBooleanValue GetRoot();
  IGraphicsNode GetAttributeSet();
  IStringNode GetContext();
  IMeasurable2 GetMeasure();
  /// <summary>
  /// Clone3 returns IDocumentNode, so a copy is typed as this interface and not as the implementing
  /// class.
  /// </summary>
  IDocumentNode Clone3();
  PdfObjectKind GetRange();
  bool IsSelected();
  void SetSelected(bool selected);
  INodeComparer GetComparer();
  string ToString();
}
internal interface IPageProcessor
{
  void Process(Page page, OperatorCollection operators, Resources resources);
}
internal interface ICanvasHolder
{
  void SetCanvas(SourceModel canvas);
  SourceModel GetCanvas();
  Notifier GetContextState();
}
internal interface IOutputHost
{
  /// <summary>
  /// The outputs list has no setter, so AddOutput and the list returned by the getter are the only
  /// ways to reach the outputs through this interface.
  /// </summary>
  List<DraneZo.LowCode.IDataSource> Outputs { get; }
  void AddOutput(DraneZo.LowCode.IDataSource output);
}
internal interface ISectionProvider
{
  IJoiner GetSection();
}
