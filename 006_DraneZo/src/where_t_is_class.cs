/// <summary>
/// Declares only contracts: interfaces, enums, delegates, one struct and abstract base classes.
/// None of them has a method body, so no data or control moves through this file, and all behavior
/// lives in the implementing types. The few links between them are type references: IPageNode lists
/// IPageNode children, GlyphFont's With methods and CloneFont return GlyphFont, IHierarchyNode
/// extends and also lists INodeWalker, and System.Drawing.FontStyle appears in both
/// ITextRenderer.DrawText and GlyphFont. SprmOpcode, RenderQuality2 and ProfileFlags fix their
/// numbers explicitly, while the other enums count up in declaration order (CssUnit2 from one, the
/// rest from zero), so reordering their members changes any value that is stored or compared.
/// ITextRenderer pairs BeginText with EndText, but its shape alone enforces no call order.
/// </summary>
internal interface ITextRenderer
{
    void MoveTo(float p0, float p1);

    void BeginText();

    void DrawText(TextRun p0, float p1, System.Drawing.FontStyle p2, string p3);

    void EndText();

    void SetFont(string p0);

    void Flush();

    void DrawBox(
      System.Drawing.RectangleF p0,
      ArgbColor p1,
      string p2);

    void DrawImage(ImageSource2 p0, string p1);
}

/// <summary>
/// Takes a raw Stream and returns a ParsedDocument. The signature leaves stream ownership, such as
/// closing or rewinding, entirely to each implementation.
/// </summary>
internal interface IDocumentReader
{
    ParsedDocument Read(
      System.IO.Stream p0);
}

/// <summary>
/// With no explicit values, Kind0 through Kind3 are 0 through 3, so default(ElementKind) and an
/// uninitialized field both read as Kind0.
/// </summary>
internal enum ElementKind
{
    Kind0,
    Kind1,
    Kind2,
    Kind3,
}

/// <summary>
/// Open is 0 and Closed is 1 implicitly, so a default-initialized value reads as Open. Each member
/// also carries a lowercase string in its SvgElementAttribute that differs in case from the member
/// name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScriptableAttribute]
[SvgElementAttribute("ShadowRootMode")]
[ElementKindAttribute(ApiLevel.Dispatch)]
internal enum ShadowRootMode
{
    [SvgElementAttribute("open")] Open,
    [SvgElementAttribute("closed")] Closed,
}

/// <summary>
/// Has a single callback taking one RecordEntry and returning nothing, so a visitor can report
/// results only through its own state.
/// </summary>
internal interface IRecordVisitor
{
    void Visit(RecordEntry p0);
}

/// <summary>
/// Every member has an explicit int value, with its hex form beside it, and the members are not in
/// numeric order: 2048 is followed by 2049, 2050 and then 27139. Code must therefore compare by
/// value, never by position. The smallest value is 2048 and the largest is 63073 (0xF661), so every
/// value fits in 16 bits and default(SprmOpcode), which is 0, matches no member.
/// </summary>
internal enum SprmOpcode
{
    /// <summary>
    /// Casting an int read from data to this enum never fails, even for a code not listed here.
    /// Enum.IsDefined is the way to tell known opcodes from unknown ones.
    /// </summary>
    sprmCFRMarkDel = 2048, // 0x00000800
    sprmCFRMarkIns = 2049, // 0x00000801
    sprmCFFldVanish = 2050, // 0x00000802
    sprmCPicLocation = 27139, // 0x00006A03
    sprmCIbstRMark = 18436, // 0x00004804
    sprmCDttmRMark = 26629, // 0x00006805
    sprmCFData = 2054, // 0x00000806
    sprmCIdslRMark = 18439, // 0x00004807
    sprmCSymbol = 27145, // 0x00006A09
    sprmCFOle2 = 2058, // 0x0000080A
    sprmCHighlight = 10764, // 0x00002A0C
    sprmCFWebHidden = 2065, // 0x00000811
    sprmCRsidProp = 26645, // 0x00006815
    sprmCRsidText = 26646, // 0x00006816
    sprmCRsidRMDel = 26647, // 0x00006817
    sprmCFSpecVanish = 2072, // 0x00000818
    sprmCFMathPr = 51226, // 0x0000C81A
    sprmCIstd = 18992, // 0x00004A30
    sprmCIstdPermute = 51761, // 0x0000CA31
    sprmCPlain = 10803, // 0x00002A33
    sprmCKcd = 10804, // 0x00002A34
    sprmCFBold = 2101, // 0x00000835
    sprmCFItalic = 2102, // 0x00000836
    sprmCFStrike = 2103, // 0x00000837
    sprmCFOutline = 2104, // 0x00000838
    sprmCFShadow = 2105, // 0x00000839
    sprmCFSmallCaps = 2106, // 0x0000083A
    sprmCFCaps = 2107, // 0x0000083B
    sprmCFVanish = 2108, // 0x0000083C
    sprmCKul = 10814, // 0x00002A3E
    sprmCDxaSpace = 34880, // 0x00008840
    sprmCIco = 10818, // 0x00002A42
    sprmCHps = 19011, // 0x00004A43
    sprmCHpsPos = 18501, // 0x00004845
    sprmCMajority = 51783, // 0x0000CA47
    sprmCIss = 10824, // 0x00002A48
    sprmCHpsKern = 18507, // 0x0000484B
    sprmCHresi = 18510, // 0x0000484E
    sprmCRgFtc0 = 19023, // 0x00004A4F
    sprmCRgFtc1 = 19024, // 0x00004A50
    sprmCRgFtc2 = 19025, // 0x00004A51
    sprmCCharScale = 18514, // 0x00004852
    sprmCFDStrike = 10835, // 0x00002A53
    sprmCFImprint = 2132, // 0x00000854
    sprmCFSpec = 2133, // 0x00000855
    sprmCFObj = 2134, // 0x00000856
    sprmCPropRMark90 = 51799, // 0x0000CA57
    sprmCFEmboss = 2136, // 0x00000858
    sprmCSfxText = 10329, // 0x00002859
    sprmCFBiDi = 2138, // 0x0000085A
    sprmCFBoldBi = 2140, // 0x0000085C
    sprmCFItalicBi = 2141, // 0x0000085D
    sprmCFtcBi = 19038, // 0x00004A5E
    sprmCLidBi = 18527, // 0x0000485F
    sprmCIcoBi = 19040, // 0x00004A60
    sprmCHpsBi = 19041, // 0x00004A61
    sprmCDispFldRMark = 51810, // 0x0000CA62
    sprmCIbstRMarkDel = 18531, // 0x00004863
    sprmCDttmRMarkDel = 26724, // 0x00006864
    sprmCBrc80 = 26725, // 0x00006865
    sprmCShd80 = 18534, // 0x00004866
    sprmCIdslRMarkDel = 18535, // 0x00004867
    sprmCFUsePgsuSettings = 2152, // 0x00000868
    sprmCRgLid0_80 = 18541, // 0x0000486D
    sprmCRgLid1_80 = 18542, // 0x0000486E
    sprmCIdctHint = 10351, // 0x0000286F
    sprmCCv = 26736, // 0x00006870
    sprmCShd = 51825, // 0x0000CA71
    sprmCBrc = 51826, // 0x0000CA72
    sprmCRgLid0 = 18547, // 0x00004873
    sprmCRgLid1 = 18548, // 0x00004874
    sprmCFNoProof = 2165, // 0x00000875
    sprmCFitText = 51830, // 0x0000CA76
    sprmCCvUl = 26743, // 0x00006877
    sprmCFELayout = 51832, // 0x0000CA78
    sprmCLbcCRJ = 10361, // 0x00002879
    sprmCFComplexScripts = 2178, // 0x00000882
    sprmCWall = 10883, // 0x00002A83
    sprmCCnf = 51845, // 0x0000CA85
    sprmCNeedFontFixup = 10886, // 0x00002A86
    sprmCPbiIBullet = 26759, // 0x00006887
    sprmCPbiGrf = 18568, // 0x00004888
    sprmCPropRMark = 51849, // 0x0000CA89
    sprmCFSdtVanish = 10896, // 0x00002A90
    sprmCHsp = 27154, // 0x00006A12
    /// <summary>
    /// The names change prefix here from sprmC to sprmP, and the values drop from 27154 back to
    /// 17920, which again shows that declaration order does not follow value order.
    /// </summary>
    sprmPIstd = 17920, // 0x00004600
    sprmPIstdPermute = 50689, // 0x0000C601
    sprmPIncLvl = 9730, // 0x00002602
    sprmPJc80 = 9219, // 0x00002403
    sprmPFKeep = 9221, // 0x00002405
    sprmPFKeepFollow = 9222, // 0x00002406
    sprmPFPageBreakBefore = 9223, // 0x00002407
    sprmPIlvl = 9738, // 0x0000260A
    sprmPIlfo = 17931, // 0x0000460B
    sprmPFNoLineNumb = 9228, // 0x0000240C
    sprmPChgTabsPapx = 50701, // 0x0000C60D
    sprmPDxaRight80 = 33806, // 0x0000840E
    sprmPDxaLeft80 = 33807, // 0x0000840F
    sprmPNest80 = 17936, // 0x00004610
    sprmPDxaLeft180 = 33809, // 0x00008411
    sprmPDyaLine = 25618, // 0x00006412
    sprmPDyaBefore = 42003, // 0x0000A413
    sprmPDyaAfter = 42004, // 0x0000A414
    sprmPChgTabs = 50709, // 0x0000C615
    sprmPFInTable = 9238, // 0x00002416
    sprmPFTtp = 9239, // 0x00002417
    sprmPDxaAbs = 33816, // 0x00008418
    sprmPDyaAbs = 33817, // 0x00008419
    sprmPDxaWidth = 33818, // 0x0000841A
    sprmPPc = 9755, // 0x0000261B
    sprmPWr = 9251, // 0x00002423
    sprmPBrcTop80 = 25636, // 0x00006424
    sprmPBrcLeft80 = 25637, // 0x00006425
    sprmPBrcBottom80 = 25638, // 0x00006426
    sprmPBrcRight80 = 25639, // 0x00006427
    sprmPBrcBetween80 = 25640, // 0x00006428
    sprmPBrcBar80 = 26153, // 0x00006629
    sprmPFNoAutoHyph = 9258, // 0x0000242A
    sprmPWHeightAbs = 17451, // 0x0000442B
    sprmPDcs = 17452, // 0x0000442C
    sprmPShd80 = 17453, // 0x0000442D
    sprmPDyaFromText = 33838, // 0x0000842E
    sprmPDxaFromText = 33839, // 0x0000842F
    sprmPFLocked = 9264, // 0x00002430
    sprmPFWidowControl = 9265, // 0x00002431
    sprmPFKinsoku = 9267, // 0x00002433
    sprmPFWordWrap = 9268, // 0x00002434
    sprmPFOverflowPunct = 9269, // 0x00002435
    sprmPFTopLinePunct = 9270, // 0x00002436
    sprmPFAutoSpaceDE = 9271, // 0x00002437
    sprmPFAutoSpaceDN = 9272, // 0x00002438
    sprmPWAlignFont = 17465, // 0x00004439
    sprmPFrameTextFlow = 17466, // 0x0000443A
    sprmPOutLvl = 9792, // 0x00002640
    sprmPFBiDi = 9281, // 0x00002441
    sprmPFNumRMIns = 9283, // 0x00002443
    sprmPNumRM = 50757, // 0x0000C645
    sprmPHugePapx = 26182, // 0x00006646
    sprmPFUsePgsuSettings = 9287, // 0x00002447
    sprmPFAdjustRight = 9288, // 0x00002448
    sprmPItap = 26185, // 0x00006649
    sprmPDtap = 26186, // 0x0000664A
    sprmPFInnerTableCell = 9291, // 0x0000244B
    sprmPFInnerTtp = 9292, // 0x0000244C
    sprmPShd = 50765, // 0x0000C64D
    sprmPBrcTop = 50766, // 0x0000C64E
    sprmPBrcLeft = 50767, // 0x0000C64F
    sprmPBrcBottom = 50768, // 0x0000C650
    sprmPBrcRight = 50769, // 0x0000C651
    sprmPBrcBetween = 50770, // 0x0000C652
    sprmPBrcBar = 50771, // 0x0000C653
    sprmPDxcRight = 17493, // 0x00004455
    sprmPDxcLeft = 17494, // 0x00004456
    sprmPDxcLeft1 = 17495, // 0x00004457
    sprmPDylBefore = 17496, // 0x00004458
    sprmPDylAfter = 17497, // 0x00004459
    sprmPFOpenTch = 9306, // 0x0000245A
    sprmPFDyaBeforeAuto = 9307, // 0x0000245B
    sprmPFDyaAfterAuto = 9308, // 0x0000245C
    sprmPDxaRight = 33885, // 0x0000845D
    sprmPDxaLeft = 33886, // 0x0000845E
    sprmPNest = 18015, // 0x0000465F
    sprmPDxaLeft1 = 33888, // 0x00008460
    sprmPJc = 9313, // 0x00002461
    sprmPFNoAllowOverlap = 9314, // 0x00002462
    sprmPWall = 9828, // 0x00002664
    sprmPIpgp = 25701, // 0x00006465
    sprmPCnf = 50790, // 0x0000C666
    sprmPRsid = 25703, // 0x00006467
    sprmPIstdListPermute = 50793, // 0x0000C669
    sprmPTableProps = 25707, // 0x0000646B
    sprmPTIstdInfo = 50796, // 0x0000C66C
    sprmPFContextualSpacing = 9325, // 0x0000246D
    sprmPPropRMark = 50799, // 0x0000C66F
    sprmPFMirrorIndents = 9328, // 0x00002470
    sprmPTtwo = 9329, // 0x00002471
    /// <summary>
    /// The names switch to the sprmT prefix from this member on, and the values keep jumping in
    /// both directions; for example, 21504 is followed by 38401.
    /// </summary>
    sprmTJc90 = 21504, // 0x00005400
    sprmTDxaLeft = 38401, // 0x00009601
    sprmTDxaGapHalf = 38402, // 0x00009602
    sprmTFCantSplit90 = 13315, // 0x00003403
    sprmTTableHeader = 13316, // 0x00003404
    sprmTTableBorders80 = 54789, // 0x0000D605
    sprmTDyaRowHeight = 37895, // 0x00009407
    sprmTDefTable = 54792, // 0x0000D608
    sprmTDefTableShd80 = 54793, // 0x0000D609
    sprmTTlp = 29706, // 0x0000740A
    sprmTFBiDi = 22027, // 0x0000560B
    sprmTDefTableShd3rd = 54796, // 0x0000D60C
    sprmTPc = 13837, // 0x0000360D
    sprmTDxaAbs = 37902, // 0x0000940E
    sprmTDyaAbs = 37903, // 0x0000940F
    sprmTDxaFromText = 37904, // 0x00009410
    sprmTDyaFromText = 37905, // 0x00009411
    sprmTDefTableShd = 54802, // 0x0000D612
    sprmTTableBorders = 54803, // 0x0000D613
    sprmTTableWidth = 62996, // 0x0000F614
    sprmTFAutofit = 13845, // 0x00003615
    sprmTDefTableShd2nd = 54806, // 0x0000D616
    sprmTWidthBefore = 62999, // 0x0000F617
    sprmTWidthAfter = 63000, // 0x0000F618
    sprmTFKeepFollow = 13849, // 0x00003619
    sprmTBrcTopCv = 54810, // 0x0000D61A
    sprmTBrcLeftCv = 54811, // 0x0000D61B
    sprmTBrcBottomCv = 54812, // 0x0000D61C
    sprmTBrcRightCv = 54813, // 0x0000D61D
    sprmTDxaFromTextRight = 37918, // 0x0000941E
    sprmTDyaFromTextBottom = 37919, // 0x0000941F
    sprmTSetBrc80 = 54816, // 0x0000D620
    sprmTInsert = 30241, // 0x00007621
    sprmTDelete = 22050, // 0x00005622
    sprmTDxaCol = 30243, // 0x00007623
    sprmTMerge = 22052, // 0x00005624
    sprmTSplit = 22053, // 0x00005625
    sprmTTextFlow = 30249, // 0x00007629
    sprmTVertMerge = 54827, // 0x0000D62B
    sprmTVertAlign = 54828, // 0x0000D62C
    sprmTSetShd = 54829, // 0x0000D62D
    sprmTSetShdOdd = 54830, // 0x0000D62E
    sprmTSetBrc = 54831, // 0x0000D62F
    sprmTCellPadding = 54834, // 0x0000D632
    sprmTCellSpacingDefault = 54835, // 0x0000D633
    sprmTCellPaddingDefault = 54836, // 0x0000D634
    sprmTCellWidth = 54837, // 0x0000D635
    sprmTFitText = 63030, // 0x0000F636
    sprmTFCellNoWrap = 54841, // 0x0000D639
    sprmTIstd = 22074, // 0x0000563A
    sprmTCellPaddingStyle = 54846, // 0x0000D63E
    sprmTCellFHideMark = 54850, // 0x0000D642
    sprmTSetShdTable = 54880, // 0x0000D660
    sprmTWidthIndent = 63073, // 0x0000F661
    sprmTCellBrcType = 54882, // 0x0000D662
    sprmTFBiDi90 = 22116, // 0x00005664
    sprmTFNoAllowOverlap = 13413, // 0x00003465
    sprmTFCantSplit = 13414, // 0x00003466
    sprmTPropRMark = 54887, // 0x0000D667
    sprmTWall = 13928, // 0x00003668
    sprmTIpgp = 29801, // 0x00007469
    sprmTCnf = 54890, // 0x0000D66A
    sprmTDefTableShdRaw = 54896, // 0x0000D670
    sprmTDefTableShdRaw2nd = 54897, // 0x0000D671
    sprmTDefTableShdRaw3rd = 54898, // 0x0000D672
    sprmTRsid = 29817, // 0x00007479
    sprmTCellVertAlignStyle = 13436, // 0x0000347C
    sprmTCellNoWrapStyle = 13437, // 0x0000347D
    sprmTCellBrcTopStyle = 54399, // 0x0000D47F
    sprmTCellBrcBottomStyle = 54912, // 0x0000D680
    sprmTCellBrcLeftStyle = 54913, // 0x0000D681
    sprmTCellBrcRightStyle = 54914, // 0x0000D682
    sprmTCellBrcInsideHStyle = 54915, // 0x0000D683
    sprmTCellBrcInsideVStyle = 54916, // 0x0000D684
    sprmTCellBrcTL2BRStyle = 54917, // 0x0000D685
    sprmTCellBrcTR2BLStyle = 54918, // 0x0000D686
    sprmTCellShdStyle = 54919, // 0x0000D687
    sprmTCHorzBands = 13448, // 0x00003488
    sprmTCVertBands = 13449, // 0x00003489
    sprmTJc = 21642, // 0x0000548A
    /// <summary>
    /// The sprmS names start here with 12288 (0x3000), and each one keeps the explicit value given
    /// beside it.
    /// </summary>
    sprmScnsPgn = 12288, // 0x00003000
    sprmSiHeadingPgn = 12289, // 0x00003001
    sprmSDxaColWidth = 61955, // 0x0000F203
    sprmSDxaColSpacing = 61956, // 0x0000F204
    sprmSFEvenlySpaced = 12293, // 0x00003005
    sprmSFProtected = 12294, // 0x00003006
    sprmSDmBinFirst = 20487, // 0x00005007
    sprmSDmBinOther = 20488, // 0x00005008
    sprmSBkc = 12297, // 0x00003009
    sprmSFTitlePage = 12298, // 0x0000300A
    sprmSCcolumns = 20491, // 0x0000500B
    sprmSDxaColumns = 36876, // 0x0000900C
    sprmSNfcPgn = 12302, // 0x0000300E
    sprmSFPgnRestart = 12305, // 0x00003011
    sprmSFEndnote = 12306, // 0x00003012
    sprmSLnc = 12307, // 0x00003013
    sprmSNLnnMod = 20501, // 0x00005015
    sprmSDxaLnn = 36886, // 0x00009016
    sprmSDyaHdrTop = 45079, // 0x0000B017
    sprmSDyaHdrBottom = 45080, // 0x0000B018
    sprmSLBetween = 12313, // 0x00003019
    sprmSVjc = 12314, // 0x0000301A
    sprmSLnnMin = 20507, // 0x0000501B
    sprmSPgnStart97 = 20508, // 0x0000501C
    sprmSBOrientation = 12317, // 0x0000301D
    sprmSXaPage = 45087, // 0x0000B01F
    sprmSYaPage = 45088, // 0x0000B020
    sprmSDxaLeft = 45089, // 0x0000B021
    sprmSDxaRight = 45090, // 0x0000B022
    sprmSDyaTop = 36899, // 0x00009023
    sprmSDyaBottom = 36900, // 0x00009024
    sprmSDzaGutter = 45093, // 0x0000B025
    sprmSDmPaperReq = 20518, // 0x00005026
    sprmSFBiDi = 12840, // 0x00003228
    sprmSFRTLGutter = 12842, // 0x0000322A
    sprmSBrcTop80 = 28715, // 0x0000702B
    sprmSBrcLeft80 = 28716, // 0x0000702C
    sprmSBrcBottom80 = 28717, // 0x0000702D
    sprmSBrcRight80 = 28718, // 0x0000702E
    sprmSPgbProp = 21039, // 0x0000522F
    sprmSDxtCharSpace = 28720, // 0x00007030
    sprmSDyaLinePitch = 36913, // 0x00009031
    sprmSClm = 20530, // 0x00005032
    sprmSTextFlow = 20531, // 0x00005033
    sprmSBrcTop = 53812, // 0x0000D234
    sprmSBrcLeft = 53813, // 0x0000D235
    sprmSBrcBottom = 53814, // 0x0000D236
    sprmSBrcRight = 53815, // 0x0000D237
    sprmSWall = 12857, // 0x00003239
    sprmSRsid = 28730, // 0x0000703A
    sprmSFpc = 12347, // 0x0000303B
    sprmSRncFtn = 12348, // 0x0000303C
    sprmSRncEdn = 12350, // 0x0000303E
    sprmSNFtn = 20543, // 0x0000503F
    sprmSNfcFtnRef = 20544, // 0x00005040
    sprmSNEdn = 20545, // 0x00005041
    sprmSNfcEdnRef = 20546, // 0x00005042
    sprmSPropRMark = 53827, // 0x0000D243
    sprmSPgnStart = 28740, // 0x00007044
    /// <summary>
    /// The last group uses the sprmPic prefix. Its values climb in two runs, 27650 to 27653 and
    /// 52744 to 52747.
    /// </summary>
    sprmPicBrcTop80 = 27650, // 0x00006C02
    sprmPicBrcLeft80 = 27651, // 0x00006C03
    sprmPicBrcBottom80 = 27652, // 0x00006C04
    sprmPicBrcRight80 = 27653, // 0x00006C05
    sprmPicBrcTop = 52744, // 0x0000CE08
    sprmPicBrcLeft = 52745, // 0x0000CE09
    sprmPicBrcBottom = 52746, // 0x0000CE0A
    sprmPicBrcRight = 52747, // 0x0000CE0B
}

/// <summary>
/// Numbering starts at Em = 1 and rises by one per member, ending at Percentage = 27. The default
/// value 0 therefore names no unit, and code can use it to detect a unit that was never set.
/// </summary>
internal enum CssUnit2
{
    /// <summary>Units relative to the font-size value of the text.</summary>
    Em = 1,
    /// <summary>Units relative to the x-height value of the current font.</summary>
    Ex,
    /// <summary>Units relative to the width of the zero ("0") character for the current font.</summary>
    Ch,
    /// <summary>Units relative to the font-size value of the root element.</summary>
    Rem,
    /// <summary>Units relative to 1% of the width of the viewport.</summary>
    Vw,
    /// <summary>Units relative to 1% of the height of the viewport.</summary>
    Vh,
    /// <summary>Units relative to 1% of the viewport's smaller dimension.</summary>
    Vmin,
    /// <summary>Units relative to 1% of the viewport's larger dimension.</summary>
    Vmax,
    /// <summary>Centimeters.</summary>
    Cm,
    /// <summary>Millimeters.</summary>
    Mm,
    /// <summary>Quarter-millimeters.</summary>
    Q,
    /// <summary>Inches, where 1 inch is 2.54 centimeters.</summary>
    In,
    /// <summary>Picas; 1 pica is 12 points.</summary>
    Pc,
    /// <summary>Points; there are 72 points to an inch.</summary>
    Pt,
    /// <summary>Pixels.</summary>
    Px,
    /// <summary>Degrees.</summary>
    Deg,
    /// <summary>Gradians, or "gons"; a full circle is 400 gradians.</summary>
    Grad,
    /// <summary>Radians; a full circle is 2 PI radians.</summary>
    Rad,
    /// <summary>Turns; a full circle is 1 turn.</summary>
    Turn,
    /// <summary>Seconds.</summary>
    S,
    /// <summary>Milliseconds.</summary>
    Ms,
    /// <summary>Hertz.</summary>
    Hz,
    /// <summary>Kilohertz.</summary>
    KHz,
    /// <summary>Dots per inch.</summary>
    Dpi,
    /// <summary>Dots per centimeter.</summary>
    Dpcm,
    /// <summary>Dots per pixel.</summary>
    Dppx,
    /// <summary>Percentage value.</summary>
    Percentage
}

/// <summary>
/// Inherits everything from ColorValue and adds one abstract Apply that takes a DrawCommand and
/// returns nothing. Every concrete subclass must override Apply, and any effect it has must land on
/// the DrawCommand or the rule's own state.
/// </summary>
internal abstract class StyleRule2 : ColorValue
{
    internal abstract void Apply(DrawCommand p0);
}

/// <summary>
/// Every cancellation argument is a Nullable&lt;CancellationToken&gt;, so callers may pass null.
/// For such a value, GetValueOrDefault yields default(CancellationToken), which is the same as
/// CancellationToken.None. Only IsValidAsync returns a result (Task&lt;bool&gt;); the others
/// complete without a value.
/// </summary>
internal interface IOpenAIClient2
{
    /// <summary>
    /// Takes a string together with a context object. This lets a caller reuse a context obtained
    /// from GetContext instead of passing a string alone.
    /// </summary>
    System.Threading.Tasks.Task SendAsync(
      string p0,
      DraneZo.AI.OpenAIContext p1,
      System.Nullable<System.Threading.CancellationToken> p2);

    /// <summary>
    /// This overload and the next differ only in their first parameter, a context versus a string.
    /// A null literal for the first argument would therefore be ambiguous unless it is cast to one
    /// of those two types.
    /// </summary>
    System.Threading.Tasks.Task ConnectAsync(
      DraneZo.AI.OpenAIContext p0,
      System.Nullable<System.Threading.CancellationToken> p1);

    System.Threading.Tasks.Task ConnectAsync(
      string p0,
      System.Nullable<System.Threading.CancellationToken> p1);

    System.Threading.Tasks.Task<bool> IsValidAsync(
      string p0,
      System.Nullable<System.Threading.CancellationToken> p1);

    DraneZo.AI.OpenAIContext GetContext();
}

/// <summary>
/// Has three LogError overloads: message only, message with exception, and exception only.
/// LogWarning takes just a string, so a warning cannot carry an exception through this contract.
/// </summary>
internal interface ILogger2
{
    void LogError(string p0);

    void LogError(string p0, System.Exception p1);

    void LogError(System.Exception p0);

    void LogWarning(string p0);
}

internal interface IEventHandler
{
    void Handle(HandlerEvent p0);
}

/// <summary>
/// Mixes reads of a char, a cursor Operand, a BrushInfo and a double with two int queries. Nothing
/// in the contract ties Index to Count, so no range such as 0 to Count-1 is promised.
/// </summary>
internal interface IMetricsSource
{
    char ReadChar();

    Operand GetCursor();

    BrushInfo GetBrush();

    double GetValue();

    int Count();

    int Index();
}

/// <summary>
/// Extends IDisposable, so instances fit in a using statement and should be disposed once finished.
/// Run receives a CancellationToken and an Action, but how the two are used is left to the
/// implementation.
/// </summary>
[ElementKindAttribute(ApiLevel.Unknown)]
internal interface ICancellableTask : System.IDisposable
{
    void Run(
      System.Threading.CancellationToken p0,
      System.Action p1);
}

/// <summary>
/// Exposes read-only state only: an owner, a name and an active flag, with no setters.
/// </summary>
internal interface IOwnedResource
{
    ResourceOwner GetOwner();

    string GetName();

    bool IsActive();
}

/// <summary>
/// Has the usual sender-plus-argument shape of .NET events, so it can serve as an event's delegate
/// type. Handlers are then invoked in subscription order when the event is raised.
/// </summary>
internal delegate void ChangeHandler2(object p0, ChangeEventData p1);

/// <summary>
/// Models a tree because GetChildren returns a list of the same interface. Each value comes as a
/// Get/Set pair (index, count, children, level, order, style, X and Y), and nothing in the contract
/// links Count to the size of the children list.
/// </summary>
internal interface IPageNode
{
    int GetIndex();

    void SetIndex(int p0);

    int Count();

    void SetCount(int p0);

    System.Collections.Generic.List<IPageNode> GetChildren();

    void SetChildren(System.Collections.Generic.List<IPageNode> p0);

    int GetLevel();

    void SetLevel(int p0);

    int GetOrder();

    void SetOrder(int p0);

    NodeStyle GetStyle();

    void SetStyle(NodeStyle p0);

    float GetX();

    void SetX(float p0);

    float GetY();

    void SetY(float p0);
}

/// <summary>
/// The constraint T1 : T0 makes the result type equal to or derived from the input type. For
/// example, Narrower&lt;object, string&gt; compiles, but Narrower&lt;string, object&gt; is rejected
/// at compile time.
/// </summary>
internal delegate T1 Narrower<T0, T1>(T0 p0) where T1 : T0;

/// <summary>
/// Declares one float getter. No range, such as 0 to 1, is enforced by the type.
/// </summary>
internal interface IOpacityProvider
{
    float GetOpacity();
}

/// <summary>
/// Maps a KeyInfo to a TransformResult through a single method, with no state in the contract.
/// </summary>
internal interface ITransformable2
{
    TransformResult Transform(KeyInfo p0);
}

/// <summary>
/// Inherits three interfaces, so an implementer must satisfy all of them as well as these members.
/// Scale has two overloads, one for a double array and one for a single double; for a call with a
/// literal like 2.0 the compiler picks the scalar form.
/// </summary>
internal interface IGeometryShape : IElementNode2, IDocumentNode, IDataSource
{
    ShapeBounds GetBounds();

    double[] GetPoints();

    double[] GetValues();

    int GetCount();

    int GetSize();

    double[] Scale(double[] p0);

    double Scale(double p0);
}

/// <summary>
/// Has one parameterless Refresh with no return value, so a failure can only surface as an
/// exception or as state change.
/// </summary>
internal interface IRefreshable3
{
    void Refresh();
}

/// <summary>
/// Declares an abstract font with metric getters, a glyph map keyed by string, and With methods
/// that return a GlyphFont for a new size, style, both, or a transform. The System.Drawing Font,
/// Matrix and GraphicsPath it hands out are all IDisposable, so the receiver must settle who
/// disposes them.
/// </summary>
internal abstract class GlyphFont : IFontDescriptor
{
    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GetDescent();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GetWeight();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract string GetPostScriptName();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract string GetFamilyName();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract string[] GetFamilyNames();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract System.Collections.Generic.Dictionary<string, IGlyphMetrics3> GetGlyphMap();

    /// <summary>
    /// Only this getter/setter pair is internal, so style info can be read and replaced only within
    /// the assembly. The public GetStyle returns the System.Drawing.FontStyle flags instead.
    /// </summary>
    internal abstract FontStyleInfo GetStyleInfo();

    internal abstract void SetStyle(FontStyleInfo p0);

    [System.Runtime.CompilerServices.SpecialName]
    public abstract System.Drawing.Font GetFont();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract System.Drawing.Drawing2D.Matrix GetTransform();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract float GetSize();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract System.Drawing.FontStyle GetStyle();

    /// <summary>
    /// WithSize, WithStyle, WithSizeAndStyle, WithTransform and CloneFont all return the GlyphFont
    /// type. Whether the result is a new object or the same one is left to each subclass.
    /// </summary>
    public abstract GlyphFont WithSize(float p0);

    public abstract GlyphFont WithStyle(System.Drawing.FontStyle p0);

    public abstract GlyphFont WithSizeAndStyle(float p0, System.Drawing.FontStyle p1);

    public abstract GlyphFont WithTransform(
      System.Drawing.Drawing2D.Matrix p0);

    /// <summary>
    /// Returns a float for a single char, so measuring a string means summing per-char results
    /// unless a subclass offers more.
    /// </summary>
    public abstract float MeasureChar(char p0);

    /// <summary>
    /// Takes a char plus two floats and returns a GraphicsPath; that path is disposable, and the
    /// caller holding it must dispose it.
    /// </summary>
    public abstract System.Drawing.Drawing2D.GraphicsPath GetCharPath(
      char p0,
      float p1,
      float p2);

    public abstract GlyphFont CloneFont();
}

/// <summary>
/// Build takes five positional string parameters. Passing them in the wrong order still compiles,
/// so call sites must be checked against the implementation's order.
/// </summary>
internal interface IRequestBuilder
{
    Pool Build(
      string p0,
      string p1,
      string p2,
      string p3,
      string p4);
}

/// <summary>
/// Values run from 0 for Assign to 15 for OrAssign in declaration order. Inserting a member
/// anywhere but the end shifts every later value.
/// </summary>
internal enum AssignmentOperator
{
    Assign,
    PlusAssign,
    MinusAssign,
    TimesAssign,
    DivideAssign,
    ModuloAssign,
    BitwiseAndAssign,
    BitwiseOrAssign,
    BitwiseXorAssign,
    LeftShiftAssign,
    RightShiftAssign,
    UnsignedRightShiftAssign,
    ExponentiationAssign,
    NullishAssign,
    AndAssign,
    OrAssign,
}

/// <summary>
/// The type parameters are reversed compared with Func: T0 is the result and T1 the input.
/// Selector&lt;int, string&gt; therefore maps a string to an int.
/// </summary>
internal delegate T0 Selector<T0, T1>(T1 p0);

/// <summary>
/// Combines enumeration of IFileEntry items with an int indexer but declares no Count, so the valid
/// index range cannot be learned from this interface alone. IndexerName changes only the property
/// name seen by reflection and other .NET languages; C# callers still use brackets.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScriptableAttribute]
[SvgElementAttribute("FileList")]
[ElementKindAttribute(ApiLevel.Dispatch)]
internal interface IPageCollection2 : System.Collections.Generic.IEnumerable<IFileEntry>, System.Collections.IEnumerable
{
    [System.Runtime.CompilerServices.IndexerName("ItemAt")]
    [SvgElementAttribute("item")]
    IFileEntry this[int p0] { get; }
}

/// <summary>
/// MoveNext reports with a bool whether it advanced; PeekChar and Skip take an int each. The
/// meaning of out-of-range arguments is left to implementations.
/// </summary>
internal interface IScanner
{
    bool MoveNext();

    char PeekChar(int p0);

    void Skip(int p0);
}

/// <summary>
/// Is a mutable value type, so assigning it or reading it from a List indexer copies it. Changing X
/// on such a copy leaves the stored element unchanged, and a default Point2 has X, Y and Flags all
/// zero.
/// </summary>
internal struct Point2
{
    public int X;
    public int Y;
    public byte Flags;
}

/// <summary>
/// Adds positional access on top of IDictionary: an int indexer returning the key/value pair,
/// Insert at an index, and RemoveAt. The inherited key-based Remove and ICollection Remove of a
/// pair also stay available.
/// </summary>
internal interface IIndexedDictionary<T0, T1> : System.Collections.Generic.IDictionary<T0, T1>, System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<T0, T1>>, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<T0, T1>>, System.Collections.IEnumerable
{
    [System.Runtime.CompilerServices.IndexerName("ItemAt")]
    System.Collections.Generic.KeyValuePair<T0, T1> this[int p0] { get; set; }

    void Insert(int p0, T0 p1, T1 p2);

    void RemoveAt(int p0);
}

/// <summary>
/// Consists only of Get/Set pairs for settings, owner, readiness, layout, visibility, mode and
/// name, so an implementation's fields hold all of the form's state.
/// </summary>
internal interface IFormState
{
    DocumentContext GetSettings();

    void SetSettings(DocumentContext p0);

    FormOwner GetOwner();

    void SetOwner(FormOwner p0);

    bool IsReady();

    void SetReady(bool p0);

    IDocumentWriterFactory GetLayout();

    void SetLayout(IDocumentWriterFactory p0);

    bool IsVisible();

    void SetVisible(bool p0);

    QueryRequest GetMode();

    void SetMode(QueryRequest p0);

    string GetName();

    void SetName(string p0);
}

/// <summary>
/// By C# rules, every implementation must assign the out ErrorResult before returning, even when it
/// returns false. Callers should still read the result only after a true return.
/// </summary>
internal interface IErrorHandler
{
    bool TryHandle(
      Descriptor p0,
      System.Exception p1,
      out ErrorResult p2);
}

internal interface IIdList2
{
    System.Collections.Generic.List<long> GetIds();
}

/// <summary>
/// Interfaces can extend only interfaces, so LogBase is an interface, and implementers must satisfy
/// its members too. FileNotFoundException derives from IOException, so a missing file fits both
/// OnFileNotFound and OnIOError; which callback gets called is decided by the caller, not by this
/// contract.
/// </summary>
internal interface ILogSink3 : LogBase
{
    void OnFileNotFound(
      object p0,
      string p1,
      System.IO.FileNotFoundException p2,
      IVersionInfo p3);

    void OnError(
      object p0,
      string p1,
      System.Exception p2,
      IVersionInfo p3);

    void OnIOError(
      object p0,
      string p1,
      System.IO.IOException p2,
      IVersionInfo p3);

    void OnException(object p0, System.Exception p1);

    void OnWarning(
      object p0,
      string p1,
      System.Exception p2,
      IVersionInfo p3);

    void OnLoaded(object p0, IVersionInfo p1);

    void OnDocumentError(
      object p0,
      System.Xml.XmlDocument p1,
      string p2,
      System.Exception p3);

    void OnDocumentLoaded(
      object p0,
      System.Xml.XmlDocument p1,
      string p2);

    void OnStart(object p0, string p1);

    void OnComplete(object p0);

    void OnStatus(object p0, string p1);
}

/// <summary>
/// Add and Remove both return void, so an implementation cannot report whether an item was already
/// present or actually removed.
/// </summary>
internal interface ICollector<T0> : System.Collections.Generic.IEnumerable<T0>, System.Collections.IEnumerable
{
    void Add(T0 p0);

    void Remove(T0 p0);
}

internal interface IElementProvider
{
    Store CreateFactory();
}

/// <summary>
/// Exchanges the whole List&lt;Payload2&gt; through a getter and a setter rather than per-item
/// calls.
/// </summary>
internal interface IListHolder
{
    System.Collections.Generic.List<Payload2> GetItems();

    void SetItems(System.Collections.Generic.List<Payload2> p0);
}

/// <summary>
/// Takes a single string and returns a QueryResult&lt;T0&gt;, with no cancellation or async form.
/// </summary>
internal interface IQueryFactory<T0>
{
    QueryResult<T0> Query(string p0);
}

/// <summary>
/// The single method takes an element and a string and returns a ComputedStyle. It is exposed under
/// the lowercase script name getOverrideStyle through SvgElementAttribute.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScriptableAttribute]
[DomAttribute]
[ElementKindAttribute(ApiLevel.Dispatch)]
internal interface IStyleResolver2 : IScriptObject
{
    [SvgElementAttribute("getOverrideStyle")]
    ComputedStyle GetOverrideStyle(DomElement p0, string p1);
}

/// <summary>
/// Combines recording, IDisposable and an explicit Close, along with two Reset overloads, one of
/// them scoped to a PseudoElementKind. Nothing in the contract says whether Close and Dispose
/// differ.
/// </summary>
internal interface IStyleSession : IRecorder, System.IDisposable
{
    void Apply(CssStyleDeclaration p0);

    ComputedStyle GetResult();

    void Reset();

    void Reset(PseudoElementKind p0);

    void Close();
}

/// <summary>
/// The Begin, Execute and End names suggest bracketing calls, but the contract itself does not
/// enforce any order.
/// </summary>
internal interface IResettable3
{
    void Begin();

    void Execute(FontInfo p0);

    void End();
}

/// <summary>
/// Besides getters for name, namespace, prefix, URI and text parts, it returns a
/// System.Xml.XmlNamespaceManager. AddNamespace has two- and three-string forms.
/// </summary>
internal interface IXmlContext
{
    string GetName();

    string GetTitle();

    IXmpFieldNode GetParent();

    string GetNamespace2();

    string GetPrefix();

    string GetUri();

    string GetLocalName();

    string GetValue();

    string GetText();

    string GetLanguage();

    string GetId();

    void AddNamespace(string p0, string p1);

    void AddNamespace(
      string p0,
      string p1,
      string p2);

    string LookupNamespace(string p0);

    string ResolvePrefix(string p0);

    System.Xml.XmlNamespaceManager GetNamespaceManager();
}

/// <summary>
/// The values match System.Drawing.Drawing2D.SmoothingMode member for member, from Invalid = -1
/// through AntiAlias = 4. A cast between the two keeps each meaning, and default(RenderQuality2) is
/// Default.
/// </summary>
internal enum RenderQuality2
{
    Invalid = -1, // 0xFFFFFFFF
    Default = 0,
    HighSpeed = 1,
    HighQuality = 2,
    None = 3,
    AntiAlias = 4,
}

/// <summary>
/// Offers status queries and Pause but no resume call, so resuming, if supported, must happen
/// through another type.
/// </summary>
internal interface IPlaybackState2
{
    PlaybackStatus GetState();

    PlaybackInfo GetInfo();

    bool IsComplete();

    bool IsRunning();

    void Pause();
}

/// <summary>
/// ResolveService&lt;T&gt; and ResolveMap&lt;TKey, TValue&gt; return object, not T, so every caller
/// must cast the result. A wrong cast fails only at run time with InvalidCastException.
/// </summary>
internal interface IDynamicObject : IInjectable, IConfigurable2
{
    object ResolveService<T>();

    object ResolveMap<TKey, TValue>();

    int GetIndex(string p0);

    void SetIndex(int p0);

    bool Contains(string p0);

    object GetValue();
}

/// <summary>
/// Register is public while the Bind overloads are protected, so subclasses are expected to call
/// Bind from within Register. The overloads cover actions with zero to three typed arguments.
/// </summary>
internal abstract class ActionInvoker
{
    public abstract void Register(ScriptContext p0);
    protected abstract void Bind(ScriptContext p0, string p1, System.Action p2);
    protected abstract void Bind<T1>(ScriptContext p0, string p1, System.Action<T1> p2);
    protected abstract void Bind<T1, T2>(ScriptContext p0, string p1, System.Action<T1, T2> p2);
    protected abstract void Bind<T1, T2, T3>(ScriptContext p0, string p1, System.Action<T1, T2, T3> p2);
}

/// <summary>
/// Pairs Notify and Publish overloads with the same shapes (object plus one or two strings) and
/// exposes a tick count. How ticks relate to Start, Stop and Reset is left to the implementation.
/// </summary>
internal interface IDataHandle
{
    long GetTicks();

    object GetContext();

    void Start();

    void Start(int p0);

    void Stop();

    void Reset();

    void Notify(object p0, string p1);

    void Notify(object p0, string p1, string p2);

    void Publish(object p0, string p1);

    void Publish(object p0, string p1, string p2);
}

/// <summary>
/// Has two int lookups, GetItem and GetRawItem, plus Replace(object, int, int, object). The
/// contract does not define how the two ints in Replace relate to each other.
/// </summary>
internal interface IRowSource : IStreamReader
{
    object GetItem(int p0);

    object GetCurrent();

    Position2 GetCollection();

    IObjectStore GetContext();

    void SetEnabled(bool p0);

    object GetRawItem(int p0);

    string Format(object p0, object p1);

    void Replace(object p0, int p1, int p2, object p3);
}

/// <summary>
/// Is an abstract class, not an interface, so an implementer must inherit from it and cannot have
/// another base class. The constraint T : class rules out value types for Query.
/// </summary>
internal abstract class ITypedQueryProvider
{
    public abstract SlotHolder<T> Query<T>(ISlot<T> p0) where T : class;
}

/// <summary>
/// Load has overloads for a Stream or a string source; both also take a second string and
/// LoadOptions2.
/// </summary>
internal interface IStreamLoader2
{
    LoadedDocument Load(System.IO.Stream p0, string p1, LoadOptions2 p2);

    LoadedDocument Load(string p0, string p1, LoadOptions2 p2);
}

/// <summary>
/// Map takes DraneZo.Text.Font on both sides, a type distinct from the System.Drawing.Font that
/// GlyphFont.GetFont returns.
/// </summary>
internal interface IFontMapper2
{
    void Map(DraneZo.Text.Font p0, DraneZo.Text.Font p1);

    bool IsMapped();

    IContentStream2 GetFallback();
}

/// <summary>
/// Takes a string and a char and returns whether they match. It is a plain delegate, so any lambda
/// of that shape can be supplied.
/// </summary>
internal delegate bool CharMatcher(string p0, char p1);

/// <summary>
/// AcceptAt takes the position by ref, so an implementation can move the caller's index, for
/// example past matched input, while the last int stays read-only.
/// </summary>
internal interface IFilter : IParser
{
    bool Accept(FilterInput p0);

    bool AcceptAt(FilterInput p0, ref int p1, int p2);
}

/// <summary>
/// Flags allow combining members: EmbeddedProfile | UseWithEmbeddedDataOnly is 3, and 0 means
/// neither bit is set. The uint backing makes the values unsigned, so a cast from a negative int
/// yields large unsigned bits.
/// </summary>
[System.Flags]
internal enum ProfileFlags : uint
{
    EmbeddedProfile = 1,
    UseWithEmbeddedDataOnly = 2,
}

/// <summary>
/// Returns four separate doubles, and the contract enforces no ordering such as Left &lt;= Right.
/// </summary>
internal interface IBounds
{
    double GetLeft();

    double GetTop();

    double GetRight();

    double GetBottom();
}

/// <summary>
/// Returns its children as a List&lt;INodeWalker&gt; through GetChildren2 and its parent through
/// GetParent6, alongside whatever INodeWalker itself declares.
/// </summary>
internal interface IHierarchyNode : INodeWalker
{
    IPdfDictionary2 GetParent6();

    System.Collections.Generic.List<INodeWalker> GetChildren2();
}
