/// <summary>
/// Holds numeric codes used across the document model, led by SprmOpcode. Its values are the 16-bit
/// property-modifier opcodes of the binary word-processing format, so each number carries meaning
/// in its bits. The remaining enums are small and numbered densely from zero: CSS-style units,
/// underline styles, function kinds, shadow root modes, PDF targets, display types, processing
/// stages and line joins. Every member has an explicit value, so the numbers, not the declaration
/// order, are what code and stored data compare.
/// </summary>
internal enum SprmOpcode : int
{
    /// <summary>
    /// Each opcode packs several fields into 16 bits. Bits 0–8 index the operation, bit 9 is a
    /// special flag, and bits 10–12 give the group: 1 paragraph, 2 character, 3 picture, 4 section,
    /// 5 table. Bits 13–15 give the operand size: 0 or 1 one byte, 2, 4 or 5 two bytes, 3 four
    /// bytes, 6 variable, 7 three bytes. For example, 2048 is 0x0800: size code 0, group 2, index
    /// 0.
    /// </summary>
    sprmCFRMarkDel = 2048,
    sprmCFRMarkIns = 2049,
    sprmCFFldVanish = 2050,
    sprmCPicLocation = 27139,
    /// <summary>
    /// 18436 is 0x4804: size code 2 (a two-byte operand), group 2 (character), index 4.
    /// </summary>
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
    /// <summary>
    /// 2101 is 0x0835: size code 0, group 2 (character), index 53, so this opcode takes a single
    /// one-byte operand.
    /// </summary>
    sprmCFBold = 2101,
    sprmCFItalic = 2102,
    sprmCFStrike = 2103,
    sprmCFOutline = 2104,
    sprmCFShadow = 2105,
    sprmCFSmallCaps = 2106,
    sprmCFCaps = 2107,
    sprmCFVanish = 2108,
    sprmCKul = 10814,
    /// <summary>
    /// 34880 is 0x8840: size code 4 (a two-byte operand), group 2. Values from 32768 up have a size
    /// code of 4 or more and would not fit a signed 16-bit field, while this enum's int base holds
    /// them.
    /// </summary>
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
    /// <summary>
    /// 42003 is 0xA413: size code 5 (two bytes), group 1 (paragraph), index 0x13.
    /// </summary>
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
    /// <summary>
    /// 54792 is 0xD608: size code 6, so the operand length is variable, and the group is 5 (table).
    /// Bit 9 is set, which leaves index 8.
    /// </summary>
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
    /// <summary>
    /// 45087 is 0xB01F: size code 5 (two bytes), group 4 (section), index 31.
    /// </summary>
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
    /// 27650 is 0x6C02: size code 3 (a four-byte operand), group 3 (picture), index 2.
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

/// <summary>
/// Values run 0 through 23 with no gaps. 11 through 15 are absolute lengths, 16 through 19 angles,
/// 20 and 21 times, and 22 and 23 frequencies, so a unit's kind can be told by its range.
/// </summary>
internal enum LengthUnit : int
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
    kHz = 23,
}

internal enum ProcessingMode : int
{
    /// <summary>
    /// Default is 0, so an unassigned field of this type reads as Default.
    /// </summary>
    Default = 0,
    Alternate = 1,
    Other = 2,
}

/// <summary>
/// Each Heavy-prefixed member directly follows its plain form, as with Dotted 5 and HeavyDotted 6,
/// up to HeavyWavy 16 after Wavy 15.
/// </summary>
internal enum UnderlineStyle : int
{
    None = 0,
    Words = 1,
    Single = 2,
    Double = 3,
    Heavy = 4,
    Dotted = 5,
    HeavyDotted = 6,
    Dashed = 7,
    HeavyDashed = 8,
    LongDashed = 9,
    HeavyLongDashed = 10,
    DotDash = 11,
    HeavyDotDash = 12,
    DotDotDash = 13,
    HeavyDotDotDash = 14,
    Wavy = 15,
    HeavyWavy = 16,
    DoubleWavy = 17,
}

/// <summary>
/// The values work as two bits: Async is 1, Generator is 2, and AsyncGenerator is 3, equal to Async
/// | Generator. So (kind &amp; Async) != 0 is true for both async kinds.
/// </summary>
internal enum FunctionKind : int
{
    Normal = 0,
    Async = 1,
    Generator = 2,
    AsyncGenerator = 3,
}

[System.Runtime.InteropServices.ComVisible(true)]
[Dom]
[ApiName("ShadowRootMode")]
[ComponentVersion(AttributeTarget.Standard)]
internal enum ShadowRootMode : int
{
    /// <summary>
    /// The ApiName strings give the lowercase forms open and closed, while the numeric values are 0
    /// and 1.
    /// </summary>
    [ApiName("open")]
    Open = 0,
    [ApiName("closed")]
    Closed = 1,
}

/// <summary>
/// Pdf15 is 0, so a default-initialized field of this type selects it.
/// </summary>
internal enum PdfFormat2 : int
{
    Pdf15 = 0,
    PdfA1a = 1,
    PdfA1b = 2,
}

internal enum DisplayType : int
{
    Any = 0,
    Block = 1,
    Flow = 2,
}

internal enum ProcessingStage : int
{
    Stage0 = 0,
    Stage1 = 1,
    Stage2 = 2,
    Stage3 = 3,
    Stage4 = 4,
    Stage5 = 5,
    Stage6 = 6,
}

internal enum LineJoin : int
{
    /// <summary>
    /// Here Bevel is 1 and Round is 2. In the PDF line join operator, 1 is round and 2 is bevel, so
    /// casting a value straight to that operator would swap them.
    /// </summary>
    Miter = 0,
    Bevel = 1,
    Round = 2,
}
