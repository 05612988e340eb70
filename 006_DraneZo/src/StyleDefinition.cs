/*
 * Reads one style's definition from a binary style record and writes its formatting out into a
 * container. A static table maps built-in style ids to names. ReadStyleName and ReadCleanName use
 * that table, or the record's own UTF-16 name for ids 4094 and 4095. Populate uses the cleaned
 * names to resolve the based-on, next and linked styles by index into the record table, and picks
 * the kind, flags and property blocks from the record's payload type. The three Apply methods walk
 * the based-on chain through the catalog's name map, base first. A visited set stops cycles in
 * that walk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// Each instance describes one style. The only state shared between instances is the static
/// id-to-name table, which the static constructor fills once.
/// </summary>
internal sealed class StyleDefinition : IResources
{

    // Nested Types
    internal enum StyleIdentifier
    {
        /// <summary>
        /// Every member has an explicit value, and these values are the same integers used as keys
        /// in the static name table, so casting a member to int gives the key that NameFromId looks
        /// up; wdStyleHeading3, for example, is 3 and is added under key 3.
        /// </summary>
        wdStyleNormal = 0,
        wdStyleHeading1 = 1,
        wdStyleHeading2 = 2,
        wdStyleHeading3 = 3,
        wdStyleHeading4 = 4,
        wdStyleHeading5 = 5,
        wdStyleHeading6 = 6,
        wdStyleHeading7 = 7,
        wdStyleHeading8 = 8,
        wdStyleHeading9 = 9,
        wdStyleIndex1 = 10,
        wdStyleIndex2 = 11,
        wdStyleIndex3 = 12,
        wdStyleIndex4 = 13,
        wdStyleIndex5 = 14,
        wdStyleIndex6 = 15,
        wdStyleIndex7 = 16,
        wdStyleIndex8 = 17,
        wdStyleIndex9 = 18,
        wdStyleTOC1 = 19,
        wdStyleTOC2 = 20,
        wdStyleTOC3 = 21,
        wdStyleTOC4 = 22,
        wdStyleTOC5 = 23,
        wdStyleTOC6 = 24,
        wdStyleTOC7 = 25,
        wdStyleTOC8 = 26,
        wdStyleTOC9 = 27,
        wdStyleNormalIndent = 28,
        wdStyleFootnoteText = 29,
        wdStyleCommentText30 = 30,
        wdStyleHeader = 31,
        wdStyleFooter = 32,
        wdStyleIndexHeading = 33,
        wdStyleCaption = 34,
        wdStyleTableOfFigures = 35,
        wdStyleEnvelopeAddress = 36,
        wdStyleEnvelopeReturn = 37,
        wdStyleFootnoteReference = 38,
        wdStyleCommentReference = 39,
        wdStyleLineNumber = 40,
        wdStylePageNumber = 41,
        wdStyleEndnoteReference = 42,
        wdStyleEndnoteText = 43,
        wdStyleTableOfAuthorities = 44,
        wdStyleMacroText = 45,
        wdStyleTOAHeading = 46,
        wdStyleList = 47,
        wdStyleListBullet = 48,
        wdStyleListNumber = 49,
        wdStyleList2 = 50,
        wdStyleList3 = 51,
        wdStyleList4 = 52,
        wdStyleList5 = 53,
        wdStyleListBullet2 = 54,
        wdStyleListBullet3 = 55,
        wdStyleListBullet4 = 56,
        wdStyleLineNumber1 = 57,
        wdStyleListNumber2 = 58,
        wdStyleListNumber3 = 59,
        wdStyleListNumber4 = 60,
        wdStyleListNumber5 = 61,
        wdStyleTitle = 62,
        wdStyleClosing = 63,
        wdStyleSignature = 64,
        wdStyleDefaultParagraphFont = 65,
        wdStyleBodyText = 66,
        wdStyleBodyTextIndent = 67,
        wdStyleListContinue = 68,
        wdStyleListContinue2 = 69,
        wdStyleListContinue3 = 70,
        wdStyleListContinue4 = 71,
        wdStyleListContinue5 = 72,
        wdStyleMessageHeader = 73,
        wdStyleSubtitle = 74,
        wdStyleSalutation = 75,
        wdStyleDate = 76,
        wdStyleBodyTextFirstIndent = 77,
        wdStyleBodyTextFirstIndent2 = 78,
        wdStyleNoteHeading = 79,
        wdStyleBodyText2 = 80,
        wdStyleBodyText3 = 81,
        wdStyleBodyTextIndent2 = 82,
        wdStyleBodyTextIndent3 = 83,
        wdStyleBlockQuotation = 84,
        wdStyleHyperlink = 85,
        wdStyleHyperlinkFollowed = 86,
        wdStyleStrong = 87,
        wdStyleEmphasis = 88,
        wdStyleNavPane = 89,
        wdStylePlainText = 90,
        wdStyleEmail = 91,
        /// <summary>
        /// The numbering jumps from 91 to 94, and the static constructor adds no names for 92 and
        /// 93 either, so NameFromId returns the strings "92" and "93" for those ids.
        /// </summary>
        wdStyleHtmlNormal = 94,
        wdStyleHtmlAcronym = 95,
        wdStyleHtmlAddress = 96,
        wdStyleHtmlCite = 97,
        wdStyleHtmlCode = 98,
        wdStyleHtmlDfn = 99,
        wdStyleHtmlKbd = 100,
        wdStyleHtmlPre = 101,
        wdStyleHtmlSamp = 102,
        wdStyleHtmlTt = 103,
        wdStyleHtmlVar = 104,
        wdStyleNormalTable1 = 105,
        wdStyleNormalTable2 = 105,
        wdStyleNormalTable = 106,
        wdStyleTableNormal = 107,
        wdStyleTableSimple1 = 108,
        wdStyleTableSimple2 = 109,
        wdStyleTableSimple3 = 110,
        wdStyleTableColorful1 = 111,
        wdStyleTableColorful2 = 112,
        wdStyleTableColorful3 = 113,
        wdStyleTableColumns1 = 114,
        wdStyleTableColumns2 = 115,
        wdStyleTableColumns3 = 116,
        wdStyleTableColumns4 = 117,
        wdStyleTableColumns5 = 118,
        wdStyleTableGrid1 = 119,
        wdStyleTableGrid2 = 120,
        wdStyleTableGrid3 = 121,
        wdStyleTableGrid4 = 122,
        wdStyleTableGrid5 = 123,
        wdStyleTableGrid6 = 124,
        wdStyleTableGrid7 = 125,
        wdStyleTableGrid8 = 126,
        wdStyleTableList1 = 127,
        wdStyleTableList2 = 128,
        wdStyleTableList3 = 129,
        wdStyleTableList4 = 130,
        wdStyleTableList5 = 131,
        wdStyleTableList6 = 132,
        wdStyleTableList7 = 133,
        wdStyleTableList8 = 134,
        wdStyleTable3Deffects1 = 135,
        wdStyleTable3Deffects2 = 136,
        wdStyleTable3Deffects3 = 137,
        wdStyleTableContemporary = 138,
        wdStyleTableElegant = 139,
        wdStyleTableProfessional = 140,
        wdStyleTableSubtle1 = 141,
        wdStyleTableSubtle2 = 142,
        wdStyleTableWeb1 = 143,
        wdStyleTableWeb2 = 144,
        wdStyleTableWeb3 = 145,
        wdStyleReserved146 = 146,
        wdStyleReserved147 = 147,
        wdStyleReserved148 = 148,
        wdStyleReserved149 = 149,
        wdStyleReserved150 = 150,
        wdStyleReserved151 = 151,
        wdStyleReserved152 = 152,
        wdStyleReserved153 = 153,
        wdStyleReserved154 = 154,
        wdStyleReserved155 = 155,
        wdStyleReserved156 = 156,
        wdStyleNormalObject = 157,
        wdStyleTableLightShading = 158,
        wdStyleTableLightList = 159,
        wdStyleTableLightGrid = 160,
        wdStyleTableMediumShading1 = 161,
        wdStyleTableMediumShading2 = 162,
        wdStyleTableMediumList1 = 163,
        wdStyleTableMediumList2 = 164,
        wdStyleTableMediumGrid1 = 165,
        wdStyleTableMediumGrid2 = 166,
        wdStyleTableMediumGrid3 = 167,
        wdStyleTableDarkList = 168,
        wdStyleTableColorfulShading = 169,
        wdStyleTableColorfulList = 170,
        wdStyleTableColorfulGrid = 171,
        wdStyleTableLightShadingAccent1 = 172,
        wdStyleTableLightListAccent1 = 173,
        wdStyleTableLightGridAccent1 = 174,
        wdStyleTableMediumShading1Accent1 = 175,
        wdStyleTableMediumShading2Accent1 = 176,
        wdStyleTableMediumList1Accent1 = 177,
        wdStyleTableMediumList2Accent1 = 178,
        wdStyleListParagraph = 179,
        wdStyleQuote = 180,
        wdStyleIntenseQuote = 181,
        wdStyleTableMediumGrid1Accent1 = 182,
        wdStyleTableMediumGrid2Accent1 = 183,
        wdStyleTableMediumGrid3Accent1 = 184,
        wdStyleTableDarkListAccent1 = 185,
        wdStyleTableColorfulShadingAccent1 = 186,
        wdStyleTableColorfulListAccent1 = 187,
        wdStyleTableColorfulGridAccent1 = 188,
        wdStyleTableLightShadingAccent2 = 189,
        wdStyleTableLightListAccent2 = 190,
        wdStyleTableLightGridAccent2 = 191,
        wdStyleTableMediumShading1Accent2 = 192,
        wdStyleTableMediumShading2Accent2 = 193,
        wdStyleTableMediumList1Accent2 = 194,
        wdStyleTableMediumList2Accent2 = 195,
        wdStyleTableMediumGrid1Accent2 = 196,
        wdStyleTableMediumGrid2Accent2 = 197,
        wdStyleTableMediumGrid3Accent2 = 198,
        wdStyleTableDarkListAccent2 = 199,
        wdStyleTableColorfulShadingAccent2 = 200,
        wdStyleTableColorfulListAccent2 = 201,
        wdStyleTableColorfulGridAccent2 = 202,
        wdStyleTableLightShadingAccent3 = 203,
        wdStyleTableLightListAccent3 = 204,
        wdStyleTableLightGridAccent3 = 205,
        wdStyleTableMediumShading1Accent3 = 206,
        wdStyleTableMediumShading2Accent3 = 207,
        wdStyleTableMediumList1Accent3 = 208,
        wdStyleTableMediumList2Accent3 = 209,
        wdStyleTableMediumGrid1Accent3 = 210,
        wdStyleTableMediumGrid2Accent3 = 211,
        wdStyleTableMediumGrid3Accent3 = 212,
        wdStyleTableDarkListAccent3 = 213,
        wdStyleTableColorfulShadingAccent3 = 214,
        wdStyleTableColorfulListAccent3 = 215,
        wdStyleTableColorfulGridAccent3 = 216,
        wdStyleTableLightShadingAccent4 = 217,
        wdStyleTableLightListAccent4 = 218,
        wdStyleTableLightGridAccent4 = 219,
        wdStyleTableMediumShading1Accent4 = 220,
        wdStyleTableMediumShading2Accent4 = 221,
        wdStyleTableMediumList1Accent4 = 222,
        wdStyleTableMediumList2Accent4 = 223,
        wdStyleTableMediumGrid1Accent4 = 224,
        wdStyleTableMediumGrid2Accent4 = 225,
        wdStyleTableMediumGrid3Accent4 = 226,
        wdStyleTableDarkListAccent4 = 227,
        wdStyleTableColorfulShadingAccent4 = 228,
        wdStyleTableColorfulListAccent4 = 229,
        wdStyleTableColorfulGridAccent4 = 230,
        wdStyleTableLightShadingAccent5 = 231,
        wdStyleTableLightListAccent5 = 232,
        wdStyleTableLightGridAccent5 = 233,
        wdStyleTableMediumShading1Accent5 = 234,
        wdStyleTableMediumShading2Accent5 = 235,
        wdStyleTableMediumList1Accent5 = 236,
        wdStyleTableMediumList2Accent5 = 237,
        wdStyleTableMediumGrid1Accent5 = 238,
        wdStyleTableMediumGrid2Accent5 = 239,
        wdStyleTableMediumGrid3Accent5 = 240,
        wdStyleTableDarkListAccent5 = 241,
        wdStyleTableColorfulShadingAccent5 = 242,
        wdStyleTableColorfulListAccent5 = 243,
        wdStyleTableColorfulGridAccent5 = 244,
        wdStyleTableLightShadingAccent6 = 245,
        wdStyleTableLightListAccent6 = 246,
        wdStyleTableLightGridAccent6 = 247,
        wdStyleTableMediumShading1Accent6 = 248,
        wdStyleTableMediumShading2Accent6 = 249,
        wdStyleTableMediumList1Accent6 = 250,
        wdStyleTableMediumList2Accent6 = 251,
        wdStyleTableMediumGrid1Accent6 = 252,
        wdStyleTableMediumGrid2Accent6 = 253,
        wdStyleTableMediumGrid3Accent6 = 254,
        wdStyleTableDarkListAccent6 = 255,
        wdStyleTableColorfulShadingAccent6 = 256,
        wdStyleTableColorfulListAccent6 = 257,
        wdStyleTableColorfulGridAccent6 = 258,
        wdStyleReserved259 = 259,
        wdStyleSubtleEmphasis = 260,
        wdStyleIntenseEmphasis = 261,
        wdStyleSubtleReference = 262,
        wdStyleIntenseReference = 263,
        wdStyleBookTitle = 264,
        wdStyleBibliography = 265,
        wdStyleTocHeading = 266,
        /// <summary>
        /// 4094 and 4095 are the two ids that ReadStyleName and Populate single out: for them the
        /// name comes from text stored in the record instead of the table, and Populate sets custom
        /// to true.
        /// </summary>
        wdStyleUser = 4094,
        wdStyleNull = 4095
    }

    /// <summary>
    /// Style kind chosen by Populate from the record's dxfq() value: 1 gives Paragraph, 2
    /// Character, 3 Table and 4 List. Any other value leaves the field as it was, which on a new
    /// instance is Paragraph, the zero member.
    /// </summary>
    internal enum WstyleKindValue
    {
        /// <summary>
        /// Each member carries a System.ComponentModel.Description attribute holding a text form of
        /// the kind.
        /// </summary>
        [System.ComponentModel.Description("paragraph")]
        Paragraph,
        [System.ComponentModel.Description("character")]
        Character,
        [System.ComponentModel.Description("table")]
        Table,
        [System.ComponentModel.Description("paragraph")]
        List,
        [System.ComponentModel.Description("null value")]
        NullValue
    }

    // Static Fields
    static Dictionary<int, string> styleNames = new Dictionary<int, string>();





    /// <summary>
    /// Runs once, before the first use of the class, and fills the table with 265 entries: ids 0 to
    /// 91 and 94 to 266, one name each, produced by StringDecoder2. Dictionary.Add throws on a
    /// repeated key, so adding an id twice here would make the type fail to initialise. Ids with no
    /// entry, such as 92, 4094 or 4095, fall back to their digits in NameFromId and ReadStyleName.
    /// </summary>
    static StyleDefinition()
    {
        StyleDefinition.styleNames.Add(0, StringDecoder2.GetString(1580714667));
        StyleDefinition.styleNames.Add(1, StringDecoder2.GetString(1580673374));
        StyleDefinition.styleNames.Add(2, StringDecoder2.GetString(1580673390));
        StyleDefinition.styleNames.Add(3, StringDecoder2.GetString(1580673406));
        StyleDefinition.styleNames.Add(4, StringDecoder2.GetString(1580673294));
        StyleDefinition.styleNames.Add(5, StringDecoder2.GetString(1580673310));
        StyleDefinition.styleNames.Add(6, StringDecoder2.GetString(1580673326));
        StyleDefinition.styleNames.Add(7, StringDecoder2.GetString(1580673342));
        StyleDefinition.styleNames.Add(8, StringDecoder2.GetString(1580673486));
        StyleDefinition.styleNames.Add(9, StringDecoder2.GetString(1580673502));
        StyleDefinition.styleNames.Add(10, StringDecoder2.GetString(1580673518));
        StyleDefinition.styleNames.Add(11, StringDecoder2.GetString(1580673535));
        StyleDefinition.styleNames.Add(12, StringDecoder2.GetString(1580673421));
        StyleDefinition.styleNames.Add(13, StringDecoder2.GetString(1580673411));
        StyleDefinition.styleNames.Add(14, StringDecoder2.GetString(1580673425));
        StyleDefinition.styleNames.Add(15, StringDecoder2.GetString(1580673447));
        StyleDefinition.styleNames.Add(16, StringDecoder2.GetString(1580673461));
        StyleDefinition.styleNames.Add(17, StringDecoder2.GetString(1580673099));
        StyleDefinition.styleNames.Add(18, StringDecoder2.GetString(1580673113));
        StyleDefinition.styleNames.Add(19, StringDecoder2.GetString(1580673135));
        StyleDefinition.styleNames.Add(20, StringDecoder2.GetString(1580673123));
        StyleDefinition.styleNames.Add(21, StringDecoder2.GetString(1580673143));
        StyleDefinition.styleNames.Add(22, StringDecoder2.GetString(1580673035));
        StyleDefinition.styleNames.Add(23, StringDecoder2.GetString(1580673055));
        StyleDefinition.styleNames.Add(24, StringDecoder2.GetString(1580673043));
        StyleDefinition.styleNames.Add(25, StringDecoder2.GetString(1580673063));
        StyleDefinition.styleNames.Add(26, StringDecoder2.GetString(1580673083));
        StyleDefinition.styleNames.Add(27, StringDecoder2.GetString(1580673231));
        StyleDefinition.styleNames.Add(28, StringDecoder2.GetString(1580673219));
        StyleDefinition.styleNames.Add(29, StringDecoder2.GetString(1580673263));
        StyleDefinition.styleNames.Add(30, StringDecoder2.GetString(1580673275));
        StyleDefinition.styleNames.Add(31, StringDecoder2.GetString(1580673156));
        StyleDefinition.styleNames.Add(32, StringDecoder2.GetString(1580673179));
        StyleDefinition.styleNames.Add(33, StringDecoder2.GetString(1580673198));
        StyleDefinition.styleNames.Add(34, StringDecoder2.GetString(1580717067));
        StyleDefinition.styleNames.Add(35, StringDecoder2.GetString(1580673210));
        StyleDefinition.styleNames.Add(36, StringDecoder2.GetString(1580673859));
        StyleDefinition.styleNames.Add(37, StringDecoder2.GetString(1580673896));
        StyleDefinition.styleNames.Add(38, StringDecoder2.GetString(1580673910));
        StyleDefinition.styleNames.Add(39, StringDecoder2.GetString(1580673817));
        StyleDefinition.styleNames.Add(40, StringDecoder2.GetString(1580673825));
        StyleDefinition.styleNames.Add(41, StringDecoder2.GetString(1580673843));
        StyleDefinition.styleNames.Add(42, StringDecoder2.GetString(1580674013));
        StyleDefinition.styleNames.Add(43, StringDecoder2.GetString(1580674021));
        StyleDefinition.styleNames.Add(44, StringDecoder2.GetString(1580674038));
        StyleDefinition.styleNames.Add(45, StringDecoder2.GetString(1580673947));
        StyleDefinition.styleNames.Add(46, StringDecoder2.GetString(1580673962));
        StyleDefinition.styleNames.Add(47, StringDecoder2.GetString(1580673972));
        StyleDefinition.styleNames.Add(48, StringDecoder2.GetString(1580673609));
        StyleDefinition.styleNames.Add(49, StringDecoder2.GetString(1580673627));
        StyleDefinition.styleNames.Add(50, StringDecoder2.GetString(1580673637));
        StyleDefinition.styleNames.Add(51, StringDecoder2.GetString(1580673656));
        StyleDefinition.styleNames.Add(52, StringDecoder2.GetString(1580673551));
        StyleDefinition.styleNames.Add(53, StringDecoder2.GetString(1580673538));
        StyleDefinition.styleNames.Add(54, StringDecoder2.GetString(1580673553));
        StyleDefinition.styleNames.Add(55, StringDecoder2.GetString(1580673597));
        StyleDefinition.styleNames.Add(56, StringDecoder2.GetString(1580673737));
        StyleDefinition.styleNames.Add(57, StringDecoder2.GetString(1580673749));
        StyleDefinition.styleNames.Add(58, StringDecoder2.GetString(1580673761));
        StyleDefinition.styleNames.Add(59, StringDecoder2.GetString(1580673677));
        StyleDefinition.styleNames.Add(60, StringDecoder2.GetString(1580673689));
        StyleDefinition.styleNames.Add(61, StringDecoder2.GetString(1580673701));
        StyleDefinition.styleNames.Add(62, StringDecoder2.GetString(1580725593));
        StyleDefinition.styleNames.Add(63, StringDecoder2.GetString(1580673713));
        StyleDefinition.styleNames.Add(64, StringDecoder2.GetString(1580676423));
        StyleDefinition.styleNames.Add(65, StringDecoder2.GetString(1580676439));
        StyleDefinition.styleNames.Add(66, StringDecoder2.GetString(1580676474));
        StyleDefinition.styleNames.Add(67, StringDecoder2.GetString(1580676362));
        StyleDefinition.styleNames.Add(68, StringDecoder2.GetString(1580676371));
        StyleDefinition.styleNames.Add(69, StringDecoder2.GetString(1580676415));
        StyleDefinition.styleNames.Add(70, StringDecoder2.GetString(1580676549));
        StyleDefinition.styleNames.Add(71, StringDecoder2.GetString(1580676563));
        StyleDefinition.styleNames.Add(72, StringDecoder2.GetString(1580676601));
        StyleDefinition.styleNames.Add(73, StringDecoder2.GetString(1580676487));
        StyleDefinition.styleNames.Add(74, StringDecoder2.GetString(1580676498));
        StyleDefinition.styleNames.Add(75, StringDecoder2.GetString(1580676515));
        StyleDefinition.styleNames.Add(76, StringDecoder2.GetString(1580676530));
        StyleDefinition.styleNames.Add(77, StringDecoder2.GetString(1580676167));
        StyleDefinition.styleNames.Add(78, StringDecoder2.GetString(1580676202));
        StyleDefinition.styleNames.Add(79, StringDecoder2.GetString(1580676107));
        StyleDefinition.styleNames.Add(80, StringDecoder2.GetString(1580676116));
        StyleDefinition.styleNames.Add(81, StringDecoder2.GetString(1580676134));
        StyleDefinition.styleNames.Add(82, StringDecoder2.GetString(1580676147));
        StyleDefinition.styleNames.Add(83, StringDecoder2.GetString(1580676314));
        StyleDefinition.styleNames.Add(84, StringDecoder2.GetString(1580676349));
        StyleDefinition.styleNames.Add(85, StringDecoder2.GetString(1580676236));
        StyleDefinition.styleNames.Add(86, StringDecoder2.GetString(1580676252));
        StyleDefinition.styleNames.Add(87, StringDecoder2.GetString(1580676260));
        StyleDefinition.styleNames.Add(88, StringDecoder2.GetString(1580676283));
        StyleDefinition.styleNames.Add(89, StringDecoder2.GetString(1580676936));
        StyleDefinition.styleNames.Add(90, StringDecoder2.GetString(1580676949));
        StyleDefinition.styleNames.Add(91, StringDecoder2.GetString(1580676964));
        StyleDefinition.styleNames.Add(94, StringDecoder2.GetString(1580676877));
        StyleDefinition.styleNames.Add(95, StringDecoder2.GetString(1580676894));
        StyleDefinition.styleNames.Add(96, StringDecoder2.GetString(1580676907));
        StyleDefinition.styleNames.Add(97, StringDecoder2.GetString(1580676916));
        StyleDefinition.styleNames.Add(98, StringDecoder2.GetString(1580677060));
        StyleDefinition.styleNames.Add(99, StringDecoder2.GetString(1580677076));
        StyleDefinition.styleNames.Add(100, StringDecoder2.GetString(1580677090));
        StyleDefinition.styleNames.Add(101, StringDecoder2.GetString(1580677006));
        StyleDefinition.styleNames.Add(102, StringDecoder2.GetString(1580677014));
        StyleDefinition.styleNames.Add(103, StringDecoder2.GetString(1580677024));
        StyleDefinition.styleNames.Add(104, StringDecoder2.GetString(1580676686));
        StyleDefinition.styleNames.Add(105, StringDecoder2.GetString(1580676698));
        StyleDefinition.styleNames.Add(106, StringDecoder2.GetString(1580676711));
        StyleDefinition.styleNames.Add(107, StringDecoder2.GetString(1580676621));
        StyleDefinition.styleNames.Add(108, StringDecoder2.GetString(1580676611));
        StyleDefinition.styleNames.Add(109, StringDecoder2.GetString(1580676627));
        StyleDefinition.styleNames.Add(110, StringDecoder2.GetString(1580676665));
        StyleDefinition.styleNames.Add(111, StringDecoder2.GetString(1580676801));
        StyleDefinition.styleNames.Add(112, StringDecoder2.GetString(1580676844));
        StyleDefinition.styleNames.Add(113, StringDecoder2.GetString(1580676859));
        StyleDefinition.styleNames.Add(114, StringDecoder2.GetString(1580676742));
        StyleDefinition.styleNames.Add(115, StringDecoder2.GetString(1580676780));
        StyleDefinition.styleNames.Add(116, StringDecoder2.GetString(1580676794));
        StyleDefinition.styleNames.Add(117, StringDecoder2.GetString(1580675392));
        StyleDefinition.styleNames.Add(118, StringDecoder2.GetString(1580675438));
        StyleDefinition.styleNames.Add(119, StringDecoder2.GetString(1580675447));
        StyleDefinition.styleNames.Add(120, StringDecoder2.GetString(1580675356));
        StyleDefinition.styleNames.Add(121, StringDecoder2.GetString(1580675365));
        StyleDefinition.styleNames.Add(122, StringDecoder2.GetString(1580675379));
        StyleDefinition.styleNames.Add(123, StringDecoder2.GetString(1580675545));
        StyleDefinition.styleNames.Add(124, StringDecoder2.GetString(1580675559));
        StyleDefinition.styleNames.Add(125, StringDecoder2.GetString(1580675469));
        StyleDefinition.styleNames.Add(126, StringDecoder2.GetString(1580675483));
        StyleDefinition.styleNames.Add(127, StringDecoder2.GetString(1580675492));
        StyleDefinition.styleNames.Add(128, StringDecoder2.GetString(1580675505));
        StyleDefinition.styleNames.Add(129, StringDecoder2.GetString(1580675138));
        StyleDefinition.styleNames.Add(130, StringDecoder2.GetString(1580675183));
        StyleDefinition.styleNames.Add(131, StringDecoder2.GetString(1580675192));
        StyleDefinition.styleNames.Add(132, StringDecoder2.GetString(1580675077));
        StyleDefinition.styleNames.Add(133, StringDecoder2.GetString(1580675094));
        StyleDefinition.styleNames.Add(134, StringDecoder2.GetString(1580675107));
        StyleDefinition.styleNames.Add(135, StringDecoder2.GetString(1580675276));
        StyleDefinition.styleNames.Add(136, StringDecoder2.GetString(1580675289));
        StyleDefinition.styleNames.Add(137, StringDecoder2.GetString(1580675306));
        StyleDefinition.styleNames.Add(138, StringDecoder2.GetString(1580675319));
        StyleDefinition.styleNames.Add(139, StringDecoder2.GetString(1580675200));
        StyleDefinition.styleNames.Add(140, StringDecoder2.GetString(1580675245));
        StyleDefinition.styleNames.Add(141, StringDecoder2.GetString(1580675262));
        StyleDefinition.styleNames.Add(142, StringDecoder2.GetString(1580675915));
        StyleDefinition.styleNames.Add(143, StringDecoder2.GetString(1580675922));
        StyleDefinition.styleNames.Add(144, StringDecoder2.GetString(1580675957));
        StyleDefinition.styleNames.Add(145, StringDecoder2.GetString(1580675868));
        StyleDefinition.styleNames.Add(146, StringDecoder2.GetString(1580675879));
        StyleDefinition.styleNames.Add(147, StringDecoder2.GetString(1580675891));
        StyleDefinition.styleNames.Add(148, StringDecoder2.GetString(1580676058));
        StyleDefinition.styleNames.Add(149, StringDecoder2.GetString(1580676065));
        StyleDefinition.styleNames.Add(150, StringDecoder2.GetString(1580675980));
        StyleDefinition.styleNames.Add(151, StringDecoder2.GetString(1580675998));
        StyleDefinition.styleNames.Add(152, StringDecoder2.GetString(1580676008));
        StyleDefinition.styleNames.Add(153, StringDecoder2.GetString(1580676026));
        StyleDefinition.styleNames.Add(154, StringDecoder2.GetString(1580675655));
        StyleDefinition.styleNames.Add(155, StringDecoder2.GetString(1580675670));
        StyleDefinition.styleNames.Add(156, StringDecoder2.GetString(1580675680));
        StyleDefinition.styleNames.Add(157, StringDecoder2.GetString(1580675593));
        StyleDefinition.styleNames.Add(158, StringDecoder2.GetString(1580675608));
        StyleDefinition.styleNames.Add(159, StringDecoder2.GetString(1580675620));
        StyleDefinition.styleNames.Add(160, StringDecoder2.GetString(1580675639));
        StyleDefinition.styleNames.Add(161, StringDecoder2.GetString(1580675782));
        StyleDefinition.styleNames.Add(162, StringDecoder2.GetString(1580675823));
        StyleDefinition.styleNames.Add(163, StringDecoder2.GetString(1580675828));
        StyleDefinition.styleNames.Add(164, StringDecoder2.GetString(1580675712));
        StyleDefinition.styleNames.Add(165, StringDecoder2.GetString(1580675756));
        StyleDefinition.styleNames.Add(166, StringDecoder2.GetString(1580675768));
        StyleDefinition.styleNames.Add(167, StringDecoder2.GetString(1580678468));
        StyleDefinition.styleNames.Add(168, StringDecoder2.GetString(1580678480));
        StyleDefinition.styleNames.Add(169, StringDecoder2.GetString(1580678496));
        StyleDefinition.styleNames.Add(170, StringDecoder2.GetString(1580678409));
        StyleDefinition.styleNames.Add(171, StringDecoder2.GetString(1580678421));
        StyleDefinition.styleNames.Add(172, StringDecoder2.GetString(1580678433));
        StyleDefinition.styleNames.Add(173, StringDecoder2.GetString(1580678598));
        StyleDefinition.styleNames.Add(174, StringDecoder2.GetString(1580678634));
        StyleDefinition.styleNames.Add(175, StringDecoder2.GetString(1580678542));
        StyleDefinition.styleNames.Add(176, StringDecoder2.GetString(1580678568));
        StyleDefinition.styleNames.Add(177, StringDecoder2.GetString(1580678218));
        StyleDefinition.styleNames.Add(178, StringDecoder2.GetString(1580678251));
        StyleDefinition.styleNames.Add(179, StringDecoder2.GetString(1580678264));
        StyleDefinition.styleNames.Add(180, StringDecoder2.GetString(1580678151));
        StyleDefinition.styleNames.Add(181, StringDecoder2.GetString(1580678171));
        StyleDefinition.styleNames.Add(182, StringDecoder2.GetString(1580678183));
        StyleDefinition.styleNames.Add(183, StringDecoder2.GetString(1580678340));
        StyleDefinition.styleNames.Add(184, StringDecoder2.GetString(1580678373));
        StyleDefinition.styleNames.Add(185, StringDecoder2.GetString(1580678282));
        StyleDefinition.styleNames.Add(186, StringDecoder2.GetString(1580678315));
        StyleDefinition.styleNames.Add(187, StringDecoder2.GetString(1580678988));
        StyleDefinition.styleNames.Add(188, StringDecoder2.GetString(1580679022));
        StyleDefinition.styleNames.Add(189, StringDecoder2.GetString(1580678927));
        StyleDefinition.styleNames.Add(190, StringDecoder2.GetString(1580678956));
        StyleDefinition.styleNames.Add(191, StringDecoder2.GetString(1580679117));
        StyleDefinition.styleNames.Add(192, StringDecoder2.GetString(1580679121));
        StyleDefinition.styleNames.Add(193, StringDecoder2.GetString(1580679157));
        StyleDefinition.styleNames.Add(194, StringDecoder2.GetString(1580679063));
        StyleDefinition.styleNames.Add(195, StringDecoder2.GetString(1580679089));
        StyleDefinition.styleNames.Add(196, StringDecoder2.GetString(1580678742));
        StyleDefinition.styleNames.Add(197, StringDecoder2.GetString(1580678775));
        StyleDefinition.styleNames.Add(198, StringDecoder2.GetString(1580678676));
        StyleDefinition.styleNames.Add(199, StringDecoder2.GetString(1580678709));
        StyleDefinition.styleNames.Add(200, StringDecoder2.GetString(1580678874));
        StyleDefinition.styleNames.Add(201, StringDecoder2.GetString(1580678911));
        StyleDefinition.styleNames.Add(202, StringDecoder2.GetString(1580678809));
        StyleDefinition.styleNames.Add(203, StringDecoder2.GetString(1580678846));
        StyleDefinition.styleNames.Add(204, StringDecoder2.GetString(1580677471));
        StyleDefinition.styleNames.Add(205, StringDecoder2.GetString(1580677500));
        StyleDefinition.styleNames.Add(206, StringDecoder2.GetString(1580677376));
        StyleDefinition.styleNames.Add(207, StringDecoder2.GetString(1580677412));
        StyleDefinition.styleNames.Add(208, StringDecoder2.GetString(1580677574));
        StyleDefinition.styleNames.Add(209, StringDecoder2.GetString(1580677600));
        StyleDefinition.styleNames.Add(210, StringDecoder2.GetString(1580677505));
        StyleDefinition.styleNames.Add(211, StringDecoder2.GetString(1580677542));
        StyleDefinition.styleNames.Add(212, StringDecoder2.GetString(1580677191));
        StyleDefinition.styleNames.Add(213, StringDecoder2.GetString(1580677220));
        StyleDefinition.styleNames.Add(214, StringDecoder2.GetString(1580677125));
        StyleDefinition.styleNames.Add(215, StringDecoder2.GetString(1580677166));
        StyleDefinition.styleNames.Add(216, StringDecoder2.GetString(1580677320));
        StyleDefinition.styleNames.Add(217, StringDecoder2.GetString(1580677353));
        StyleDefinition.styleNames.Add(218, StringDecoder2.GetString(1580677262));
        StyleDefinition.styleNames.Add(219, StringDecoder2.GetString(1580677295));
        StyleDefinition.styleNames.Add(220, StringDecoder2.GetString(1580677299));
        StyleDefinition.styleNames.Add(221, StringDecoder2.GetString(1580677975));
        StyleDefinition.styleNames.Add(222, StringDecoder2.GetString(1580678001));
        StyleDefinition.styleNames.Add(223, StringDecoder2.GetString(1580677907));
        StyleDefinition.styleNames.Add(224, StringDecoder2.GetString(1580677936));
        StyleDefinition.styleNames.Add(225, StringDecoder2.GetString(1580678097));
        StyleDefinition.styleNames.Add(226, StringDecoder2.GetString(1580678134));
        StyleDefinition.styleNames.Add(227, StringDecoder2.GetString(1580678039));
        StyleDefinition.styleNames.Add(228, StringDecoder2.GetString(1580678068));
        StyleDefinition.styleNames.Add(229, StringDecoder2.GetString(1580677721));
        StyleDefinition.styleNames.Add(230, StringDecoder2.GetString(1580677755));
        StyleDefinition.styleNames.Add(231, StringDecoder2.GetString(1580677656));
        StyleDefinition.styleNames.Add(232, StringDecoder2.GetString(1580677689));
        StyleDefinition.styleNames.Add(233, StringDecoder2.GetString(1580677854));
        StyleDefinition.styleNames.Add(234, StringDecoder2.GetString(1580677858));
        StyleDefinition.styleNames.Add(235, StringDecoder2.GetString(1580677766));
        StyleDefinition.styleNames.Add(236, StringDecoder2.GetString(1580677792));
        StyleDefinition.styleNames.Add(237, StringDecoder2.GetString(1580664130));
        StyleDefinition.styleNames.Add(238, StringDecoder2.GetString(1580664163));
        StyleDefinition.styleNames.Add(239, StringDecoder2.GetString(1580664064));
        StyleDefinition.styleNames.Add(240, StringDecoder2.GetString(1580664097));
        StyleDefinition.styleNames.Add(241, StringDecoder2.GetString(1580664262));
        StyleDefinition.styleNames.Add(242, StringDecoder2.GetString(1580664295));
        StyleDefinition.styleNames.Add(243, StringDecoder2.GetString(1580664200));
        StyleDefinition.styleNames.Add(244, StringDecoder2.GetString(1580664234));
        StyleDefinition.styleNames.Add(245, StringDecoder2.GetString(1580663883));
        StyleDefinition.styleNames.Add(246, StringDecoder2.GetString(1580663912));
        StyleDefinition.styleNames.Add(247, StringDecoder2.GetString(1580663817));
        StyleDefinition.styleNames.Add(248, StringDecoder2.GetString(1580663853));
        StyleDefinition.styleNames.Add(249, StringDecoder2.GetString(1580663857));
        StyleDefinition.styleNames.Add(250, StringDecoder2.GetString(1580664019));
        StyleDefinition.styleNames.Add(251, StringDecoder2.GetString(1580663949));
        StyleDefinition.styleNames.Add(252, StringDecoder2.GetString(1580663954));
        StyleDefinition.styleNames.Add(253, StringDecoder2.GetString(1580663987));
        StyleDefinition.styleNames.Add(254, StringDecoder2.GetString(1580664656));
        StyleDefinition.styleNames.Add(255, StringDecoder2.GetString(1580664689));
        StyleDefinition.styleNames.Add(256, StringDecoder2.GetString(1580664598));
        StyleDefinition.styleNames.Add(257, StringDecoder2.GetString(1580664635));
        StyleDefinition.styleNames.Add(258, StringDecoder2.GetString(1580664789));
        StyleDefinition.styleNames.Add(259, StringDecoder2.GetString(1580664826));
        StyleDefinition.styleNames.Add(260, StringDecoder2.GetString(1580664731));
        StyleDefinition.styleNames.Add(261, StringDecoder2.GetString(1580664737));
        StyleDefinition.styleNames.Add(262, StringDecoder2.GetString(1580664398));
        StyleDefinition.styleNames.Add(263, StringDecoder2.GetString(1580664407));
        StyleDefinition.styleNames.Add(264, StringDecoder2.GetString(1580664447));
        StyleDefinition.styleNames.Add(265, StringDecoder2.GetString(1580664334));
        StyleDefinition.styleNames.Add(266, StringDecoder2.GetString(1580664347));
    }


    // Instance Fields
    NamedStringValue2 nameValue;
    /// <summary>
    /// The fields from here down are filled by Populate or by the setters, and read by
    /// BuildEntries, BuildLinkEntries and the Apply methods. A field that neither path assigns
    /// stays null and is passed on as null.
    /// </summary>
    NamedStringValue2 aliasValue;
    CounterValue2 priorityValue;
    NamedStringValue2 basedOn;
    NamedStringValue2 nextStyle;
    NamedStringValue2 linkedStyle;
    /// <summary>
    /// Populate sets only optionFlag2, optionFlag3 and optionFlag4, each from one bit of the
    /// record. A set flag always holds true. A clear bit leaves the field untouched, which is null
    /// on a new instance, so false never appears as a stored value.
    /// </summary>
    BoolFlagValue optionFlag1;
    BoolFlagValue optionFlag2;
    BoolFlagValue optionFlag3;
    BoolFlagValue optionFlag4;
    BoolFlagValue optionFlag5;
    BoolFlagValue optionFlag6;
    BoolFlagValue optionFlag7;
    UintValue revisionId;
    /// <summary>
    /// paragraphProperties, runProperties and tableProperties are built in Populate according to
    /// the payload's runtime type. Which of the three exist depends on the branch taken there: all
    /// three for a SerializableRecord2, and fewer for the other types.
    /// </summary>
    ParagraphProperties2 paragraphProperties;
    RunProperties2 runProperties;
    BindingInfo tableProperties;
    /// <summary>
    /// rowProperties is reached through GetParagraphFormat and SetParagraphFormat and is written by
    /// ApplyParagraphFormat. Populate does not assign it.
    /// </summary>
    TableRowProperties rowProperties;
    TableCellProperties cellProperties;
    /// <summary>
    /// tableStyleOverrides feeds all three Apply methods: its shading goes to ApplyParagraphFormat,
    /// its cell properties go to ApplyCharacterFormat, and its own ApplyStyle runs in
    /// ApplyTableFormat. Each use checks for null first.
    /// </summary>
    TableStyleOverrides tableStyleOverrides;
    WstyleKindValue kind;
    /// <summary>
    /// Cleaned name from ReadCleanName, which is an empty string rather than null when the record
    /// has no name.
    /// </summary>
    string displayName;
    /// <summary>
    /// BuildEntries passes this as it stands, so a caller reading its result sees null for every
    /// built-in style.
    /// </summary>
    BoolFlagValue custom;


    // Instance Methods
    public NamedStringValue2 GetBasedOnStyle()
    {
        // basedOn holds the cleaned name of the base style, not a reference to it. The Apply
        // methods follow the chain by looking this name up in the catalog on every call.
        return basedOn;
    }

    public void SetBasedOnStyle(NamedStringValue2 value)
    {
        this.basedOn = value;
    }

    /// <summary>
    /// Reads paragraphProperties, the same block ApplyTableFormat writes before the run properties.
    /// </summary>
    public ParagraphProperties2 GetTable()
    {
        return paragraphProperties;
    }

    public void SetTable(ParagraphProperties2 value)
    {
        this.paragraphProperties = value;
    }

    /// <summary>
    /// Reads runProperties, which Populate builds in three of its four payload branches, all but
    /// StateHolder4.
    /// </summary>
    public RunProperties2 GetNumbering()
    {
        return runProperties;
    }

    public void SetNumbering(RunProperties2 value)
    {
        this.runProperties = value;
    }

    /// <summary>
    /// Reads rowProperties, which ApplyParagraphFormat fetches through this getter and writes with
    /// WriteRowProperties.
    /// </summary>
    public TableRowProperties GetParagraphFormat()
    {
        return rowProperties;
    }

    public void SetParagraphFormat(TableRowProperties value)
    {
        this.rowProperties = value;
    }

    public WstyleKindValue GetKind()
    {
        return kind;
    }

    /// <summary>
    /// Replaces the kind Populate chose. Within this class the value is read back only by GetKind
    /// and BuildEntries.
    /// </summary>
    public void SetKind(WstyleKindValue value)
    {
        this.kind = value;
    }

    public string GetDisplayName()
    {
        return displayName;
    }

    /// <summary>
    /// A value set here replaces the cleaned name Populate stored and is what BuildEntries reports
    /// next. It does not go through ReadCleanName's removals.
    /// </summary>
    public void SetDisplayName(string value)
    {
        this.displayName = value;
    }

    public BoolFlagValue GetCustom()
    {
        return custom;
    }

    public void SetCustom(BoolFlagValue value)
    {
        this.custom = value;
    }

    // Static Methods
    internal static string NameFromId(int id)
    {
        // Looks the id up in the static table and, when there is no entry, returns its decimal
        // digits instead. For example, 1 gives the name stored under key 1, while 92 and 4094 give
        // the strings "92" and "4094".
        bool flag = StyleDefinition.styleNames.ContainsKey(id);
        string result;
        if (flag)
        {
            result = StyleDefinition.styleNames[id];
        }
        else
        {
            result = id.ToString();
        }

        return result;
    }

    internal static string ReadStyleName(BinaryRecord7 record)
    {
        // Ids other than 4094 and 4095 are built-in and are named from the table, while those two
        // take the name stored in the record itself. beof() is read again through the
        // GetBuffer().cqgi().csit() chain on each use rather than held in a local.
        bool flag = record.GetBuffer().cqgi().csit().beof() != 4094 && record.GetBuffer().cqgi().csit().beof() != 4095;
        string result;
        if (flag)
        {
            bool flag2;
            string text;
            // TryGetValue leaves text null when the id has no entry, which routes to the digit
            // fallback below. An entry whose stored name is null takes the same route.
            StyleDefinition.styleNames.TryGetValue((int)record.GetBuffer().cqgi().csit().beof(), out text);
            flag2 = text != null;
            if (flag2)
            {
                result = text;
            }
            else
            {
                // For example, an id of 93 has no entry, so the result is the string "93".
                result = (record.GetBuffer().cqgi().csit().beof()).ToString();
            }
        }
        else
        {
            // The null check and the length check are both needed: a missing array and an empty
            // one each lead to a null result here rather than an empty string.
            bool flag3 = record.GetBuffer().cqgk().fmcw().fjhy() != null && record.GetBuffer().cqgk().fmcw().fjhy().Length > 0;
            if (flag3)
            {
                // Encoding.Unicode decodes the bytes as UTF-16 little-endian, two bytes per code
                // unit, so the bytes 0x41 0x00 0x42 0x00 give "AB".
                result = System.Text.Encoding.Unicode.GetString(record.GetBuffer().cqgk().fmcw().fjhy());
            }
            else
            {
                // A null here is what ReadCleanName replaces with an empty string, and what
                // Populate hands unchanged to nameValue.
                result = null;
            }
        }

        return result;
    }

    /// <summary>
    /// The two Replace calls remove every occurrence of two decoded substrings anywhere in the
    /// name, not just at its ends. Populate stores this cleaned form in displayName and in basedOn,
    /// nextStyle and linkedStyle. The Apply methods look basedOn up in the catalog's name map, so a
    /// base is found only when that map is keyed by the same cleaned form.
    /// </summary>
    internal static string ReadCleanName(BinaryRecord7 record)
    {
        // ReadStyleName can return null for a user or null style with no stored name, in which
        // case an empty string is used instead.
        return (StyleDefinition.ReadStyleName(record) ?? string.Empty).Replace(StringDecoder2.GetString(1580706615), string.Empty).Replace(StringDecoder2.GetString(1580711127), string.Empty);
    }

    public void Populate(DocumentSession session, RecordTable3 records, BinaryRecord7 record)
    {
        // dxfq() is read up to four times in this chain. With a value of 3 the first two tests
        // fail and kind becomes Table, while 0 or 5 match nothing and leave kind as it was.
        bool flag = record.GetBuffer().cqgm().dxfq() == 1;
        if (flag)
        {
            kind = WstyleKindValue.Paragraph;
        }
        else
        {
            bool flag2 = record.GetBuffer().cqgm().dxfq() == 2;
            if (flag2)
            {
                kind = WstyleKindValue.Character;
            }
            else
            {
                bool flag3 = record.GetBuffer().cqgm().dxfq() == 3;
                if (flag3)
                {
                    kind = WstyleKindValue.Table;
                }
                else
                {
                    bool flag4 = record.GetBuffer().cqgm().dxfq() == 4;
                    if (flag4)
                    {
                        kind = WstyleKindValue.List;
                    }
                }
            }
        }

        // custom is set only for user-defined and null styles, meaning the 4094 and 4095
        // sentinels, and it stays null otherwise.
        bool flag5 = record.GetBuffer().cqgi().csit().beof() == 4095 || record.GetBuffer().cqgi().csit().beof() == 4094;
        if (flag5)
        {
            custom = new BoolFlagValue(true);
        }

        // displayName gets the cleaned name and nameValue the uncleaned one. For a 4094 or 4095
        // record with no stored name, displayName is therefore an empty string while nameValue is
        // built from null.
        displayName = StyleDefinition.ReadCleanName(record);
        nameValue = new NamedStringValue2(StyleDefinition.ReadStyleName(record));
        // beoj() gives the base style as an index into records.GetItems(), and a value of 4095
        // skips the lookup. Any other value is used only when it is below the item count: with 10
        // items a value of 3 names item 3, and a value of 12 leaves basedOn as it was.
        bool flag6 = record.GetBuffer().cqgi().csit().beoj() != 4095;
        if (flag6)
        {
            bool flag7 = record.GetBuffer().cqgi().csit().beoj() < (long)records.GetItems().Count;
            if (flag7)
            {
                // ReadCleanName resolves the indexed record's own id the same way as for this
                // record, so a built-in base gets its table name and a 4094 or 4095 base gets its
                // stored name.
                basedOn = new NamedStringValue2(StyleDefinition.ReadCleanName(records.GetItems()[(int)record.GetBuffer().cqgi().csit().beoj()]));
            }
        }

        // nextStyle has no 4095 test, only the bounds check. With 300 items a value of 4095 is out
        // of range and skipped, just as any other index at or past the count would be.
        bool flag8 = record.GetBuffer().cqgi().csit().beon() < (long)records.GetItems().Count;
        if (flag8)
        {
            nextStyle = new NamedStringValue2(StyleDefinition.ReadCleanName(records.GetItems()[(int)record.GetBuffer().cqgi().csit().beon()]));
        }

        // The && short-circuits, so cblj().gdef() is read only when cblh() is true. The index then
        // gets the same bounds check against the item count as nextStyle.
        bool flag9 = record.GetBuffer().cqgi().csiv().cblh() && record.GetBuffer().cqgi().csiv().cblj().gdef() < (long)records.GetItems().Count;
        if (flag9)
        {
            linkedStyle = new NamedStringValue2(StyleDefinition.ReadCleanName(records.GetItems()[(int)record.GetBuffer().cqgi().csiv().cblj().gdef()]));
        }

        // These three bits can only set a flag to true. The fields are independent, so the order
        // in which they are tested does not change the result.
        bool flag10 = record.GetBuffer().cqgi().csit().beor().ggjk();
        if (flag10)
        {
            optionFlag4 = new BoolFlagValue(true);
        }

        bool flag11 = record.GetBuffer().cqgi().csit().beor().ggjg();
        if (flag11)
        {
            optionFlag2 = new BoolFlagValue(true);
        }

        bool flag12 = record.GetBuffer().cqgi().csit().beor().ggji();
        if (flag12)
        {
            optionFlag3 = new BoolFlagValue(true);
        }

        // The payload from dxfs() is matched by runtime type in a fixed order: SpanRun, SaveState,
        // SerializableRecord2, then StateHolder4. Only the first match is used, and a payload of
        // none of these types builds no property blocks. Fields are not cleared at the start, so a
        // second Populate on the same instance keeps any block from the earlier record that the
        // new branch does not replace.
        SpanRun spanRun = record.GetBuffer().cqgm().dxfs() as SpanRun;
        bool flag13 = spanRun != null;
        if (flag13)
        {
            paragraphProperties = new ParagraphProperties2(true);
            // The cavh() value passed here also goes to ApplySprms below, so the paragraph and run
            // properties are built with the same value.
            paragraphProperties.LoadProperties(session, spanRun.exxf().exyf().cavj(), spanRun.exxf().exyf().cavh(), null, null, -1);
            runProperties = new RunProperties2();
            // Run properties come from exxh().crgh().gggm(), a different part of the SpanRun from
            // the exxf() data that fed the paragraph properties.
            runProperties.ApplySprms(session, spanRun.exxh().crgh().gggm(), true, spanRun.exxf().exyf().cavh());
        }
        else
        {
            SaveState saveState = record.GetBuffer().cqgm().dxfs() as SaveState;
            bool flag14 = saveState != null;
            if (flag14)
            {
                runProperties = new RunProperties2();
                // This branch has no cavh() value to pass, so (int)ushort.MaxValue, which is
                // 65535, goes in its place. Only run properties are built here.
                runProperties.ApplySprms(session, saveState.GetState().crgh().gggm(), true, (int)ushort.MaxValue);
            }
            else
            {
                SerializableRecord2 serializableRecord = record.GetBuffer().cqgm().dxfs() as SerializableRecord2;
                bool flag15 = serializableRecord != null;
                if (flag15)
                {
                    // A SerializableRecord2 is the only payload that yields all three blocks.
                    // Paragraph and run properties come from its secondary and tertiary data as in
                    // the SpanRun branch, then table properties come from its primary data through
                    // crlb().
                    paragraphProperties = new ParagraphProperties2(true);
                    paragraphProperties.LoadProperties(session, serializableRecord.GetSecondaryData().exyf().cavj(), serializableRecord.GetSecondaryData().exyf().cavh(), null, null, -1);
                    runProperties = new RunProperties2();
                    runProperties.ApplySprms(session, serializableRecord.GetTertiaryData().crgh().gggm(), true, serializableRecord.GetSecondaryData().exyf().cavh());
                    tableProperties = new BindingInfo(true);
                    tableProperties.crlb(session, serializableRecord.GetPrimaryData().cleh().bqgj());
                }
                else
                {
                    StateHolder4 stateHolder = record.GetBuffer().cqgm().dxfs() as StateHolder4;
                    bool flag16 = stateHolder != null;
                    if (flag16)
                    {
                        // A StateHolder4 payload yields paragraph properties only, so
                        // runProperties and tableProperties keep whatever they held before.
                        paragraphProperties = new ParagraphProperties2(true);
                        paragraphProperties.LoadProperties(session, stateHolder.GetPayload().exyf().cavj(), stateHolder.GetPayload().exyf().cavh(), null, null, -1);
                    }
                }
            }
        }
    }

    public ItemDescriptor2[] BuildEntries()
    {


        System.Collections.Generic.List<ItemDescriptor2> list = new System.Collections.Generic.List<ItemDescriptor2>();
        // Three entries in a fixed order: kind through CreateDescribed, then the display name,
        // then custom. custom is null for built-in styles, and the cast to IIdentified2 passes
        // that null through unchanged.
        list.Add(ItemDescriptor2.CreateDescribed(StringDecoder2.GetString(1580698809), kind));
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580664357), displayName));
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580708682), (IIdentified2)custom));
        return list.ToArray();
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {


        List<ItemDescriptor4> list = new List<ItemDescriptor4>();
        // Twenty entries, always in this order and always all present. A field that is still null
        // is added as a null value rather than left out, so the array length is 20 whatever
        // Populate found.
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580696750), nameValue));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580664379), aliasValue));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580664521), priorityValue));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580664515), basedOn));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580664529), nextStyle));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580664554), linkedStyle));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580664575), optionFlag1));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580664456), optionFlag2));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580664479), optionFlag3));
        // From here on each field is cast to IResources, which fixes the argument's static type
        // and so decides which ItemDescriptor4 constructor overload receives it.
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580718831), (IResources)optionFlag4));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580664494), (IResources)optionFlag5));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580664511), (IResources)optionFlag6));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663109), (IResources)optionFlag7));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663121), (IResources)revisionId));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672459), (IResources)paragraphProperties));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672477), (IResources)runProperties));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663146), (IResources)tableProperties));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663166), (IResources)rowProperties));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663155), (IResources)cellProperties));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663044), (IResources)tableStyleOverrides));
        return list.ToArray();
    }

    internal void ApplyParagraphFormat(RtfContainer container, StyleCatalog2 catalog)
    {
        // Starts a new visited set on each call, so two separate calls each walk the full based-on
        // chain and write it again.
        ApplyParagraphFormat(container, catalog, new HashSet<StyleDefinition>());
    }

    private void ApplyParagraphFormat(RtfContainer container, StyleCatalog2 catalog, HashSet<StyleDefinition> visited)
    {
        // HashSet.Add returns false when this style is already in the set, which ends the walk and
        // keeps a based-on cycle from recursing without end. With A based on B and B based on A,
        // starting at A adds A, recurses into B, adds B and finds A already present, so B returns
        // from that step; B then writes its blocks, then A writes its own.
        if (!visited.Add(this))
        {
            return;
        }

        // The base is applied before this style's own blocks, so the base's output comes first in
        // the container and this style's output follows it.
        bool flag = basedOn != null;
        if (flag)
        {
            // A base name missing from the catalog ends the chain without an error, and this style
            // still writes its own blocks.
            bool flag2 = catalog.GetStylesByName().ContainsKey(basedOn.GetValue());
            if (flag2)
            {
                catalog.GetStylesByName()[basedOn.GetValue()].ApplyParagraphFormat(container, catalog, visited);
            }
        }

        // This method writes the row properties and then the overrides' shading, both through
        // WriteRowProperties. The paragraph properties are written by ApplyTableFormat instead.
        TableRowProperties rowFormat = GetParagraphFormat();
        if (rowFormat != null)
        {
            rowFormat.WriteRowProperties(container);
        }

        bool flag3 = tableStyleOverrides != null && tableStyleOverrides.GetShading() != null;
        if (flag3)
        {
            tableStyleOverrides.GetShading().WriteRowProperties(container);
        }
    }

    internal void ApplyCharacterFormat(RtfContainer container, StyleCatalog2 catalog, BreakElement breakElement, ParagraphCollection paragraphs, MergeNodeBuilder mergeBuilder)
    {
        // Same pattern as ApplyParagraphFormat: a fresh visited set for each call, the base first,
        // then this style's blocks. The extra arguments are passed unchanged down the chain.
        ApplyCharacterFormat(container, catalog, breakElement, paragraphs, mergeBuilder, new HashSet<StyleDefinition>());
    }

    private void ApplyCharacterFormat(RtfContainer container, StyleCatalog2 catalog, BreakElement breakElement, ParagraphCollection paragraphs, MergeNodeBuilder mergeBuilder, HashSet<StyleDefinition> visited)
    {
        if (!visited.Add(this))
        {
            return;
        }

        bool flag = basedOn != null;
        if (flag)
        {
            bool flag2 = catalog.GetStylesByName().ContainsKey(basedOn.GetValue());
            if (flag2)
            {
                catalog.GetStylesByName()[basedOn.GetValue()].ApplyCharacterFormat(container, catalog, breakElement, paragraphs, mergeBuilder, visited);
            }
        }

        // gvsd() and gvrx() are checked separately, so a table block holding only one of them
        // still writes that one, and gvsd() is written first.
        bool flag3 = tableProperties != null;
        if (flag3)
        {
            bool flag4 = tableProperties.gvsd() != null;
            if (flag4)
            {
                tableProperties.gvsd().dunf(container);
            }

            bool flag5 = tableProperties.gvrx() != null;
            if (flag5)
            {
                tableProperties.gvrx().bfim(container, catalog, breakElement, paragraphs, mergeBuilder);
            }
        }

        // Cell properties are written after the table parts, and the overrides' cell properties
        // after those, each with the same five arguments.
        bool flag6 = cellProperties != null;
        if (flag6)
        {
            cellProperties.WriteTableProperties(container, catalog, breakElement, paragraphs, mergeBuilder);
        }

        bool flag7 = tableStyleOverrides != null && tableStyleOverrides.GetCellProperties() != null;
        if (flag7)
        {
            tableStyleOverrides.GetCellProperties().WriteTableProperties(container, catalog, breakElement, paragraphs, mergeBuilder);
        }
    }

    internal void ApplyTableFormat(RtfContainer container, StyleCatalog2 catalog, string tableName)
    {
        // tableName is passed unchanged to every style in the chain, so each base writes its table
        // block under the name the caller gave.
        ApplyTableFormat(container, catalog, tableName, new HashSet<StyleDefinition>());
    }

    private void ApplyTableFormat(RtfContainer container, StyleCatalog2 catalog, string tableName, HashSet<StyleDefinition> visited)
    {
        if (!visited.Add(this))
        {
            return;
        }

        bool flag = basedOn != null;
        if (flag)
        {
            bool flag2 = catalog.GetStylesByName().ContainsKey(basedOn.GetValue());
            if (flag2)
            {
                catalog.GetStylesByName()[basedOn.GetValue()].ApplyTableFormat(container, catalog, tableName, visited);
            }
        }

        // The order here is paragraph, run, table, then overrides, and each is skipped when null.
        // A style whose payload was a SaveState, for example, writes only run attributes from what
        // Populate built, after whatever its bases wrote.
        ParagraphProperties2 paragraphFormat = paragraphProperties;
        if (paragraphFormat != null)
        {
            paragraphFormat.WriteProperties(container, catalog);
        }

        RunProperties2 runFormat = runProperties;
        if (runFormat != null)
        {
            runFormat.WriteRunAttributes(container, catalog);
        }

        BindingInfo tableFormat = tableProperties;
        if (tableFormat != null)
        {
            // crld() also receives the table name, while the other blocks get only the container
            // and the catalog.
            tableFormat.crld(container, catalog, tableName);
        }

        TableStyleOverrides overrides = tableStyleOverrides;
        if (overrides != null)
        {
            // The overrides are applied last, after this style's own paragraph, run and table
            // blocks and after everything its bases wrote.
            overrides.ApplyStyle(container, catalog);
        }
    }

}
