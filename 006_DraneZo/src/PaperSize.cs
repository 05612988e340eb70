/*
 * Defines a catalog of named paper sizes as shared static PaperSize instances, each built once
 * during type initialization and then frozen. Most are given as width then height in thousandths
 * of a millimetre, ten are given as a single length, and two are built from named property entries
 * instead of numbers. Two static dictionaries index the sizes: FindByName looks a size up by
 * string key, and FindNearest scans stored default sizes for one within a tolerance, falling back
 * to AutoSize. ApplyRules, WithPrimaryValue and WithSecondaryValue all pass through SetProperties
 * and return the same instance for chaining, while Copy produces a separate object to change.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

internal sealed partial class PaperSizes : ModelBase, IPaperCatalog, ISizeProvider, IPrintable, IPageFormat, ILocalizable
{
    /// <summary>
    /// Represents paper size.
    /// </summary>    
    public sealed partial class PaperSize : NamedItem, IPaperSize, IPaperSizeSource, IPrintable
    {
        /// <summary>
        /// Holds the two property keys. They are the same lookups used as entry names in AutoSize
        /// and written by WithPrimaryValue and WithSecondaryValue, so the first slot pairs with the
        /// primary value and the second with the secondary.
        /// </summary>
        private static string[] propKeys = { StringLookup.GetString(-1127412887), StringLookup.GetString(-1127412932) };

        /// <summary>
        /// Name index read by FindByName. It uses the default string comparer, so matching is exact
        /// and case-sensitive. Static initializers run in textual order, so this dictionary and the
        /// next one exist before any PaperSize field below is constructed; declared below the
        /// instances, they would still be null while those instances were built.
        /// </summary>
        private static Dictionary<String, PaperSize> dicByKey = new Dictionary<String, PaperSize>();

        /// <summary>
        /// Maps each size object to a System.Drawing.Size that FindNearest compares against. Keys
        /// compare by whatever equality PaperSize defines. The library does not define the
        /// enumeration order, and that order decides which entry wins when more than one is within
        /// tolerance.
        /// </summary>
        private static Dictionary<PaperSize, Size> dicDefaultSize = new Dictionary<PaperSize, Size>();

        /// <summary>
        /// Fallback that FindNearest returns when no stored size is close enough. Unlike the
        /// dimensioned entries, it is built from two named text entries keyed by the propKeys
        /// lookups rather than from width and height numbers.
        /// </summary>
        public static PaperSize AutoSize = new PaperSize(
            StringLookup.GetString(-1127413465),
            new PropertyEntry[]
            {
                new NamedValue(StringLookup.GetString(-1127412887), new TextValue(StringLookup.GetString(-1128114864))),
                new NamedValue(StringLookup.GetString(-1127412932), new TextValue(StringLookup.GetString(-1128114838)))
            }).Freeze();

        /// <summary>
        /// Built from five named text entries whose keys are different lookups from those in
        /// propKeys, so it carries its own set of properties instead of a width and height pair.
        /// </summary>
        public static PaperSize Standard = new PaperSize(
            StringLookup.GetString(-1128114939),
            new PropertyEntry[]
            {
                new NamedValue(StringLookup.GetString(-1128114903), new TextValue(StringLookup.GetString(-1128114732))),
                new NamedValue(StringLookup.GetString(-1128114700), new TextValue(StringLookup.GetString(-1128114787))),
                new NamedValue(StringLookup.GetString(-1128114761), new TextValue(StringLookup.GetString(-1128115105))),
                new NamedValue(StringLookup.GetString(-1128115080), new TextValue(StringLookup.GetString(-1128115098))),
                new NamedValue(StringLookup.GetString(-1128115191), new TextValue(StringLookup.GetString(-1128115151)))
            }).Freeze();

        /// <summary>
        /// Numbers are width then height in thousandths of a millimetre, so 841000 x 1189000 is 841
        /// x 1189 mm. Each smaller A size halves the longer side and rounds down: 1189 / 2 = 594.5,
        /// which gives the 594 mm width of A1.
        /// </summary>
        public static PaperSize A0 = new PaperSize(StringLookup.GetString(-1127414262), 841000, 1189000).Freeze();
        public static PaperSize A1 = new PaperSize(StringLookup.GetString(-1127414246), 594000, 841000).Freeze();
        /// <summary>
        /// Declaration order is not size order. A10 sits between A1 and A2, and because static
        /// fields initialize in textual order, it is constructed before A2.
        /// </summary>
        public static PaperSize A10 = new PaperSize(StringLookup.GetString(-1127413859), 26000, 37000).Freeze();
        public static PaperSize A2 = new PaperSize(StringLookup.GetString(-1127414214), 420000, 594000).Freeze();
        public static PaperSize A3 = new PaperSize(StringLookup.GetString(-1127414703), 297000, 420000).Freeze();
        /// <summary>
        /// Landscape variants repeat a portrait size with the two numbers swapped, here turning the
        /// 297000 x 420000 of A3 into 420000 x 297000.
        /// </summary>
        public static PaperSize A3Landscape = new PaperSize(StringLookup.GetString(-1128114998), 420000, 297000).Freeze();
        public static PaperSize Paper322000x445000 = new PaperSize(StringLookup.GetString(-1127414104), 322000, 445000).Freeze();
        public static PaperSize A4 = new PaperSize(StringLookup.GetString(-1127414719), 210000, 297000).Freeze();
        public static PaperSize A4Landscape = new PaperSize(StringLookup.GetString(-1128114955), 297000, 210000).Freeze();
        public static PaperSize Paper235500x322300 = new PaperSize(StringLookup.GetString(-1127414230), 235500, 322300).Freeze();
        public static PaperSize A5 = new PaperSize(StringLookup.GetString(-1127414671), 148000, 210000).Freeze();
        public static PaperSize A5Landscape = new PaperSize(StringLookup.GetString(-1128115044), 210000, 148000).Freeze();
        public static PaperSize Paper174000x235000 = new PaperSize(StringLookup.GetString(-1127413981), 174000, 235000).Freeze();
        public static PaperSize A6 = new PaperSize(StringLookup.GetString(-1127414166), 105000, 148000).Freeze();
        public static PaperSize A6Landscape = new PaperSize(StringLookup.GetString(-1128115065), 148000, 105000).Freeze();
        public static PaperSize A7 = new PaperSize(StringLookup.GetString(-1127414041), 74000, 105000).Freeze();
        public static PaperSize A8 = new PaperSize(StringLookup.GetString(-1127414025), 52000, 74000).Freeze();
        public static PaperSize A9 = new PaperSize(StringLookup.GetString(-1127413878), 37000, 52000).Freeze();
        /// <summary>
        /// The B sizes start at 1000 x 1414 mm. B4 and B4Alt below carry identical numbers and
        /// differ only in their looked-up name, so a size comparison cannot tell them apart.
        /// </summary>
        public static PaperSize B0 = new PaperSize(StringLookup.GetString(-1127414182), 1000000, 1414000).Freeze();
        public static PaperSize B1 = new PaperSize(StringLookup.GetString(-1127413846), 707000, 1000000).Freeze();
        public static PaperSize B10 = new PaperSize(StringLookup.GetString(-1127413812), 31000, 44000).Freeze();
        public static PaperSize B2 = new PaperSize(StringLookup.GetString(-1127414150), 500000, 707000).Freeze();
        public static PaperSize B3 = new PaperSize(StringLookup.GetString(-1127414198), 353000, 500000).Freeze();
        public static PaperSize B4 = new PaperSize(StringLookup.GetString(-1127414687), 250000, 353000).Freeze();
        public static PaperSize B4Alt = new PaperSize(StringLookup.GetString(-1127414144), 250000, 353000).Freeze();
        public static PaperSize B5 = new PaperSize(StringLookup.GetString(-1127414767), 176000, 250000).Freeze();
        public static PaperSize Paper201000x276000 = new PaperSize(StringLookup.GetString(-1127414121), 201000, 276000).Freeze();
        public static PaperSize B7 = new PaperSize(StringLookup.GetString(-1127413830), 88000, 125000).Freeze();
        public static PaperSize B8 = new PaperSize(StringLookup.GetString(-1127413779), 62000, 88000).Freeze();
        public static PaperSize B9 = new PaperSize(StringLookup.GetString(-1127413763), 44000, 62000).Freeze();
        /// <summary>
        /// The C sizes start at 917 x 1297 mm. C3 through C6 each have an Alt twin with the same
        /// numbers under a different name.
        /// </summary>
        public static PaperSize C0 = new PaperSize(StringLookup.GetString(-1127415354), 917000, 1297000).Freeze();
        public static PaperSize C1 = new PaperSize(StringLookup.GetString(-1127415338), 648000, 917000).Freeze();
        public static PaperSize C10 = new PaperSize(StringLookup.GetString(-1127415447), 28000, 40000).Freeze();
        public static PaperSize C2 = new PaperSize(StringLookup.GetString(-1127415322), 458000, 648000).Freeze();
        public static PaperSize C3 = new PaperSize(StringLookup.GetString(-1127415306), 324000, 458000).Freeze();
        public static PaperSize C3Alt = new PaperSize(StringLookup.GetString(-1128115026), 324000, 458000).Freeze();
        public static PaperSize C4 = new PaperSize(StringLookup.GetString(-1127415514), 229000, 324000).Freeze();
        public static PaperSize C4Alt = new PaperSize(StringLookup.GetString(-1128114346), 229000, 324000).Freeze();
        public static PaperSize C5 = new PaperSize(StringLookup.GetString(-1127415498), 162000, 229000).Freeze();
        public static PaperSize C5Alt = new PaperSize(StringLookup.GetString(-1128114306), 162000, 229000).Freeze();
        public static PaperSize C6 = new PaperSize(StringLookup.GetString(-1127414073), 114000, 162000).Freeze();
        public static PaperSize C6Alt = new PaperSize(StringLookup.GetString(-1128114330), 114000, 162000).Freeze();
        public static PaperSize Paper114000x229000 = new PaperSize(StringLookup.GetString(-1127415467), 114000, 229000).Freeze();
        public static PaperSize C7 = new PaperSize(StringLookup.GetString(-1127414057), 81000, 114000).Freeze();
        public static PaperSize C8 = new PaperSize(StringLookup.GetString(-1127415546), 57000, 81000).Freeze();
        public static PaperSize C9 = new PaperSize(StringLookup.GetString(-1127415530), 40000, 57000).Freeze();
        public static PaperSize Paper110000x220000 = new PaperSize(StringLookup.GetString(-1127413957), 110000, 220000).Freeze();
        public static PaperSize Paper220000x110000 = new PaperSize(StringLookup.GetString(-1128114418), 220000, 110000).Freeze();
        public static PaperSize Paper320000x450000 = new PaperSize(StringLookup.GetString(-1127415429), 320000, 450000).Freeze();
        public static PaperSize Paper200000x296000 = new PaperSize(StringLookup.GetString(-1127411857), 200000, 296000).Freeze();
        /// <summary>
        /// This 1030 x 1456 mm sheet heads a run in which each next entry halves the longer side:
        /// 1456 / 2 = 728 gives 728 x 1030 mm, and the run continues down to 45 x 64 mm.
        /// </summary>
        public static PaperSize Paper1030000x1456000 = new PaperSize(StringLookup.GetString(-1127412174), 1030000, 1456000).Freeze();
        public static PaperSize Paper728000x1030000 = new PaperSize(StringLookup.GetString(-1127412190), 728000, 1030000).Freeze();
        public static PaperSize Paper32000x45000 = new PaperSize(StringLookup.GetString(-1127412155), 32000, 45000).Freeze();
        public static PaperSize Paper515000x728000 = new PaperSize(StringLookup.GetString(-1127412206), 515000, 728000).Freeze();
        public static PaperSize Paper364000x515000 = new PaperSize(StringLookup.GetString(-1127412222), 364000, 515000).Freeze();
        public static PaperSize Paper257000x364000 = new PaperSize(StringLookup.GetString(-1127411982), 257000, 364000).Freeze();
        public static PaperSize Paper364000x257000 = new PaperSize(StringLookup.GetString(-1128114383), 364000, 257000).Freeze();
        public static PaperSize Paper182000x257000 = new PaperSize(StringLookup.GetString(-1127411998), 182000, 257000).Freeze();
        public static PaperSize Paper257000x182000 = new PaperSize(StringLookup.GetString(-1128114216), 257000, 182000).Freeze();
        public static PaperSize Paper128000x182000 = new PaperSize(StringLookup.GetString(-1127412014), 128000, 182000).Freeze();
        public static PaperSize Paper182000x128000 = new PaperSize(StringLookup.GetString(-1128114237), 182000, 128000).Freeze();
        public static PaperSize Paper91000x128000 = new PaperSize(StringLookup.GetString(-1127412030), 91000, 128000).Freeze();
        public static PaperSize Paper64000x91000 = new PaperSize(StringLookup.GetString(-1127412110), 64000, 91000).Freeze();
        public static PaperSize Paper45000x64000 = new PaperSize(StringLookup.GetString(-1127412126), 45000, 64000).Freeze();
        public static PaperSize Paper120000x235000 = new PaperSize(StringLookup.GetString(-1127411780), 120000, 235000).Freeze();
        public static PaperSize Paper235000x120000 = new PaperSize(StringLookup.GetString(-1128114198), 235000, 120000).Freeze();
        public static PaperSize Paper90000x205000 = new PaperSize(StringLookup.GetString(-1127411722), 90000, 205000).Freeze();
        public static PaperSize Paper205000x90000 = new PaperSize(StringLookup.GetString(-1128114298), 205000, 90000).Freeze();
        public static PaperSize Paper100000x148000 = new PaperSize(StringLookup.GetString(-1127412595), 100000, 148000).Freeze();
        public static PaperSize Paper148000x100000 = new PaperSize(StringLookup.GetString(-1128114270), 148000, 100000).Freeze();
        public static PaperSize Paper240000x332000 = new PaperSize(StringLookup.GetString(-1127411755), 240000, 332000).Freeze();
        public static PaperSize Paper332000x240000 = new PaperSize(StringLookup.GetString(-1128114561), 332000, 240000).Freeze();
        public static PaperSize Paper216000x277000 = new PaperSize(StringLookup.GetString(-1127411813), 216000, 277000).Freeze();
        public static PaperSize Paper277000x216000 = new PaperSize(StringLookup.GetString(-1128114661), 277000, 216000).Freeze();
        public static PaperSize Paper105000x235000 = new PaperSize(StringLookup.GetString(-1127411919), 105000, 235000).Freeze();
        /// <summary>
        /// 254000 x 279400 is 254 x 279.4 mm, or 10 x 11 in, because one inch is 25400 units here.
        /// </summary>
        public static PaperSize Paper254000x279400 = new PaperSize(StringLookup.GetString(-1127415662), 254000, 279400).Freeze();
        public static PaperSize Paper254000x355600 = new PaperSize(StringLookup.GetString(-1127413936), 254000, 355600).Freeze();
        /// <summary>
        /// These entries are inch-based sheets, width then height, for example 279.4 x 431.8 mm,
        /// which is 11 x 17 in.
        /// </summary>
        public static PaperSize Paper2794000x431800 = new PaperSize(StringLookup.GetString(-1127414553), 279400, 431800).Freeze();
        /// <summary>
        /// 228600 x 279400 is 9 x 11 in, since 228600 / 25400 = 9 and 279400 / 25400 = 11.
        /// </summary>
        public static PaperSize Paper2286000x279400 = new PaperSize(StringLookup.GetString(-1127414839), 228600, 279400).Freeze();
        public static PaperSize Paper2286000x304800 = new PaperSize(StringLookup.GetString(-1127415266), 228600, 304800).Freeze();
        /// <summary>
        /// These four rows are 12 x 18, 18 x 24, 24 x 36 and 36 x 48 in, and each long side becomes
        /// the next row's short side.
        /// </summary>
        public static PaperSize Paper3048000x457200 = new PaperSize(StringLookup.GetString(-1127412393), 304800, 457200).Freeze();
        public static PaperSize Paper4572000x609600 = new PaperSize(StringLookup.GetString(-1127412372), 457200, 609600).Freeze();
        public static PaperSize Paper6096000x914400 = new PaperSize(StringLookup.GetString(-1127414876), 609600, 914400).Freeze();
        public static PaperSize Paper9144000x1219200 = new PaperSize(StringLookup.GetString(-1127412262), 914400, 1219200).Freeze();
        /// <summary>
        /// These three rows are 17 x 22, 22 x 34 and 34 x 44 in, again with each long side becoming
        /// the next short side.
        /// </summary>
        public static PaperSize Paper431800x558800 = new PaperSize(StringLookup.GetString(-1127415004), 431800, 558800).Freeze();
        public static PaperSize Paper5588000x863600 = new PaperSize(StringLookup.GetString(-1127415696), 558800, 863600).Freeze();
        public static PaperSize Paper8636000x1117600 = new PaperSize(StringLookup.GetString(-1127412237), 863600, 1117600).Freeze();
        public static PaperSize Paper184150x266700 = new PaperSize(StringLookup.GetString(-1127414752), 184150, 266700).Freeze();
        /// <summary>
        /// Folio, the row after it, Legal and Letter all share the 215900 width, which is 8.5 in.
        /// Their heights are 13, 12, 14 and 11 in, for example 330200 / 25400 = 13.
        /// </summary>
        public static PaperSize Folio = new PaperSize(StringLookup.GetString(-1127412475), 215900, 330200).Freeze();
        public static PaperSize Paper215900x304800 = new PaperSize(StringLookup.GetString(-1127414896), 215900, 304800).Freeze();
        public static PaperSize Legal = new PaperSize(StringLookup.GetString(-1127414645), 215900, 355600).Freeze();
        public static PaperSize Paper241300x381000 = new PaperSize(StringLookup.GetString(-1128114633), 241300, 381000).Freeze();
        public static PaperSize Letter = new PaperSize(StringLookup.GetString(-1127414609), 215900, 279400).Freeze();
        /// <summary>
        /// Swaps the two numbers of Letter. LetterAlt, further down, has exactly the portrait
        /// numbers of Letter under another name.
        /// </summary>
        public static PaperSize LetterLandscape = new PaperSize(StringLookup.GetString(-1128114476), 279400, 215900).Freeze();
        public static PaperSize Paper241300x304800 = new PaperSize(StringLookup.GetString(-1127415726), 241300, 304800).Freeze();
        /// <summary>
        /// 322326 / 25400 = 12.69, so this sheet is 8.5 in wide and 12.69 in tall.
        /// </summary>
        public static PaperSize Paper215900x32232600 = new PaperSize(StringLookup.GetString(-1127415060), 215900, 322326).Freeze();
        public static PaperSize Paper98425x177800 = new PaperSize(StringLookup.GetString(-1127415560), 98425, 177800).Freeze();
        public static PaperSize LetterAlt = new PaperSize(StringLookup.GetString(-1128114448), 215900, 279400).Freeze();
        /// <summary>
        /// 104775 x 241300 is 4.125 x 9.5 in, and the next entry swaps the two numbers.
        /// </summary>
        public static PaperSize Paper104775x241300 = new PaperSize(StringLookup.GetString(-1127414926), 104775, 241300).Freeze();
        public static PaperSize Paper241300x104775 = new PaperSize(StringLookup.GetString(-1128114537), 241300, 104775).Freeze();
        /// <summary>
        /// Shares the 98425 width, 3.875 in, of the entry two above.
        /// </summary>
        public static PaperSize Paper98452x225425 = new PaperSize(StringLookup.GetString(-1127415241), 98425, 225425).Freeze();
        /// <summary>
        /// 114300 x 263525 is 4.5 x 10.375 in. The next two rows are 4.75 x 11 in and 5 x 11.5 in.
        /// </summary>
        public static PaperSize Paper114300x263525 = new PaperSize(StringLookup.GetString(-1127415027), 114300, 263525).Freeze();
        public static PaperSize Paper120650x279400 = new PaperSize(StringLookup.GetString(-1127415787), 120650, 279400).Freeze();
        public static PaperSize Paper127000x292100 = new PaperSize(StringLookup.GetString(-1127415402), 127000, 292100).Freeze();
        /// <summary>
        /// This row is 3.625 x 6.5 in. After it the rows return to whole millimetres, starting with
        /// 215 x 275 mm.
        /// </summary>
        public static PaperSize Paper92075x165100 = new PaperSize(StringLookup.GetString(-1127415626), 92075, 165100).Freeze();
        public static PaperSize Paper215000x275000 = new PaperSize(StringLookup.GetString(-1127414959), 215000, 275000).Freeze();
        public static PaperSize Paper139700x215900 = new PaperSize(StringLookup.GetString(-1127413989), 139700, 215900).Freeze();
        public static PaperSize Paper227000x356000 = new PaperSize(StringLookup.GetString(-1127415171), 227000, 356000).Freeze();
        public static PaperSize Paper305000x487000 = new PaperSize(StringLookup.GetString(-1127415375), 305000, 487000).Freeze();
        public static PaperSize Paper279400x431800 = new PaperSize(StringLookup.GetString(-1128114519), 279400, 431800).Freeze();
        public static PaperSize Paper296926x457200 = new PaperSize(StringLookup.GetString(-1127415087), 296926, 457200).Freeze();
        public static PaperSize Paper210000x330000 = new PaperSize(StringLookup.GetString(-1127412035), 210000, 330000).Freeze();
        public static PaperSize Paper329000x483000 = new PaperSize(StringLookup.GetString(-1127413402), 329000, 483000).Freeze();
        public static PaperSize Paper215900x330200 = new PaperSize(StringLookup.GetString(-1127414592), 215900, 330200).Freeze();
        /// <summary>
        /// Width equals height at 220 x 220 mm, so swapping the two numbers gives the same pair.
        /// </summary>
        public static PaperSize Paper220000x220000 = new PaperSize(StringLookup.GetString(-1127413430), 220000, 220000).Freeze();
        public static PaperSize Paper110000x230000 = new PaperSize(StringLookup.GetString(-1127413494), 110000, 230000).Freeze();
        public static PaperSize Paper102000x165000 = new PaperSize(StringLookup.GetString(-1127412637), 102000, 165000).Freeze();
        public static PaperSize Paper165000x102000 = new PaperSize(StringLookup.GetString(-1128115893), 165000, 102000).Freeze();
        public static PaperSize Paper324000x458000 = new PaperSize(StringLookup.GetString(-1128115859), 324000, 458000).Freeze();
        public static PaperSize Paper458000x324000 = new PaperSize(StringLookup.GetString(-1128115947), 458000, 324000).Freeze();
        public static PaperSize Paper146000x215000 = new PaperSize(StringLookup.GetString(-1127412726), 146000, 215000).Freeze();
        public static PaperSize Paper215000x146000 = new PaperSize(StringLookup.GetString(-1128115916), 215000, 146000).Freeze();
        public static PaperSize Paper102000x176000 = new PaperSize(StringLookup.GetString(-1127412332), 102000, 176000).Freeze();
        public static PaperSize Paper176000x102000 = new PaperSize(StringLookup.GetString(-1128115748), 176000, 102000).Freeze();
        public static PaperSize Paper97000x151000 = new PaperSize(StringLookup.GetString(-1127412697), 97000, 151000).Freeze();
        public static PaperSize Paper151000x97000 = new PaperSize(StringLookup.GetString(-1128115714), 151000, 97000).Freeze();
        /// <summary>
        /// Has the same numbers as Paper97000x151000 two lines up and differs only in the looked-up
        /// name. Likewise, the two Alt entries below repeat the 110 x 220 mm pair declared earlier.
        /// </summary>
        public static PaperSize Paper97000x151000Alt = new PaperSize(StringLookup.GetString(-1127412677), 97000, 151000).Freeze();
        public static PaperSize Paper125000x176000 = new PaperSize(StringLookup.GetString(-1127412524), 125000, 176000).Freeze();
        public static PaperSize Paper176000x125000 = new PaperSize(StringLookup.GetString(-1128115738), 176000, 125000).Freeze();
        public static PaperSize Paper110000x208000 = new PaperSize(StringLookup.GetString(-1127412616), 110000, 208000).Freeze();
        public static PaperSize Paper208000x110000 = new PaperSize(StringLookup.GetString(-1128115832), 208000, 110000).Freeze();
        public static PaperSize Paper110000x220000Alt = new PaperSize(StringLookup.GetString(-1127414727), 110000, 220000).Freeze();
        public static PaperSize Paper220000x110000Alt = new PaperSize(StringLookup.GetString(-1128115798), 220000, 110000).Freeze();
        public static PaperSize Paper120000x230000 = new PaperSize(StringLookup.GetString(-1127412655), 120000, 230000).Freeze();
        public static PaperSize Paper230000x120000 = new PaperSize(StringLookup.GetString(-1128116148), 230000, 120000).Freeze();
        public static PaperSize Paper160000x230000 = new PaperSize(StringLookup.GetString(-1127412289), 160000, 230000).Freeze();
        public static PaperSize Paper230000x160000 = new PaperSize(StringLookup.GetString(-1128116114), 230000, 160000).Freeze();
        public static PaperSize Paper120000x309000 = new PaperSize(StringLookup.GetString(-1127412314), 120000, 309000).Freeze();
        public static PaperSize Paper309000x120000 = new PaperSize(StringLookup.GetString(-1128116208), 309000, 120000).Freeze();
        public static PaperSize Paper229000x324000 = new PaperSize(StringLookup.GetString(-1128116174), 229000, 324000).Freeze();
        public static PaperSize Paper324000x229000 = new PaperSize(StringLookup.GetString(-1128116003), 324000, 229000).Freeze();
        /// <summary>
        /// This run uses the single-number constructor, so only one length is given, for example
        /// 152400 = 6 in and 1371600 = 54 in. That constructor decides how the other dimension is
        /// treated.
        /// </summary>
        public static PaperSize Paper152400 = new PaperSize(StringLookup.GetString(-1128115969), 152400).Freeze();
        public static PaperSize Paper202300 = new PaperSize(StringLookup.GetString(-1128115992), 203200).Freeze();
        public static PaperSize Paper304800 = new PaperSize(StringLookup.GetString(-1128116075), 304800).Freeze();
        public static PaperSize Paper381000 = new PaperSize(StringLookup.GetString(-1128116034), 381000).Freeze();
        public static PaperSize Paper457200 = new PaperSize(StringLookup.GetString(-1128116053), 457200).Freeze();
        public static PaperSize Paper558800 = new PaperSize(StringLookup.GetString(-1128115372), 558800).Freeze();
        public static PaperSize Paper609600 = new PaperSize(StringLookup.GetString(-1128115391), 609600).Freeze();
        public static PaperSize Paper762000 = new PaperSize(StringLookup.GetString(-1128115350), 762000).Freeze();
        public static PaperSize Paper914400 = new PaperSize(StringLookup.GetString(-1128115433), 914400).Freeze();
        public static PaperSize Paper1371600 = new PaperSize(StringLookup.GetString(-1128115456), 1371600).Freeze();
        /// <summary>
        /// 200 x 148 mm, declared landscape first, with the swapped portrait form on the next line.
        /// </summary>
        public static PaperSize Paper200000x148000 = new PaperSize(StringLookup.GetString(-1127412561), 200000, 148000).Freeze();
        public static PaperSize Paper148000x200000 = new PaperSize(StringLookup.GetString(-1128115411), 148000, 200000).Freeze();
        public static PaperSize Paper89000x127000 = new PaperSize(StringLookup.GetString(-1127412481), 89000, 127000).Freeze();
        public static PaperSize Paper127000x178000 = new PaperSize(StringLookup.GetString(-1127411962), 127000, 178000).Freeze();
        public static PaperSize Paper120000x176000 = new PaperSize(StringLookup.GetString(-1127411893), 120000, 176000).Freeze();
        public static PaperSize Paper114000x162000Alt = new PaperSize(StringLookup.GetString(-1128115264), 114000, 162000).Freeze();
        public static PaperSize Paper98000x148000 = new PaperSize(StringLookup.GetString(-1127412503), 98000, 148000).Freeze();
        public static PaperSize Paper235000x105000 = new PaperSize(StringLookup.GetString(-1128115228), 235000, 105000).Freeze();
        public static PaperSize Paper98000x190000 = new PaperSize(StringLookup.GetString(-1127411807), 98000, 190000).Freeze();
        public static PaperSize Paper190000x98000 = new PaperSize(StringLookup.GetString(-1128115325), 190000, 98000).Freeze();
        /// <summary>
        /// 101600 x 152400 is 4 x 6 in, and the next row is 4 x 8 in.
        /// </summary>
        public static PaperSize Paper101600x152400 = new PaperSize(StringLookup.GetString(-1127415764), 101600, 152400).Freeze();
        public static PaperSize Paper101600x203200 = new PaperSize(StringLookup.GetString(-1127415598), 101600, 203200).Freeze();
        /// <summary>
        /// 127000 x 177800 is 5 x 7 in. It is close to, but not equal to, the 127 x 178 mm row
        /// above it, so a tolerant comparison may treat the two as one size.
        /// </summary>
        public static PaperSize Paper127000x177800 = new PaperSize(StringLookup.GetString(-1127415119), 127000, 177800).Freeze();
        public static PaperSize Paper203200x254000 = new PaperSize(StringLookup.GetString(-1127413900), 203200, 254000).Freeze();
        public static PaperSize Paper254000x304800 = new PaperSize(StringLookup.GetString(-1127414804), 254000, 304800).Freeze();
        public static PaperSize Paper355600x431800 = new PaperSize(StringLookup.GetString(-1127415155), 355600, 431800).Freeze();
        /// <summary>
        /// The catalog ends with two small sheets, 55 x 91 mm and 54 x 86 mm.
        /// </summary>
        public static PaperSize Paper55000x91000 = new PaperSize(StringLookup.GetString(-1127412078), 55000, 91000).Freeze();
        public static PaperSize Paper54000x86000 = new PaperSize(StringLookup.GetString(-1127412063), 54000, 86000).Freeze();

        /// <summary>
        /// FindNearest passes this as the third argument to SizeMath.AreClose. It is a double,
        /// while System.Drawing.Size holds integer width and height, and AreClose decides how the
        /// value bounds the difference.
        /// </summary>
        private static readonly double sizeTolerance = 2000d;

        /// <summary>
        /// Applies the given rules to this paper size.
        /// </summary>
        /// <param name="a">The rules to apply.</param>
        /// <returns>This paper size.</returns>
        public PaperSize ApplyRules(PaperRule[] a)
        {
            // Hands the rules to SetProperties unchanged. Any change lands on the instance this is
            // called on, so calling it on one of the shared static fields affects every holder of
            // that reference.
            this.SetProperties(a);

            // Returning this lets calls chain, as in
            // Letter.Copy().ApplyRules(rules).WithSecondaryValue(1).
            return this;
        }

        /// <summary>
        /// Sets the first property of this paper size to an integer value.
        /// </summary>
        /// <param name="value">The value to set.</param>
        /// <returns>This paper size.</returns>
        public PaperSize WithPrimaryValue(Int32 value)
        {
            // Writes one entry under the same lookup as the first key in propKeys, holding an
            // IntegerValue with an empty argument array. AutoSize stores a TextValue under that
            // same key, so both value kinds can appear under it.
            this.SetProperties(new PropertyEntry[] { new NamedValue(StringLookup.GetString(-1127412887), new IntegerValue(value), Array.Empty<ValueArgument>()) });

            return this;
        }

        /// <summary>
        /// Sets the second property of this paper size to an integer value.
        /// </summary>
        /// <param name="value">The value to set.</param>
        /// <returns>This paper size.</returns>
        public PaperSize WithSecondaryValue(Int32 value)
        {
            // Mirrors WithPrimaryValue but uses the second lookup in propKeys. Each setter passes
            // a one-element array, so setting both values takes two separate SetProperties calls.
            this.SetProperties(new PropertyEntry[] { new NamedValue(StringLookup.GetString(-1127412932), new IntegerValue(value), Array.Empty<ValueArgument>()) });

            return this;
        }

        /// <summary>
        /// Walks dicDefaultSize and returns the first size whose stored Size is accepted by
        /// AreClose within sizeTolerance. The result is therefore the first acceptable match in
        /// enumeration order, not necessarily the closest one.
        /// </summary>
        internal static PaperSize FindNearest(Size size)
        {
            foreach (KeyValuePair<PaperSize, Size> pair in dicDefaultSize)
            {
                // If several stored sizes lie within tolerance of the input, such as twins with
                // identical numbers or 127 x 178 mm next to 5 x 7 in, dictionary order decides
                // which one is returned.
                if (SizeMath.AreClose(pair.Value, size, sizeTolerance))
                    return pair.Key;
            }

            // Reached when nothing matches, including when the dictionary is empty, so the loop
            // result is never null and callers get AutoSize instead.
            return AutoSize;
        }

        internal static PaperSize FindByName(string name)
        {
            // TryGetValue leaves the result null on a miss, so unknown names return null. A null
            // name makes the dictionary throw ArgumentNullException.
            return dicByKey.TryGetValue(name, out PaperSize paper) ? paper : null;
        }

        public PaperSize Copy()
        {
            // new always creates a separate object, so later ApplyRules or With calls on the copy
            // act on it rather than on the original. The copy constructor decides how much of the
            // original's state carries over.
            PaperSize paper = new PaperSize(this);

            return paper;
        }
    }
}
