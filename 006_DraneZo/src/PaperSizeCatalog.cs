/*
 * Defines a fixed catalog of named paper sizes as shared static PaperSize instances. Most are
 * built from a width and height in thousandths of a millimetre, roll entries from one value, and
 * Letter and Custom from keyed ValueRule lists instead. Each preset is finished with eivj and cast
 * back to PaperSize, and C# runs these static initializers top to bottom. SetWidth, SetHeight and
 * WithDefinitions feed values through eivi and return the same instance for chaining, while Clone
 * gives a separate instance to change. FromSize maps a System.Drawing.Size back to a preset by
 * scanning KnownSizes with SizeTolerance, falling back to Letter.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed partial class PaperSizeCatalog : IDescriptor, IBindable, IIdentified, IComparableValue, ILookupItem, IEntryProvider
{
    public sealed partial class PaperSize : OptionBase, PaperSizeCatalog.IPaperSizeOwner, IProjectable, IComparableValue
    {
        /// <summary>
        /// Holds the two keys that SetWidth and SetHeight use, in that order, and that Letter's
        /// rules are keyed by; it is declared before every preset, so it is assigned before any of
        /// them is built.
        /// </summary>
        private static string[] PropertyNames = new string[] { StringResolver.cndg(105470811), StringResolver.cndg(105470862) };

        /// <summary>
        /// FromSize scans this table in dictionary order. Several presets share identical
        /// dimensions, for example UsLetter and Note, or Tabloid and Standard11x17, so a Size
        /// matching both resolves to whichever entry the enumeration reaches first.
        /// </summary>
        private static Dictionary<PaperSize, Size> KnownSizes = new Dictionary<PaperSize, Size>();

        /// <summary>
        /// Letter takes its width and height from two ValueRules keyed like PropertyNames, each
        /// pointing at a ValueReference rather than a literal number; it is also what FromSize
        /// returns when nothing matches.
        /// </summary>
        public static PaperSize Letter = (PaperSize)new PaperSize(StringResolver.cndg(105470437), new IValueSource[] { new ValueRule(StringResolver.cndg(105470811), new ValueReference(StringResolver.cndg(105269881))), new ValueRule(StringResolver.cndg(105470862), new ValueReference(StringResolver.cndg(105269927))) }).eivj();

        /// <summary>
        /// Custom carries five ValueRules whose keys differ from the two in PropertyNames, and it
        /// has no literal dimensions.
        /// </summary>
        public static PaperSize Custom = (PaperSize)new PaperSize(StringResolver.cndg(105269902), new IValueSource[] { new ValueRule(StringResolver.cndg(105269986), new ValueReference(StringResolver.cndg(105270013))), new ValueRule(StringResolver.cndg(105269981), new ValueReference(StringResolver.cndg(105270582))), new ValueRule(StringResolver.cndg(105270556), new ValueReference(StringResolver.cndg(105270644))), new ValueRule(StringResolver.cndg(105270609), new ValueReference(StringResolver.cndg(105270691))), new ValueRule(StringResolver.cndg(105270658), new ValueReference(StringResolver.cndg(105270682))) }).eivj();

        /// <summary>
        /// The numbers are width then height in thousandths of a millimetre, so 841000 × 1189000 is
        /// 841 mm × 1189 mm; each next A size halves the longer side, rounded down to a whole
        /// millimetre, e.g. A1 is 594000 × 841000.
        /// </summary>
        public static PaperSize A0 = (PaperSize)new PaperSize(StringResolver.cndg(105426616), 841000, 1189000).eivj();

        public static PaperSize A1 = (PaperSize)new PaperSize(StringResolver.cndg(105426600), 594000, 841000).eivj();

        public static PaperSize A10 = (PaperSize)new PaperSize(StringResolver.cndg(105426479), 26000, 37000).eivj();

        public static PaperSize A2 = (PaperSize)new PaperSize(StringResolver.cndg(105426568), 420000, 594000).eivj();

        public static PaperSize A3 = (PaperSize)new PaperSize(StringResolver.cndg(105426035), 297000, 420000).eivj();

        /// <summary>
        /// Each name ending in Landscape repeats its portrait partner's pair in swapped order; here
        /// A3's 297000 × 420000 becomes 420000 × 297000.
        /// </summary>
        public static PaperSize A3Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105270727), 420000, 297000).eivj();

        public static PaperSize A3Extra = (PaperSize)new PaperSize(StringResolver.cndg(105468186), 322000, 445000).eivj();

        public static PaperSize A4 = (PaperSize)new PaperSize(StringResolver.cndg(105425987), 210000, 297000).eivj();

        public static PaperSize A4Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105270750), 297000, 210000).eivj();

        /// <summary>
        /// 235500 × 322300 is 235.5 mm × 322.3 mm, so values are not limited to whole millimetres.
        /// </summary>
        public static PaperSize A4Extra = (PaperSize)new PaperSize(StringResolver.cndg(105426584), 235500, 322300).eivj();

        public static PaperSize A5 = (PaperSize)new PaperSize(StringResolver.cndg(105426003), 148000, 210000).eivj();

        public static PaperSize A5Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105270325), 210000, 148000).eivj();

        public static PaperSize A5Extra = (PaperSize)new PaperSize(StringResolver.cndg(105426913), 174000, 235000).eivj();

        public static PaperSize A6 = (PaperSize)new PaperSize(StringResolver.cndg(105426520), 105000, 148000).eivj();

        public static PaperSize A6Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105270284), 148000, 105000).eivj();

        public static PaperSize A7 = (PaperSize)new PaperSize(StringResolver.cndg(105468197), 74000, 105000).eivj();

        public static PaperSize A8 = (PaperSize)new PaperSize(StringResolver.cndg(105426645), 52000, 74000).eivj();

        public static PaperSize A9 = (PaperSize)new PaperSize(StringResolver.cndg(105426488), 37000, 52000).eivj();

        public static PaperSize B0 = (PaperSize)new PaperSize(StringResolver.cndg(105426536), 1000000, 1414000).eivj();

        public static PaperSize B1 = (PaperSize)new PaperSize(StringResolver.cndg(105426456), 707000, 1000000).eivj();

        public static PaperSize B10 = (PaperSize)new PaperSize(StringResolver.cndg(105426942), 31000, 44000).eivj();

        public static PaperSize B2 = (PaperSize)new PaperSize(StringResolver.cndg(105426504), 500000, 707000).eivj();

        public static PaperSize B3 = (PaperSize)new PaperSize(StringResolver.cndg(105426552), 353000, 500000).eivj();

        public static PaperSize B4 = (PaperSize)new PaperSize(StringResolver.cndg(105426083), 250000, 353000).eivj();

        /// <summary>
        /// B4Envelope has the same dimensions as B4, so size alone cannot tell the two apart.
        /// </summary>
        public static PaperSize B4Envelope = (PaperSize)new PaperSize(StringResolver.cndg(105468162), 250000, 353000).eivj();

        public static PaperSize B5 = (PaperSize)new PaperSize(StringResolver.cndg(105426099), 176000, 250000).eivj();

        public static PaperSize B5Extra = (PaperSize)new PaperSize(StringResolver.cndg(105468213), 201000, 276000).eivj();

        public static PaperSize B7 = (PaperSize)new PaperSize(StringResolver.cndg(105426440), 88000, 125000).eivj();

        public static PaperSize B8 = (PaperSize)new PaperSize(StringResolver.cndg(105426911), 62000, 88000).eivj();

        public static PaperSize B9 = (PaperSize)new PaperSize(StringResolver.cndg(105426895), 44000, 62000).eivj();

        /// <summary>
        /// The C series lies between A and B; for example, C4's 229000 × 324000 exceeds A4's 210000
        /// × 297000 by 19000 and 27000.
        /// </summary>
        public static PaperSize C0 = (PaperSize)new PaperSize(StringResolver.cndg(105468356), 917000, 1297000).eivj();

        public static PaperSize C1 = (PaperSize)new PaperSize(StringResolver.cndg(105468404), 648000, 917000).eivj();

        public static PaperSize C10 = (PaperSize)new PaperSize(StringResolver.cndg(105468251), 28000, 40000).eivj();

        public static PaperSize C2 = (PaperSize)new PaperSize(StringResolver.cndg(105467940), 458000, 648000).eivj();

        public static PaperSize C3 = (PaperSize)new PaperSize(StringResolver.cndg(105468372), 324000, 458000).eivj();

        /// <summary>
        /// C3Envelope, and PrcEnvelope10 further down, repeat C3's 324000 × 458000; in the same
        /// way, C4Envelope and PrcEnvelope9 repeat C4, and C5Envelope and C6Envelope repeat C5 and
        /// C6.
        /// </summary>
        public static PaperSize C3Envelope = (PaperSize)new PaperSize(StringResolver.cndg(105270299), 324000, 458000).eivj();

        public static PaperSize C4 = (PaperSize)new PaperSize(StringResolver.cndg(105468388), 229000, 324000).eivj();

        public static PaperSize C4Envelope = (PaperSize)new PaperSize(StringResolver.cndg(105270387), 229000, 324000).eivj();

        public static PaperSize C5 = (PaperSize)new PaperSize(StringResolver.cndg(105468308), 162000, 229000).eivj();

        public static PaperSize C5Envelope = (PaperSize)new PaperSize(StringResolver.cndg(105270347), 162000, 229000).eivj();

        public static PaperSize C6 = (PaperSize)new PaperSize(StringResolver.cndg(105426629), 114000, 162000).eivj();

        public static PaperSize C6Envelope = (PaperSize)new PaperSize(StringResolver.cndg(105270435), 114000, 162000).eivj();

        /// <summary>
        /// Pairs C6's short side, 114000, with C5's long side, 229000.
        /// </summary>
        public static PaperSize C65Envelope = (PaperSize)new PaperSize(StringResolver.cndg(105468279), 114000, 229000).eivj();

        public static PaperSize C7 = (PaperSize)new PaperSize(StringResolver.cndg(105426677), 81000, 114000).eivj();

        public static PaperSize C8 = (PaperSize)new PaperSize(StringResolver.cndg(105468292), 57000, 81000).eivj();

        public static PaperSize C9 = (PaperSize)new PaperSize(StringResolver.cndg(105468340), 40000, 57000).eivj();

        /// <summary>
        /// PrcEnvelope5 repeats DLEnvelope's 110000 × 220000.
        /// </summary>
        public static PaperSize DLEnvelope = (PaperSize)new PaperSize(StringResolver.cndg(105426825), 110000, 220000).eivj();

        public static PaperSize DLEnvelopeLandscape = (PaperSize)new PaperSize(StringResolver.cndg(105270459), 220000, 110000).eivj();

        public static PaperSize SRA3 = (PaperSize)new PaperSize(StringResolver.cndg(105468233), 320000, 450000).eivj();

        /// <summary>
        /// Named by its own millimetre dimensions, 200 × 296, like the Size entries further down;
        /// of those, Size114x162 repeats C6's 114000 × 162000.
        /// </summary>
        public static PaperSize Size200x296 = (PaperSize)new PaperSize(StringResolver.cndg(105469789), 200000, 296000).eivj();

        /// <summary>
        /// JIS B sizes differ from the B series above: JisB0 is 1030000 × 1456000 against B0's
        /// 1000000 × 1414000, and no JisB entry equals a B entry.
        /// </summary>
        public static PaperSize JisB0 = (PaperSize)new PaperSize(StringResolver.cndg(105469584), 1030000, 1456000).eivj();

        public static PaperSize JisB1 = (PaperSize)new PaperSize(StringResolver.cndg(105469664), 728000, 1030000).eivj();

        public static PaperSize JisB10 = (PaperSize)new PaperSize(StringResolver.cndg(105469511), 32000, 45000).eivj();

        public static PaperSize JisB2 = (PaperSize)new PaperSize(StringResolver.cndg(105469616), 515000, 728000).eivj();

        public static PaperSize JisB3 = (PaperSize)new PaperSize(StringResolver.cndg(105469568), 364000, 515000).eivj();

        public static PaperSize JisB4 = (PaperSize)new PaperSize(StringResolver.cndg(105469648), 257000, 364000).eivj();

        public static PaperSize JisB4Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105270426), 364000, 257000).eivj();

        public static PaperSize JisB5 = (PaperSize)new PaperSize(StringResolver.cndg(105470240), 182000, 257000).eivj();

        public static PaperSize JisB5Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105270513), 257000, 182000).eivj();

        public static PaperSize JisB6 = (PaperSize)new PaperSize(StringResolver.cndg(105469680), 128000, 182000).eivj();

        public static PaperSize JisB6Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105270472), 182000, 128000).eivj();

        public static PaperSize JisB7 = (PaperSize)new PaperSize(StringResolver.cndg(105469632), 91000, 128000).eivj();

        public static PaperSize JisB8 = (PaperSize)new PaperSize(StringResolver.cndg(105469520), 64000, 91000).eivj();

        public static PaperSize JisB9 = (PaperSize)new PaperSize(StringResolver.cndg(105469600), 45000, 64000).eivj();

        public static PaperSize JapaneseEnvelopeChou3 = (PaperSize)new PaperSize(StringResolver.cndg(105469454), 120000, 235000).eivj();

        public static PaperSize JapaneseEnvelopeChou3Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105271079), 235000, 120000).eivj();

        public static PaperSize JapaneseEnvelopeChou4 = (PaperSize)new PaperSize(StringResolver.cndg(105469908), 90000, 205000).eivj();

        public static PaperSize JapaneseEnvelopeChou4Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105271043), 205000, 90000).eivj();

        public static PaperSize JapanesePostcard = (PaperSize)new PaperSize(StringResolver.cndg(105469759), 100000, 148000).eivj();

        public static PaperSize JapanesePostcardLandscape = (PaperSize)new PaperSize(StringResolver.cndg(105271151), 148000, 100000).eivj();

        public static PaperSize JapaneseEnvelopeKaku2 = (PaperSize)new PaperSize(StringResolver.cndg(105469943), 240000, 332000).eivj();

        public static PaperSize JapaneseEnvelopeKaku2Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105271124), 332000, 240000).eivj();

        public static PaperSize JapaneseEnvelopeKaku3 = (PaperSize)new PaperSize(StringResolver.cndg(105469481), 216000, 277000).eivj();

        public static PaperSize JapaneseEnvelopeKaku3Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105271216), 277000, 216000).eivj();

        public static PaperSize JapaneseEnvelopeYou4 = (PaperSize)new PaperSize(StringResolver.cndg(105469843), 105000, 235000).eivj();

        /// <summary>
        /// Inch-named sizes use 25400 per inch, so 10 × 25400 = 254000 and 11 × 25400 = 279400;
        /// Standard10x14's 355600 is 14 × 25400.
        /// </summary>
        public static PaperSize Standard10x11 = (PaperSize)new PaperSize(StringResolver.cndg(105468720), 254000, 279400).eivj();

        public static PaperSize Standard10x14 = (PaperSize)new PaperSize(StringResolver.cndg(105426802), 254000, 355600).eivj();

        /// <summary>
        /// The width 279400 is what an 11 inch side takes in this unit (11 ×
        /// 25400), while the height 431800 is 17 × 25400; Standard9x11, 9x12, 12x18, 18x24, 24x36,
        /// 36x48, 22x34 and 34x44 follow the same rule.
        /// </summary>
        public static PaperSize Standard11x17 = (PaperSize)new PaperSize(StringResolver.cndg(105426725), 279400, 431800).eivj();

        public static PaperSize Standard9x11 = (PaperSize)new PaperSize(StringResolver.cndg(105468923), 228600, 279400).eivj();

        public static PaperSize Standard9x12 = (PaperSize)new PaperSize(StringResolver.cndg(105468588), 228600, 304800).eivj();

        public static PaperSize Standard12x18 = (PaperSize)new PaperSize(StringResolver.cndg(105469301), 304800, 457200).eivj();

        public static PaperSize Standard18x24 = (PaperSize)new PaperSize(StringResolver.cndg(105469278), 457200, 609600).eivj();

        public static PaperSize Standard24x36 = (PaperSize)new PaperSize(StringResolver.cndg(105468518), 609600, 914400).eivj();

        public static PaperSize Standard36x48 = (PaperSize)new PaperSize(StringResolver.cndg(105469416), 914400, 1219200).eivj();

        public static PaperSize Standard17x22 = (PaperSize)new PaperSize(StringResolver.cndg(105468902), 431800, 558800).eivj();

        public static PaperSize Standard22x34 = (PaperSize)new PaperSize(StringResolver.cndg(105467986), 558800, 863600).eivj();

        public static PaperSize Standard34x44 = (PaperSize)new PaperSize(StringResolver.cndg(105469393), 863600, 1117600).eivj();

        /// <summary>
        /// 184150 × 266700 is 7.25 × 25400 by 10.5 × 25400, so fractional inches convert to exact
        /// whole units.
        /// </summary>
        public static PaperSize Executive = (PaperSize)new PaperSize(StringResolver.cndg(105426146), 184150, 266700).eivj();

        /// <summary>
        /// Folio and GermanLegalFanfold both hold 215900 × 330200, which is 8.5 × 13 inches.
        /// </summary>
        public static PaperSize Folio = (PaperSize)new PaperSize(StringResolver.cndg(105469319), 215900, 330200).eivj();

        public static PaperSize GermanStandardFanfold = (PaperSize)new PaperSize(StringResolver.cndg(105468466), 215900, 304800).eivj();

        public static PaperSize Legal = (PaperSize)new PaperSize(StringResolver.cndg(105426745), 215900, 355600).eivj();

        public static PaperSize LegalExtra = (PaperSize)new PaperSize(StringResolver.cndg(105271196), 241300, 381000).eivj();

        /// <summary>
        /// UsLetter and Note share 215900 × 279400, 8.5 × 11 inches; Letter is defined separately,
        /// through keyed rules rather than these numbers.
        /// </summary>
        public static PaperSize UsLetter = (PaperSize)new PaperSize(StringResolver.cndg(105426717), 215900, 279400).eivj();

        public static PaperSize UsLetterLandscape = (PaperSize)new PaperSize(StringResolver.cndg(105271293), 279400, 215900).eivj();

        public static PaperSize LetterExtra = (PaperSize)new PaperSize(StringResolver.cndg(105468016), 241300, 304800).eivj();

        /// <summary>
        /// The height 322326 is 12.69 × 25400.
        /// </summary>
        public static PaperSize LetterPlus = (PaperSize)new PaperSize(StringResolver.cndg(105468638), 215900, 322326).eivj();

        /// <summary>
        /// 98425 is 3.875 × 25400 and 177800 is 7 × 25400.
        /// </summary>
        public static PaperSize MonarchEnvelope = (PaperSize)new PaperSize(StringResolver.cndg(105468106), 98425, 177800).eivj();

        public static PaperSize Note = (PaperSize)new PaperSize(StringResolver.cndg(105271257), 215900, 279400).eivj();

        /// <summary>
        /// 104775 × 241300 is 4.125 × 9.5 inches; envelopes 9, 11, 12 and 14 below are also exact
        /// inch conversions, e.g. Number14's 127000 × 292100 is 5 × 11.5 inches.
        /// </summary>
        public static PaperSize Number10Envelope = (PaperSize)new PaperSize(StringResolver.cndg(105468752), 104775, 241300).eivj();

        public static PaperSize Number10EnvelopeLandscape = (PaperSize)new PaperSize(StringResolver.cndg(105270844), 241300, 104775).eivj();

        /// <summary>
        /// The width 98425 is the same as MonarchEnvelope's 98425.
        /// </summary>
        public static PaperSize Number9Envelope = (PaperSize)new PaperSize(StringResolver.cndg(105468565), 98425, 225425).eivj();

        public static PaperSize Number11Envelope = (PaperSize)new PaperSize(StringResolver.cndg(105468863), 114300, 263525).eivj();

        public static PaperSize Number12Envelope = (PaperSize)new PaperSize(StringResolver.cndg(105468087), 120650, 279400).eivj();

        public static PaperSize Number14Envelope = (PaperSize)new PaperSize(StringResolver.cndg(105467956), 127000, 292100).eivj();

        public static PaperSize PersonalEnvelope = (PaperSize)new PaperSize(StringResolver.cndg(105468692), 92075, 165100).eivj();

        /// <summary>
        /// Quarto uses whole millimetres, 215 × 275, rather than an inch conversion.
        /// </summary>
        public static PaperSize Quarto = (PaperSize)new PaperSize(StringResolver.cndg(105468787), 215000, 275000).eivj();

        public static PaperSize Statement = (PaperSize)new PaperSize(StringResolver.cndg(105426857), 139700, 215900).eivj();

        public static PaperSize SuperA = (PaperSize)new PaperSize(StringResolver.cndg(105468495), 227000, 356000).eivj();

        public static PaperSize SuperB = (PaperSize)new PaperSize(StringResolver.cndg(105467923), 305000, 487000).eivj();

        /// <summary>
        /// Tabloid has the same 279400 × 431800 as Standard11x17.
        /// </summary>
        public static PaperSize Tabloid = (PaperSize)new PaperSize(StringResolver.cndg(105270882), 279400, 431800).eivj();

        /// <summary>
        /// 296926 is 11.69 × 25400, a rounded inch figure of the same kind as LetterPlus's height,
        /// and 457200 is 18 inches.
        /// </summary>
        public static PaperSize TabloidExtra = (PaperSize)new PaperSize(StringResolver.cndg(105468659), 296926, 457200).eivj();

        public static PaperSize Size210x330 = (PaperSize)new PaperSize(StringResolver.cndg(105470223), 210000, 330000).eivj();

        public static PaperSize A3Plus = (PaperSize)new PaperSize(StringResolver.cndg(105470372), 329000, 483000).eivj();

        public static PaperSize GermanLegalFanfold = (PaperSize)new PaperSize(StringResolver.cndg(105426114), 215900, 330200).eivj();

        /// <summary>
        /// Square, with 220000 on both sides, so swapping the pair would give the same size.
        /// </summary>
        public static PaperSize InviteEnvelope = (PaperSize)new PaperSize(StringResolver.cndg(105470328), 220000, 220000).eivj();

        public static PaperSize ItalyEnvelope = (PaperSize)new PaperSize(StringResolver.cndg(105470392), 110000, 230000).eivj();

        public static PaperSize PrcEnvelope1 = (PaperSize)new PaperSize(StringResolver.cndg(105469089), 102000, 165000).eivj();

        public static PaperSize PrcEnvelope1Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105270848), 165000, 102000).eivj();

        public static PaperSize PrcEnvelope10 = (PaperSize)new PaperSize(StringResolver.cndg(105270950), 324000, 458000).eivj();

        public static PaperSize PrcEnvelope10Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105270974), 458000, 324000).eivj();

        public static PaperSize Prc16K = (PaperSize)new PaperSize(StringResolver.cndg(105469112), 146000, 215000).eivj();

        public static PaperSize Prc16KLandscape = (PaperSize)new PaperSize(StringResolver.cndg(105270941), 215000, 146000).eivj();

        public static PaperSize PrcEnvelope2 = (PaperSize)new PaperSize(StringResolver.cndg(105468982), 102000, 176000).eivj();

        public static PaperSize PrcEnvelope2Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105271029), 176000, 102000).eivj();

        public static PaperSize Prc32K = (PaperSize)new PaperSize(StringResolver.cndg(105469157), 97000, 151000).eivj();

        public static PaperSize Prc32KLandscape = (PaperSize)new PaperSize(StringResolver.cndg(105270987), 151000, 97000).eivj();

        /// <summary>
        /// Prc32KBig has the same 97000 × 151000 as Prc32K.
        /// </summary>
        public static PaperSize Prc32KBig = (PaperSize)new PaperSize(StringResolver.cndg(105469065), 97000, 151000).eivj();

        public static PaperSize PrcEnvelope3 = (PaperSize)new PaperSize(StringResolver.cndg(105469174), 125000, 176000).eivj();

        public static PaperSize PrcEnvelope3Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105279779), 176000, 125000).eivj();

        public static PaperSize PrcEnvelope4 = (PaperSize)new PaperSize(StringResolver.cndg(105469002), 110000, 208000).eivj();

        public static PaperSize PrcEnvelope4Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105279745), 208000, 110000).eivj();

        public static PaperSize PrcEnvelope5 = (PaperSize)new PaperSize(StringResolver.cndg(105426059), 110000, 220000).eivj();

        public static PaperSize PrcEnvelope5Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105279847), 220000, 110000).eivj();

        public static PaperSize PrcEnvelope6 = (PaperSize)new PaperSize(StringResolver.cndg(105469043), 120000, 230000).eivj();

        public static PaperSize PrcEnvelope6Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105279813), 230000, 120000).eivj();

        public static PaperSize PrcEnvelope7 = (PaperSize)new PaperSize(StringResolver.cndg(105468941), 160000, 230000).eivj();

        public static PaperSize PrcEnvelope7Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105279835), 230000, 160000).eivj();

        public static PaperSize PrcEnvelope8 = (PaperSize)new PaperSize(StringResolver.cndg(105469028), 120000, 309000).eivj();

        public static PaperSize PrcEnvelope8Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105279929), 309000, 120000).eivj();

        public static PaperSize PrcEnvelope9 = (PaperSize)new PaperSize(StringResolver.cndg(105279903), 229000, 324000).eivj();

        public static PaperSize PrcEnvelope9Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105279990), 324000, 229000).eivj();

        /// <summary>
        /// Roll entries use the single-value constructor, and the value is the roll's number in
        /// inches times 25400, e.g. 6 × 25400 = 152400 and 54 × 25400 = 1371600.
        /// </summary>
        public static PaperSize Roll6 = (PaperSize)new PaperSize(StringResolver.cndg(105279956), 152400).eivj();

        /// <summary>
        /// 203200 is 8 × 25400.
        /// </summary>
        public static PaperSize Roll8 = (PaperSize)new PaperSize(StringResolver.cndg(105279521), 203200).eivj();

        public static PaperSize Roll12 = (PaperSize)new PaperSize(StringResolver.cndg(105279550), 304800).eivj();

        public static PaperSize Roll15 = (PaperSize)new PaperSize(StringResolver.cndg(105279499), 381000).eivj();

        public static PaperSize Roll18 = (PaperSize)new PaperSize(StringResolver.cndg(105279584), 457200).eivj();

        public static PaperSize Roll22 = (PaperSize)new PaperSize(StringResolver.cndg(105279613), 558800).eivj();

        public static PaperSize Roll24 = (PaperSize)new PaperSize(StringResolver.cndg(105279562), 609600).eivj();

        public static PaperSize Roll30 = (PaperSize)new PaperSize(StringResolver.cndg(105279655), 762000).eivj();

        public static PaperSize Roll36 = (PaperSize)new PaperSize(StringResolver.cndg(105279676), 914400).eivj();

        public static PaperSize Roll54 = (PaperSize)new PaperSize(StringResolver.cndg(105279625), 1371600).eivj();

        /// <summary>
        /// Unlike most non-landscape entries, this one lists the longer side first, and its Rotated
        /// partner swaps the pair to 148000 × 200000.
        /// </summary>
        public static PaperSize JapaneseDoublePostcard = (PaperSize)new PaperSize(StringResolver.cndg(105469725), 200000, 148000).eivj();

        public static PaperSize JapaneseDoublePostcardRotated = (PaperSize)new PaperSize(StringResolver.cndg(105279718), 148000, 200000).eivj();

        /// <summary>
        /// Millimetre-named photo sizes use whole millimetres, while Photo4x6 onward use 25400 per
        /// inch, e.g. 101600 × 152400 is 4 × 6 inches.
        /// </summary>
        public static PaperSize Photo89x127 = (PaperSize)new PaperSize(StringResolver.cndg(105469133), 89000, 127000).eivj();

        public static PaperSize Photo127x178 = (PaperSize)new PaperSize(StringResolver.cndg(105469828), 127000, 178000).eivj();

        public static PaperSize Size120x176 = (PaperSize)new PaperSize(StringResolver.cndg(105469817), 120000, 176000).eivj();

        public static PaperSize Size114x162 = (PaperSize)new PaperSize(StringResolver.cndg(105279689), 114000, 162000).eivj();

        public static PaperSize Size98x148 = (PaperSize)new PaperSize(StringResolver.cndg(105469147), 98000, 148000).eivj();

        public static PaperSize JapaneseEnvelopeYou4Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105280301), 235000, 105000).eivj();

        public static PaperSize Size98x190 = (PaperSize)new PaperSize(StringResolver.cndg(105469539), 98000, 190000).eivj();

        public static PaperSize Size98x190Landscape = (PaperSize)new PaperSize(StringResolver.cndg(105280264), 190000, 98000).eivj();

        public static PaperSize Photo4x6 = (PaperSize)new PaperSize(StringResolver.cndg(105468062), 101600, 152400).eivj();

        public static PaperSize Photo4x8 = (PaperSize)new PaperSize(StringResolver.cndg(105468144), 101600, 203200).eivj();

        /// <summary>
        /// 127000 × 177800 is 5 × 7 inches, only 200 units taller than nothing and 200 short of
        /// Photo127x178's 127000 × 178000.
        /// </summary>
        public static PaperSize Photo5x7 = (PaperSize)new PaperSize(StringResolver.cndg(105469203), 127000, 177800).eivj();

        public static PaperSize Photo8x10 = (PaperSize)new PaperSize(StringResolver.cndg(105426774), 203200, 254000).eivj();

        public static PaperSize Photo10x12 = (PaperSize)new PaperSize(StringResolver.cndg(105468894), 254000, 304800).eivj();

        public static PaperSize Photo14x17 = (PaperSize)new PaperSize(StringResolver.cndg(105469247), 355600, 431800).eivj();

        public static PaperSize BusinessCard = (PaperSize)new PaperSize(StringResolver.cndg(105470256), 55000, 91000).eivj();

        public static PaperSize CreditCard = (PaperSize)new PaperSize(StringResolver.cndg(105470307), 54000, 86000).eivj();

        /// <summary>
        /// FromSize passes this to ni.aedi; at 1000 units per millimetre, 2000 is 2 mm. For scale,
        /// B10 (31000 × 44000) and JisB10 (32000 × 45000) differ by 1000 on each side, half this
        /// value. It is declared after every preset, so it is assigned last during static
        /// initialization.
        /// </summary>
        private static readonly double SizeTolerance = 2000d;

        /// <summary>
        /// Calls eivi on this instance rather than on a copy, then returns the instance for
        /// chaining; on a static preset such as A4 that reaches the object every caller shares, so
        /// Clone first when a private one is wanted.
        /// </summary>
        public PaperSize WithDefinitions(PaperSizeCatalog.Definition[] a)
        {
            eivi(a);
            return this;
        }

        /// <summary>
        /// Wraps the value in an IntegerValue inside one ValueRule keyed like PropertyNames[0],
        /// with an empty ValueOption array, and hands it to eivi; there is no range check here, so
        /// zero or a negative value goes through as given.
        /// </summary>
        public PaperSize SetWidth(int a)
        {
            eivi(new IValueSource[] { new ValueRule(StringResolver.cndg(105470811), new IntegerValue(a), new ValueOption[0]) });
            return this;
        }

        /// <summary>
        /// Mirrors SetWidth using the second PropertyNames key; the two chain as
        /// SetWidth(w).SetHeight(h), and each call passes its own one-rule array to eivi.
        /// </summary>
        public PaperSize SetHeight(int a)
        {
            eivi(new IValueSource[] { new ValueRule(StringResolver.cndg(105470862), new IntegerValue(a), new ValueOption[0]) });
            return this;
        }

        /// <summary>
        /// Returns the key of the first KnownSizes entry whose stored Size ni.aedi accepts against
        /// the argument with SizeTolerance; when several entries are close, dictionary enumeration
        /// order decides which one comes back.
        /// </summary>
        internal static PaperSize FromSize(Size a)
        {
            foreach (KeyValuePair<PaperSize, Size> current in KnownSizes)
            {
                if (ni.aedi(current.Value, a, SizeTolerance))
                {
                    return current.Key;
                }
            }
            // Reached when no entry passes the check, including when KnownSizes holds no entries.
            return Letter;
        }

        /// <summary>
        /// Returns a new PaperSize built from this one, so SetWidth or SetHeight can be chained on
        /// the result instead of on a shared static preset.
        /// </summary>
        public PaperSize Clone()
        {
            return new PaperSize(this);
        }

        /// <summary>
        /// Override that reports the property keys by returning the static PropertyNames array
        /// itself, not a copy, so every PaperSize hands out the same array and a write into it is
        /// seen by all of them.
        /// </summary>
        [SpecialName]
        internal override string[] __n13af9b911dfd0a22211dfed8()
        {
            return PropertyNames;
        }
    }
}
