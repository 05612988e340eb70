/*
 * Defines a catalogue of paper sizes as static PaperSize fields, each built and then passed
 * through Seal. Most get a name and two dimension values, the Roll entries get a single value, and
 * Unknown and Letter get named child nodes instead. Two static dictionaries, one keyed by name and
 * one by PaperSize, back the lookups. FromName does an exact name lookup and returns null on a
 * miss, while FindClosest scans stored sizes against a fixed tolerance and falls back to Unknown.
 * WithOptions, ForMillimetres and ForInches add child nodes to the instance they are called on and
 * return it for chaining, and Copy builds a separate instance from an existing one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Registry of named page sizes.
/// </summary>
internal sealed partial class PageSizeRegistry : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
    /// <summary>
    /// A named page size. Dimensions are given in micrometres.
    /// </summary>
    public sealed partial class PaperSize : EnumBase, IPageSize, Element3, INamed3
    {
        /// <summary>
        /// Holds the two keys GetChildNames reports. They are decoded from the same two ids that
        /// ForMillimetres and ForInches use for the NodeGroup3 they add, and that Unknown uses for
        /// its two children, so these places have to change together.
        /// </summary>
        private static string[] childNames = new string[] { StringDecoder2.GetString(1580242819), StringDecoder2.GetString(1580242868) };

        /// <summary>
        /// Name index read by FromName. It is created with the default string comparer, so lookups
        /// are ordinal and case-sensitive. It is declared above every entry because C# runs static
        /// field initializers in textual order, so it already exists while each PaperSize below is
        /// being constructed.
        /// </summary>
        private static Dictionary<string, PaperSize> sizesByName = new Dictionary<string, PaperSize>();

        /// <summary>
        /// Index scanned by FindClosest, keyed by PaperSize instance. Several entries share
        /// identical pairs (B4 and B4Envelope are both 250000 by 353000), so the same Size value
        /// can appear under more than one key. Which key a scan meets first follows the
        /// dictionary's enumeration order. Like the name index, it is initialized before any entry
        /// below.
        /// </summary>
        private static Dictionary<PaperSize, Size> sizes = new Dictionary<PaperSize, Size>();

        /// <summary>
        /// Fallback returned by FindClosest when nothing matches. Unlike the numeric entries, it is
        /// built from a name plus two NodeGroup3 children wrapping XmlWrapper values, keyed by the
        /// same two ids as childNames, rather than from a pair of dimensions.
        /// </summary>
        public static PaperSize Unknown = (PaperSize)new PaperSize(StringDecoder2.GetString(1580242013), new ErrorDetail[] { new NodeGroup3(StringDecoder2.GetString(1580242819), new XmlWrapper(StringDecoder2.GetString(1581252093))), new NodeGroup3(StringDecoder2.GetString(1580242868), new XmlWrapper(StringDecoder2.GetString(1581251995))) }).Seal();
        /// <summary>
        /// Built like Unknown from named child nodes, but with five NodeGroup3 children whose keys
        /// are different ids from childNames. It is a separate object from UsLetter, which carries
        /// the numeric pair 215900 by 279400.
        /// </summary>
        public static PaperSize Letter = (PaperSize)new PaperSize(StringDecoder2.GetString(1581252016), new ErrorDetail[] { new NodeGroup3(StringDecoder2.GetString(1581251668), new XmlWrapper(StringDecoder2.GetString(1581251681))), new NodeGroup3(StringDecoder2.GetString(1581251585), new XmlWrapper(StringDecoder2.GetString(1581251624))), new NodeGroup3(StringDecoder2.GetString(1581251782), new XmlWrapper(StringDecoder2.GetString(1581251822))), new NodeGroup3(StringDecoder2.GetString(1581251717), new XmlWrapper(StringDecoder2.GetString(1581251735))), new NodeGroup3(StringDecoder2.GetString(1581251764), new XmlWrapper(StringDecoder2.GetString(1581252444))) }).Seal();
        /// <summary>
        /// Each entry is constructed, sealed and cast back to PaperSize. If Seal returned any other
        /// type, the cast would throw during type initialization and the whole class would become
        /// unusable. In the A series, each size's smaller value becomes the next size's larger
        /// value: A0 is 841000 by 1189000 and A1 is 594000 by 841000.
        /// </summary>
        public static PaperSize A0 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237478), 841000, 1189000).Seal();
        public static PaperSize A1 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237462), 594000, 841000).Seal();
        /// <summary>
        /// Field order is not size order. A10, at 26000 by 37000, is declared between A1 and A2, so
        /// nothing may rank sizes by their declaration position.
        /// </summary>
        public static PaperSize A10 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237335), 26000, 37000).Seal();
        public static PaperSize A2 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237494), 420000, 594000).Seal();
        public static PaperSize A3 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237035), 297000, 420000).Seal();
        /// <summary>
        /// Landscape entries swap the portrait pair: A3 is 297000 by 420000 and A3Landscape is
        /// 420000 by 297000. The two are distinct entries with distinct pairs, so each needs its
        /// own line here.
        /// </summary>
        public static PaperSize A3Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581252475), 420000, 297000).Seal();
        /// <summary>
        /// The Extra sizes are not a fixed offset from their base. A3Extra adds 25000 to both A3
        /// values, A4Extra adds 25500 and 25300 to A4, and A5Extra adds 26000 and 25000 to A5.
        /// </summary>
        public static PaperSize A3Extra = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240320), 322000, 445000).Seal();
        public static PaperSize A4 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237051), 210000, 297000).Seal();
        public static PaperSize A4Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581252352), 297000, 210000).Seal();
        public static PaperSize A4Extra = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240198), 235500, 322300).Seal();
        public static PaperSize A5 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580236939), 148000, 210000).Seal();
        public static PaperSize A5Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581252393), 210000, 148000).Seal();
        public static PaperSize A5Extra = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237401), 174000, 235000).Seal();
        public static PaperSize A6 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237446), 105000, 148000).Seal();
        public static PaperSize A6Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581252406), 148000, 105000).Seal();
        public static PaperSize A7 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240157), 74000, 105000).Seal();
        public static PaperSize A8 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240141), 52000, 74000).Seal();
        public static PaperSize A9 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237350), 37000, 52000).Seal();
        /// <summary>
        /// B0 is 1000000 by 1414000. The largest value in the table, 1456000 for JisB0, is still
        /// far inside int range.
        /// </summary>
        public static PaperSize B0 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237526), 1000000, 1414000).Seal();
        public static PaperSize B1 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237510), 707000, 1000000).Seal();
        public static PaperSize B10 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237412), 31000, 44000).Seal();
        public static PaperSize B2 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237558), 500000, 707000).Seal();
        public static PaperSize B3 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237542), 353000, 500000).Seal();
        public static PaperSize B4 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580236955), 250000, 353000).Seal();
        /// <summary>
        /// Same pair as B4, 250000 by 353000. If both are in the size index, FindClosest returns
        /// whichever it enumerates first for an input near either one.
        /// </summary>
        public static PaperSize B4Envelope = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240184), 250000, 353000).Seal();
        public static PaperSize B5 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580236971), 176000, 250000).Seal();
        public static PaperSize B5Extra = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240173), 201000, 276000).Seal();
        public static PaperSize B7 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237366), 88000, 125000).Seal();
        public static PaperSize B8 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237319), 62000, 88000).Seal();
        public static PaperSize B9 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237431), 44000, 62000).Seal();
        /// <summary>
        /// C values fall between A and B of the same number. For example, C4 at 229000 by 324000
        /// lies between A4 at 210000 by 297000 and B4 at 250000 by 353000.
        /// </summary>
        public static PaperSize C0 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239970), 917000, 1297000).Seal();
        public static PaperSize C1 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239954), 648000, 917000).Seal();
        public static PaperSize C10 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240259), 28000, 40000).Seal();
        public static PaperSize C2 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239874), 458000, 648000).Seal();
        public static PaperSize C3 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239986), 324000, 458000).Seal();
        /// <summary>
        /// Same pair as C3 and EnvelopePrc10, 324000 by 458000. Likewise C4, C4Envelope and
        /// EnvelopePrc9 all share 229000 by 324000.
        /// </summary>
        public static PaperSize C3Envelope = (PaperSize)new PaperSize(StringDecoder2.GetString(1581252575), 324000, 458000).Seal();
        public static PaperSize C4 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239938), 229000, 324000).Seal();
        public static PaperSize C4Envelope = (PaperSize)new PaperSize(StringDecoder2.GetString(1581252583), 229000, 324000).Seal();
        public static PaperSize C5 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240306), 162000, 229000).Seal();
        public static PaperSize C5Envelope = (PaperSize)new PaperSize(StringDecoder2.GetString(1581252495), 162000, 229000).Seal();
        public static PaperSize C6 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240253), 114000, 162000).Seal();
        /// <summary>
        /// C6, C6Envelope and SizeC6 all carry 114000 by 162000.
        /// </summary>
        public static PaperSize C6Envelope = (PaperSize)new PaperSize(StringDecoder2.GetString(1581252503), 114000, 162000).Seal();
        /// <summary>
        /// Combines the C6 short value 114000 with the C5 long value 229000, so it shares one value
        /// with each of them.
        /// </summary>
        public static PaperSize C65 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240367), 114000, 229000).Seal();
        public static PaperSize C7 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240237), 81000, 114000).Seal();
        public static PaperSize C8 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240290), 57000, 81000).Seal();
        public static PaperSize C9 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240274), 40000, 57000).Seal();
        /// <summary>
        /// Same pair as EnvelopePrc5, 110000 by 220000, and DLLandscape matches
        /// EnvelopePrc5Landscape. These pairs therefore overlap in FindClosest as well.
        /// </summary>
        public static PaperSize DL = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237745), 110000, 220000).Seal();
        public static PaperSize DLLandscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581252543), 220000, 110000).Seal();
        public static PaperSize SRA3 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240369), 320000, 450000).Seal();
        /// <summary>
        /// At 200000 by 296000 this differs from A4 by 10000 in the first value and 1000 in the
        /// second. The first gap is five times SizeTolerance.
        /// </summary>
        public static PaperSize Size200x296 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239749), 200000, 296000).Seal();
        /// <summary>
        /// The JIS B series is slightly larger than B. For example, JisB4 is 257000 by 364000
        /// against B4 at 250000 by 353000.
        /// </summary>
        public static PaperSize JisB0 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580242254), 1030000, 1456000).Seal();
        public static PaperSize JisB1 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580242270), 728000, 1030000).Seal();
        /// <summary>
        /// At the small end the JIS and B series nearly meet. JisB10, 32000 by 45000, differs from
        /// B10, 31000 by 44000, by only 1000 in each value, half of SizeTolerance.
        /// </summary>
        public static PaperSize JisB10 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239615), 32000, 45000).Seal();
        public static PaperSize JisB2 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239534), 515000, 728000).Seal();
        public static PaperSize JisB3 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239550), 364000, 515000).Seal();
        public static PaperSize JisB4 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580242190), 257000, 364000).Seal();
        public static PaperSize JisB4Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581252188), 364000, 257000).Seal();
        public static PaperSize JisB5 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580242206), 182000, 257000).Seal();
        public static PaperSize JisB5Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581252197), 257000, 182000).Seal();
        public static PaperSize JisB6 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580242286), 128000, 182000).Seal();
        public static PaperSize JisB6Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581252210), 182000, 128000).Seal();
        public static PaperSize JisB7 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580242302), 91000, 128000).Seal();
        public static PaperSize JisB8 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239502), 64000, 91000).Seal();
        public static PaperSize JisB9 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239518), 45000, 64000).Seal();
        /// <summary>
        /// Each of these Japanese envelope entries is followed by a Landscape entry with the pair
        /// swapped, for example 120000 by 235000 and then 235000 by 120000.
        /// </summary>
        public static PaperSize EnvelopeChou3 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239412), 120000, 235000).Seal();
        public static PaperSize EnvelopeChou3Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581252123), 235000, 120000).Seal();
        public static PaperSize EnvelopeChou4 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239474), 90000, 205000).Seal();
        public static PaperSize EnvelopeChou4Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581252151), 205000, 90000).Seal();
        public static PaperSize JapanesePostcard = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239655), 100000, 148000).Seal();
        public static PaperSize JapanesePostcardLandscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581252307), 148000, 100000).Seal();
        public static PaperSize EnvelopeKaku2 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239471), 240000, 332000).Seal();
        public static PaperSize EnvelopeKaku2Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581252238), 332000, 240000).Seal();
        public static PaperSize EnvelopeKaku3 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239377), 216000, 277000).Seal();
        public static PaperSize EnvelopeKaku3Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581252266), 277000, 216000).Seal();
        public static PaperSize EnvelopeYou4 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239435), 105000, 235000).Seal();
        /// <summary>
        /// Inch-based entries are multiples of 25400 micrometres per inch: 254000 = 10 x 25400 and
        /// 279400 = 11 x 25400.
        /// </summary>
        public static PaperSize Size10x11 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240686), 254000, 279400).Seal();
        public static PaperSize Size10x14 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237800), 254000, 355600).Seal();
        public static PaperSize Size11x17 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237597), 279400, 431800).Seal();
        public static PaperSize Size9x11 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240483), 228600, 279400).Seal();
        public static PaperSize ArchA = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240538), 228600, 304800).Seal();
        public static PaperSize ArchB = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239341), 304800, 457200).Seal();
        public static PaperSize ArchC = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239236), 457200, 609600).Seal();
        public static PaperSize ArchD = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240604), 609600, 914400).Seal();
        public static PaperSize ArchE = (PaperSize)new PaperSize(StringDecoder2.GetString(1580238934), 914400, 1219200).Seal();
        public static PaperSize AnsiC = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240476), 431800, 558800).Seal();
        public static PaperSize AnsiD = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240008), 558800, 863600).Seal();
        public static PaperSize AnsiE = (PaperSize)new PaperSize(StringDecoder2.GetString(1580238857), 863600, 1117600).Seal();
        /// <summary>
        /// Fractional inch values also land on whole micrometres: 184150 = 7.25 x 25400 and 266700
        /// = 10.5 x 25400.
        /// </summary>
        public static PaperSize Executive = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237656), 184150, 266700).Seal();
        public static PaperSize Folio = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239295), 215900, 330200).Seal();
        public static PaperSize StandardFanfold = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240424), 215900, 304800).Seal();
        public static PaperSize Legal = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237601), 215900, 355600).Seal();
        public static PaperSize LegalExtra = (PaperSize)new PaperSize(StringDecoder2.GetString(1581250886), 241300, 381000).Seal();
        /// <summary>
        /// LetterSmall repeats this exact pair. Quarto, at 215000 by 275000, is 900 and 4400 away
        /// from it.
        /// </summary>
        public static PaperSize UsLetter = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237765), 215900, 279400).Seal();
        public static PaperSize UsLetterLandscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581250913), 279400, 215900).Seal();
        public static PaperSize LetterExtra = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240110), 241300, 304800).Seal();
        public static PaperSize LetterPlus = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239108), 215900, 322326).Seal();
        /// <summary>
        /// The name uses rounded millimetres while the values are inch multiples: 98425 = 3.875 x
        /// 25400 and 177800 = 7 x 25400.
        /// </summary>
        public static PaperSize Size98x178 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240752), 98425, 177800).Seal();
        public static PaperSize LetterSmall = (PaperSize)new PaperSize(StringDecoder2.GetString(1581250845), 215900, 279400).Seal();
        public static PaperSize Envelope10 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240782), 104775, 241300).Seal();
        public static PaperSize Envelope10Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581250854), 241300, 104775).Seal();
        public static PaperSize Envelope9 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239181), 98425, 225425).Seal();
        public static PaperSize Envelope11 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240807), 114300, 263525).Seal();
        public static PaperSize Envelope12 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240047), 120650, 279400).Seal();
        public static PaperSize Envelope14 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239890), 127000, 292100).Seal();
        public static PaperSize EnvelopePersonal = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240690), 92075, 165100).Seal();
        public static PaperSize Quarto = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240875), 215000, 275000).Seal();
        public static PaperSize Statement = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237713), 139700, 215900).Seal();
        public static PaperSize SuperA = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240631), 227000, 356000).Seal();
        public static PaperSize SuperB = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240075), 305000, 487000).Seal();
        /// <summary>
        /// Same pair as Size11x17, 279400 by 431800.
        /// </summary>
        public static PaperSize Tabloid = (PaperSize)new PaperSize(StringDecoder2.GetString(1581251028), 279400, 431800).Seal();
        public static PaperSize TabloidExtra = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239211), 296926, 457200).Seal();
        public static PaperSize A4Plus = (PaperSize)new PaperSize(StringDecoder2.GetString(1580242231), 210000, 330000).Seal();
        public static PaperSize A3Plus = (PaperSize)new PaperSize(StringDecoder2.GetString(1580242306), 329000, 483000).Seal();
        /// <summary>
        /// Same pair as Folio, 215900 by 330200.
        /// </summary>
        public static PaperSize LegalFanfold = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237688), 215900, 330200).Seal();
        /// <summary>
        /// Square at 220000 by 220000, so swapping the pair changes nothing, and it is the one
        /// envelope here with equal values.
        /// </summary>
        public static PaperSize EnvelopeInvite = (PaperSize)new PaperSize(StringDecoder2.GetString(1580242406), 220000, 220000).Seal();
        public static PaperSize EnvelopeItaly = (PaperSize)new PaperSize(StringDecoder2.GetString(1580242342), 110000, 230000).Seal();
        public static PaperSize EnvelopePrc1 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239001), 102000, 165000).Seal();
        public static PaperSize EnvelopePrc1Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581251066), 165000, 102000).Seal();
        public static PaperSize EnvelopePrc10 = (PaperSize)new PaperSize(StringDecoder2.GetString(1581250968), 324000, 458000).Seal();
        public static PaperSize EnvelopePrc10Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581250976), 458000, 324000).Seal();
        public static PaperSize Prc16K = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239014), 146000, 215000).Seal();
        public static PaperSize Prc16KLandscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581250625), 215000, 146000).Seal();
        public static PaperSize EnvelopePrc2 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580238892), 102000, 176000).Seal();
        public static PaperSize EnvelopePrc2Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581250665), 176000, 102000).Seal();
        public static PaperSize Prc32K = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239709), 97000, 151000).Seal();
        public static PaperSize Prc32KLandscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581250575), 151000, 97000).Seal();
        /// <summary>
        /// Identical pair to Prc32K, 97000 by 151000.
        /// </summary>
        public static PaperSize Prc32KBig = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239025), 97000, 151000).Seal();
        public static PaperSize EnvelopePrc3 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239724), 125000, 176000).Seal();
        public static PaperSize EnvelopePrc3Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581250583), 176000, 125000).Seal();
        public static PaperSize EnvelopePrc4 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239088), 110000, 208000).Seal();
        public static PaperSize EnvelopePrc4Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581250613), 208000, 110000).Seal();
        public static PaperSize EnvelopePrc5 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580236979), 110000, 220000).Seal();
        public static PaperSize EnvelopePrc5Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581250779), 220000, 110000).Seal();
        public static PaperSize EnvelopePrc6 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239083), 120000, 230000).Seal();
        public static PaperSize EnvelopePrc6Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581250809), 230000, 120000).Seal();
        public static PaperSize EnvelopePrc7 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580238901), 160000, 230000).Seal();
        public static PaperSize EnvelopePrc7Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581250719), 230000, 160000).Seal();
        public static PaperSize EnvelopePrc8 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239042), 120000, 309000).Seal();
        public static PaperSize EnvelopePrc8Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581250749), 309000, 120000).Seal();
        public static PaperSize EnvelopePrc9 = (PaperSize)new PaperSize(StringDecoder2.GetString(1581251395), 229000, 324000).Seal();
        public static PaperSize EnvelopePrc9Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581251432), 324000, 229000).Seal();
        /// <summary>
        /// Roll entries use a one-value constructor overload. Each value is the inch figure in the
        /// name times 25400, for example 152400 = 6 x 25400, up to Roll54In at 1371600 = 54 x
        /// 25400.
        /// </summary>
        public static PaperSize Roll6In = (PaperSize)new PaperSize(StringDecoder2.GetString(1581251342), 152400).Seal();
        public static PaperSize Roll8In = (PaperSize)new PaperSize(StringDecoder2.GetString(1581251349), 203200).Seal();
        public static PaperSize Roll12In = (PaperSize)new PaperSize(StringDecoder2.GetString(1581251360), 304800).Seal();
        public static PaperSize Roll15In = (PaperSize)new PaperSize(StringDecoder2.GetString(1581251535), 381000).Seal();
        public static PaperSize Roll18In = (PaperSize)new PaperSize(StringDecoder2.GetString(1581251546), 457200).Seal();
        public static PaperSize Roll22In = (PaperSize)new PaperSize(StringDecoder2.GetString(1581251553), 558800).Seal();
        public static PaperSize Roll24In = (PaperSize)new PaperSize(StringDecoder2.GetString(1581251468), 609600).Seal();
        public static PaperSize Roll30In = (PaperSize)new PaperSize(StringDecoder2.GetString(1581251483), 762000).Seal();
        public static PaperSize Roll36In = (PaperSize)new PaperSize(StringDecoder2.GetString(1581251494), 914400).Seal();
        public static PaperSize Roll54In = (PaperSize)new PaperSize(StringDecoder2.GetString(1581251149), 1371600).Seal();
        /// <summary>
        /// Unlike the other plain entries, this one has the larger value first, 200000 by 148000,
        /// and its Portrait variant holds the swapped pair.
        /// </summary>
        public static PaperSize DoublePostcard = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239813), 200000, 148000).Seal();
        public static PaperSize DoublePostcardPortrait = (PaperSize)new PaperSize(StringDecoder2.GetString(1581251160), 148000, 200000).Seal();
        public static PaperSize PhotoL = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239733), 89000, 127000).Seal();
        /// <summary>
        /// Photo2L, 127000 by 178000, and Photo5x7, 127000 by 177800, differ only by 200 in the
        /// second value, a tenth of SizeTolerance.
        /// </summary>
        public static PaperSize Photo2L = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239778), 127000, 178000).Seal();
        public static PaperSize Size120x176 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239841), 120000, 176000).Seal();
        public static PaperSize SizeC6 = (PaperSize)new PaperSize(StringDecoder2.GetString(1581251085), 114000, 162000).Seal();
        public static PaperSize Size98x148 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239619), 98000, 148000).Seal();
        public static PaperSize EnvelopeYou4Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581251089), 235000, 105000).Seal();
        public static PaperSize Size98x190 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239579), 98000, 190000).Seal();
        public static PaperSize Size98x190Landscape = (PaperSize)new PaperSize(StringDecoder2.GetString(1581251122), 190000, 98000).Seal();
        public static PaperSize Photo4x6 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240708), 101600, 152400).Seal();
        public static PaperSize Photo4x8 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240750), 101600, 203200).Seal();
        public static PaperSize Photo5x7 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239307), 127000, 177800).Seal();
        public static PaperSize Photo8x10 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580237708), 203200, 254000).Seal();
        public static PaperSize Photo10x12 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580240388), 254000, 304800).Seal();
        public static PaperSize Photo14x17 = (PaperSize)new PaperSize(StringDecoder2.GetString(1580239143), 355600, 431800).Seal();
        /// <summary>
        /// BusinessCard, 55000 by 91000, and CreditCard, 54000 by 86000, differ by 1000 and 5000.
        /// The second gap is larger than SizeTolerance.
        /// </summary>
        public static PaperSize BusinessCard = (PaperSize)new PaperSize(StringDecoder2.GetString(1580242222), 55000, 91000).Seal();
        public static PaperSize CreditCard = (PaperSize)new PaperSize(StringDecoder2.GetString(1580242395), 54000, 86000).Seal();

        /// <summary>
        /// Tolerance passed to UtilityHelpers.SizesApproximatelyEqual, in the same units as the
        /// entry values, so at their micrometre scale 2000 is 2 mm. Because it is declared after
        /// every entry, it is initialized after them. FindClosest only reads it once the type is
        /// initialized, so that order does not affect it.
        /// </summary>
        private static readonly double SizeTolerance = 2000d;

        /// <summary>
        /// Adds the given options to this size.
        /// </summary>
        public PaperSize WithOptions(PageSizeOption[] options)
        {
            // The options become children of this very instance, and no copy is taken. To start
            // from a shared static entry, call Copy first.
            AddChildren(options);
            // Returning the receiver allows chaining, for example
            // size.Copy().ForMillimetres(5).ForInches(1).
            return this;
        }

        public PaperSize ForMillimetres(int value)
        {
            // Adds one NodeGroup3 keyed by the first childNames id, wrapping the value in
            // IndexedItem8 with an empty argument array. Each call adds one more child through
            // AddChildren.
            AddChildren(new ErrorDetail[] { new NodeGroup3(StringDecoder2.GetString(1580242819), new IndexedItem8(value), Array.Empty<Argument>()) });
            return this;
        }

        public PaperSize ForInches(int value)
        {
            // Mirrors ForMillimetres but uses the second childNames id. The two methods differ
            // only in that key.
            AddChildren(new ErrorDetail[] { new NodeGroup3(StringDecoder2.GetString(1580242868), new IndexedItem8(value), Array.Empty<Argument>()) });
            return this;
        }

        /// <summary>
        /// Returns the registered size that matches the given size within the tolerance, or <see cref="Unknown"/>.
        /// </summary>
        internal static PaperSize FindClosest(Size size)
        {
            // Walks the entries in the dictionary's enumeration order and stops at the first one
            // the helper accepts, so the result is a match within tolerance, not the nearest.
            // Duplicated pairs such as C3, C3Envelope and EnvelopePrc10 resolve to whichever is
            // met first.
            foreach (KeyValuePair<PaperSize, Size> entry in sizes)
            {
                // The stored Size goes first, the query second and SizeTolerance third. The
                // helper's own rule decides what counts as a match.
                if (UtilityHelpers.SizesApproximatelyEqual(entry.Value, size, SizeTolerance))
                {
                    return entry.Key;
                }
            }
            // Reached when the dictionary is empty or no entry is accepted. Callers get Unknown
            // here rather than null, unlike FromName.
            return Unknown;
        }

        /// <summary>
        /// Returns the size registered under the given name, or null.
        /// </summary>
        internal static PaperSize FromName(string name)
        {
            // Needs an exact key match, with no trimming or case folding. A null name makes
            // TryGetValue throw ArgumentNullException.
            if (!sizesByName.TryGetValue(name, out PaperSize paperSize))
            {
                // Callers must check for null, whereas FindClosest falls back to Unknown instead.
                return null;
            }
            return paperSize;
        }

        public PaperSize Copy()
        {
            // The result is a different object from the receiver, and what it takes over from the
            // receiver is decided by that constructor.
            return new PaperSize(this);
        }

        internal override string[] GetChildNames()
        {
            // Returns the shared static array itself, not a copy. Callers must not write into it,
            // or every instance would report the changed names.
            return childNames;
        }
    }
}
