/// <summary>
/// Each code is a 16-bit property modifier from the Word binary format. Bits 0-8 hold the operation
/// index, bit 9 the special-handling flag, bits 10-12 the group and bits 13-15 the operand size
/// class. The groups are 1 paragraph, 2 character, 3 picture, 4 section and 5 table. For operand
/// size, classes 0 and 1 take one byte; classes 2, 4 and 5 take two; class 3 takes four; class 7
/// takes three; class 6 is variable length. For example, 0x0835 gives class 0, group 2, flag 0 and
/// index 0x35.
/// </summary>
internal enum SprmOperation
{
    /// <summary>
    /// The character group starts here: 0x0800 is class 0, group 2, index 0. Codes are stored
    /// little-endian, so read a ushort and cast it. Members are not contiguous, so do not index
    /// them by ordinal. Casting an unknown code yields an unnamed value, and Enum.IsDefined tells
    /// it apart from the listed ones.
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
    /// <summary>
    /// This is a variable-length code: 0xCA31 gives class 6, group 2, flag 1, index 0x31, so a
    /// length byte follows the code.
    /// </summary>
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
    sprmCHsp = 27154, // 0x00006A92
    /// <summary>
    /// The paragraph group starts here: 0x4600 gives class 2, group 1, flag 1, index 0.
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
    /// <summary>
    /// This is variable length, but a length byte of 255 has a special meaning, so the generic skip
    /// rule does not cover it.
    /// </summary>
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
    /// <summary>
    /// This is a separate code from sprmPBrcTop80: 0x6424 takes a four-byte operand and 0xC64E a
    /// variable one, so both must be handled.
    /// </summary>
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
    /// The table group starts here: 0x5400 gives class 2, group 5.
    /// </summary>
    sprmTJc90 = 21504, // 0x00005400
    sprmTDxaLeft = 38401, // 0x00009601
    sprmTDxaGapHalf = 38402, // 0x00009602
    sprmTFCantSplit90 = 13315, // 0x00003403
    sprmTTableHeader = 13316, // 0x00003404
    sprmTTableBorders80 = 54789, // 0x0000D605
    sprmTDyaRowHeight = 37895, // 0x00009407
    /// <summary>
    /// This is the exception to the one-byte length prefix, because its operand length is a
    /// two-byte value.
    /// </summary>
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
    /// The section group starts here: 0x3000 gives class 1, group 4, index 0.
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
    /// The picture group starts here: 0x6C02 gives class 3, group 3, index 2, so it takes a
    /// four-byte operand.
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
