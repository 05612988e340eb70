/*
 * Defines a fixed table of named paper sizes, plus the paper source and printer resolution types,
 * with extension methods that copy those two types to and from their System.Drawing.Printing
 * counterparts. Each PaperSizes field is built once, when the static class is first used, from a
 * PaperKind, a name string and two integers passed to the PaperSize constructor. PaperSource
 * stores one raw integer and derives its Kind from it on every read, so conversions carry that
 * integer rather than the enum. PrinterResolution checks its Kind only in the public setter. The
 * query-page-settings event args turn a null assignment into a fresh PageSettings.
 */
using System;

namespace DraneZo.Printing
{
    /// <summary>
    /// Provides the most commonly used paper sizes, defined statically for convenience.
    /// </summary>
    public static class PaperSizes
    {
        /// <summary>
        /// Each field is a static readonly reference created once during type initialization, so
        /// every caller shares the same PaperSize instance. The name string repeats the field name,
        /// and the two integers are passed in the order the PaperSize constructor takes them.
        /// </summary>
        public static readonly PaperSize Letter = new PaperSize(PaperKind.Letter, @"Letter", 850, 1100);
        public static readonly PaperSize LetterSmall = new PaperSize(PaperKind.LetterSmall, @"LetterSmall", 850, 1100);
        public static readonly PaperSize Tabloid = new PaperSize(PaperKind.Tabloid, @"Tabloid", 1100, 1700);
        /// <summary>
        /// Ledger is Tabloid's pair in the other order (1700, 1100 against 1100, 1700), so code
        /// that compares sizes by the two numbers sees the same sheet in the other orientation.
        /// </summary>
        public static readonly PaperSize Ledger = new PaperSize(PaperKind.Ledger, @"Ledger", 1700, 1100);
        public static readonly PaperSize Legal = new PaperSize(PaperKind.Legal, @"Legal", 850, 1400);
        public static readonly PaperSize Statement = new PaperSize(PaperKind.Statement, @"Statement", 550, 850);
        public static readonly PaperSize Executive = new PaperSize(PaperKind.Executive, @"Executive", 725, 1050);
        public static readonly PaperSize A3 = new PaperSize(PaperKind.A3, @"A3", 1169, 1654);
        public static readonly PaperSize A4 = new PaperSize(PaperKind.A4, @"A4", 827, 1169);
        public static readonly PaperSize A4Small = new PaperSize(PaperKind.A4Small, @"A4Small", 827, 1169);
        public static readonly PaperSize A5 = new PaperSize(PaperKind.A5, @"A5", 583, 827);
        public static readonly PaperSize B4 = new PaperSize(PaperKind.B4, @"B4", 1012, 1433);
        public static readonly PaperSize B5 = new PaperSize(PaperKind.B5, @"B5", 717, 1012);
        public static readonly PaperSize Folio = new PaperSize(PaperKind.Folio, @"Folio", 850, 1300);
        public static readonly PaperSize Quarto = new PaperSize(PaperKind.Quarto, @"Quarto", 846, 1083);
        public static readonly PaperSize Standard10x14 = new PaperSize(PaperKind.Standard10x14, @"Standard10x14", 1000, 1400);
        public static readonly PaperSize Standard11x17 = new PaperSize(PaperKind.Standard11x17, @"Standard11x17", 1100, 1700);
        public static readonly PaperSize Note = new PaperSize(PaperKind.Note, @"Note", 850, 1100);
        /// <summary>
        /// The envelope entries are built like the sheet entries; nothing here marks them as
        /// envelopes apart from the PaperKind and the name.
        /// </summary>
        public static readonly PaperSize Number9Envelope = new PaperSize(PaperKind.Number9Envelope, @"Number9Envelope", 387, 887);
        public static readonly PaperSize Number10Envelope = new PaperSize(PaperKind.Number10Envelope, @"Number10Envelope", 412, 950);
        public static readonly PaperSize Number11Envelope = new PaperSize(PaperKind.Number11Envelope, @"Number11Envelope", 450, 1037);
        public static readonly PaperSize Number12Envelope = new PaperSize(PaperKind.Number12Envelope, @"Number12Envelope", 475, 1100);
        public static readonly PaperSize Number14Envelope = new PaperSize(PaperKind.Number14Envelope, @"Number14Envelope", 500, 1150);
        public static readonly PaperSize CSheet = new PaperSize(PaperKind.CSheet, @"CSheet", 1700, 2200);
        public static readonly PaperSize DSheet = new PaperSize(PaperKind.DSheet, @"DSheet", 2200, 3400);
        public static readonly PaperSize ESheet = new PaperSize(PaperKind.ESheet, @"ESheet", 3400, 4400);
        public static readonly PaperSize DLEnvelope = new PaperSize(PaperKind.DLEnvelope, @"DLEnvelope", 433, 866);
        public static readonly PaperSize C5Envelope = new PaperSize(PaperKind.C5Envelope, @"C5Envelope", 638, 902);
        public static readonly PaperSize C3Envelope = new PaperSize(PaperKind.C3Envelope, @"C3Envelope", 1276, 1803);
        public static readonly PaperSize C4Envelope = new PaperSize(PaperKind.C4Envelope, @"C4Envelope", 902, 1276);
        public static readonly PaperSize C6Envelope = new PaperSize(PaperKind.C6Envelope, @"C6Envelope", 449, 638);
        public static readonly PaperSize C65Envelope = new PaperSize(PaperKind.C65Envelope, @"C65Envelope", 449, 902);
        public static readonly PaperSize B4Envelope = new PaperSize(PaperKind.B4Envelope, @"B4Envelope", 984, 1390);
        public static readonly PaperSize B5Envelope = new PaperSize(PaperKind.B5Envelope, @"B5Envelope", 693, 984);
        public static readonly PaperSize B6Envelope = new PaperSize(PaperKind.B6Envelope, @"B6Envelope", 693, 492);
        public static readonly PaperSize ItalyEnvelope = new PaperSize(PaperKind.ItalyEnvelope, @"ItalyEnvelope", 433, 906);
        public static readonly PaperSize MonarchEnvelope = new PaperSize(PaperKind.MonarchEnvelope, @"MonarchEnvelope", 387, 750);
        public static readonly PaperSize PersonalEnvelope = new PaperSize(PaperKind.PersonalEnvelope, @"PersonalEnvelope", 362, 650);
        public static readonly PaperSize USStandardFanfold = new PaperSize(PaperKind.USStandardFanfold, @"USStandardFanfold", 1487, 1100);
        public static readonly PaperSize GermanStandardFanfold = new PaperSize(PaperKind.GermanStandardFanfold, @"GermanStandardFanfold", 850, 1200);
        public static readonly PaperSize GermanLegalFanfold = new PaperSize(PaperKind.GermanLegalFanfold, @"GermanLegalFanfold", 850, 1300);
        public static readonly PaperSize IsoB4 = new PaperSize(PaperKind.IsoB4, @"IsoB4", 984, 1390);
        public static readonly PaperSize JapanesePostcard = new PaperSize(PaperKind.JapanesePostcard, @"JapanesePostcard", 394, 583);
        public static readonly PaperSize Standard9x11 = new PaperSize(PaperKind.Standard9x11, @"Standard9x11", 900, 1100);
        public static readonly PaperSize Standard10x11 = new PaperSize(PaperKind.Standard10x11, @"Standard10x11", 1000, 1100);
        public static readonly PaperSize Standard15x11 = new PaperSize(PaperKind.Standard15x11, @"Standard15x11", 1500, 1100);
        /// <summary>
        /// InviteEnvelope uses the same value twice (866, 866), so swapping its pair gives an
        /// identical size.
        /// </summary>
        public static readonly PaperSize InviteEnvelope = new PaperSize(PaperKind.InviteEnvelope, @"InviteEnvelope", 866, 866);
        public static readonly PaperSize LetterExtra = new PaperSize(PaperKind.LetterExtra, @"LetterExtra", 950, 1200);
        public static readonly PaperSize LegalExtra = new PaperSize(PaperKind.LegalExtra, @"LegalExtra", 950, 1500);
        public static readonly PaperSize TabloidExtra = new PaperSize(PaperKind.TabloidExtra, @"TabloidExtra", 1169, 1800);
        public static readonly PaperSize A4Extra = new PaperSize(PaperKind.A4Extra, @"A4Extra", 927, 1269);
        /// <summary>
        /// Transverse entries keep exactly the pair of their base size, e.g. LetterTransverse is
        /// 850, 1100 like Letter, so only the PaperKind and the name tell them apart.
        /// </summary>
        public static readonly PaperSize LetterTransverse = new PaperSize(PaperKind.LetterTransverse, @"LetterTransverse", 850, 1100);
        public static readonly PaperSize A4Transverse = new PaperSize(PaperKind.A4Transverse, @"A4Transverse", 827, 1169);
        public static readonly PaperSize LetterExtraTransverse = new PaperSize(PaperKind.LetterExtraTransverse, @"LetterExtraTransverse", 950, 1200);
        public static readonly PaperSize APlus = new PaperSize(PaperKind.APlus, @"APlus", 894, 1402);
        public static readonly PaperSize BPlus = new PaperSize(PaperKind.BPlus, @"BPlus", 1201, 1917);
        public static readonly PaperSize LetterPlus = new PaperSize(PaperKind.LetterPlus, @"LetterPlus", 850, 1269);
        public static readonly PaperSize A4Plus = new PaperSize(PaperKind.A4Plus, @"A4Plus", 827, 1299);
        public static readonly PaperSize A5Transverse = new PaperSize(PaperKind.A5Transverse, @"A5Transverse", 583, 827);
        public static readonly PaperSize B5Transverse = new PaperSize(PaperKind.B5Transverse, @"B5Transverse", 717, 1012);
        public static readonly PaperSize A3Extra = new PaperSize(PaperKind.A3Extra, @"A3Extra", 1268, 1752);
        public static readonly PaperSize A5Extra = new PaperSize(PaperKind.A5Extra, @"A5Extra", 685, 925);
        public static readonly PaperSize B5Extra = new PaperSize(PaperKind.B5Extra, @"B5Extra", 791, 1087);
        public static readonly PaperSize A2 = new PaperSize(PaperKind.A2, @"A2", 1654, 2339);
        public static readonly PaperSize A3Transverse = new PaperSize(PaperKind.A3Transverse, @"A3Transverse", 1169, 1654);
        public static readonly PaperSize A3ExtraTransverse = new PaperSize(PaperKind.A3ExtraTransverse, @"A3ExtraTransverse", 1268, 1752);
        public static readonly PaperSize JapaneseDoublePostcard = new PaperSize(PaperKind.JapaneseDoublePostcard, @"JapaneseDoublePostcard", 787, 583);
        public static readonly PaperSize A6 = new PaperSize(PaperKind.A6, @"A6", 413, 583);
        public static readonly PaperSize JapaneseEnvelopeKakuNumber2 = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber2, @"JapaneseEnvelopeKakuNumber2", 945, 1307);
        public static readonly PaperSize JapaneseEnvelopeKakuNumber3 = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber3, @"JapaneseEnvelopeKakuNumber3", 850, 1091);
        public static readonly PaperSize JapaneseEnvelopeChouNumber3 = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber3, @"JapaneseEnvelopeChouNumber3", 472, 925);
        public static readonly PaperSize JapaneseEnvelopeChouNumber4 = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber4, @"JapaneseEnvelopeChouNumber4", 354, 807);
        /// <summary>
        /// Rotated entries swap the base pair. Letter is 850, 1100 and LetterRotated is 1100, 850;
        /// A4 is 827, 1169 and A4Rotated is 1169, 827.
        /// </summary>
        public static readonly PaperSize LetterRotated = new PaperSize(PaperKind.LetterRotated, @"LetterRotated", 1100, 850);
        public static readonly PaperSize A3Rotated = new PaperSize(PaperKind.A3Rotated, @"A3Rotated", 1654, 1169);
        public static readonly PaperSize A4Rotated = new PaperSize(PaperKind.A4Rotated, @"A4Rotated", 1169, 827);
        public static readonly PaperSize A5Rotated = new PaperSize(PaperKind.A5Rotated, @"A5Rotated", 827, 583);
        public static readonly PaperSize B4JisRotated = new PaperSize(PaperKind.B4JisRotated, @"B4JisRotated", 1433, 1012);
        public static readonly PaperSize B5JisRotated = new PaperSize(PaperKind.B5JisRotated, @"B5JisRotated", 1012, 717);
        public static readonly PaperSize JapanesePostcardRotated = new PaperSize(PaperKind.JapanesePostcardRotated, @"JapanesePostcardRotated", 583, 394);
        public static readonly PaperSize JapaneseDoublePostcardRotated = new PaperSize(PaperKind.JapaneseDoublePostcardRotated, @"JapaneseDoublePostcardRotated", 583, 787);
        public static readonly PaperSize A6Rotated = new PaperSize(PaperKind.A6Rotated, @"A6Rotated", 583, 413);
        public static readonly PaperSize JapaneseEnvelopeKakuNumber2Rotated = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber2Rotated, @"JapaneseEnvelopeKakuNumber2Rotated", 1307, 945);
        public static readonly PaperSize JapaneseEnvelopeKakuNumber3Rotated = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber3Rotated, @"JapaneseEnvelopeKakuNumber3Rotated", 1091, 850);
        public static readonly PaperSize JapaneseEnvelopeChouNumber3Rotated = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber3Rotated, @"JapaneseEnvelopeChouNumber3Rotated", 925, 472);
        public static readonly PaperSize JapaneseEnvelopeChouNumber4Rotated = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber4Rotated, @"JapaneseEnvelopeChouNumber4Rotated", 807, 354);
        public static readonly PaperSize B6Jis = new PaperSize(PaperKind.B6Jis, @"B6Jis", 504, 717);
        public static readonly PaperSize B6JisRotated = new PaperSize(PaperKind.B6JisRotated, @"B6JisRotated", 717, 504);
        public static readonly PaperSize Standard12x11 = new PaperSize(PaperKind.Standard12x11, @"Standard12x11", 1200, 1100);
        public static readonly PaperSize JapaneseEnvelopeYouNumber4 = new PaperSize(PaperKind.JapaneseEnvelopeYouNumber4, @"JapaneseEnvelopeYouNumber4", 413, 925);
        public static readonly PaperSize JapaneseEnvelopeYouNumber4Rotated = new PaperSize(PaperKind.JapaneseEnvelopeYouNumber4Rotated, @"JapaneseEnvelopeYouNumber4Rotated", 925, 413);
        public static readonly PaperSize Prc16K = new PaperSize(PaperKind.Prc16K, @"Prc16K", 574, 846);
        public static readonly PaperSize Prc32K = new PaperSize(PaperKind.Prc32K, @"Prc32K", 381, 594);
        public static readonly PaperSize Prc32KBig = new PaperSize(PaperKind.Prc32KBig, @"Prc32KBig", 381, 594);
        public static readonly PaperSize PrcEnvelopeNumber1 = new PaperSize(PaperKind.PrcEnvelopeNumber1, @"PrcEnvelopeNumber1", 402, 650);
        public static readonly PaperSize PrcEnvelopeNumber2 = new PaperSize(PaperKind.PrcEnvelopeNumber2, @"PrcEnvelopeNumber2", 402, 693);
        public static readonly PaperSize PrcEnvelopeNumber3 = new PaperSize(PaperKind.PrcEnvelopeNumber3, @"PrcEnvelopeNumber3", 492, 693);
        public static readonly PaperSize PrcEnvelopeNumber4 = new PaperSize(PaperKind.PrcEnvelopeNumber4, @"PrcEnvelopeNumber4", 433, 819);
        public static readonly PaperSize PrcEnvelopeNumber5 = new PaperSize(PaperKind.PrcEnvelopeNumber5, @"PrcEnvelopeNumber5", 433, 866);
        public static readonly PaperSize PrcEnvelopeNumber6 = new PaperSize(PaperKind.PrcEnvelopeNumber6, @"PrcEnvelopeNumber6", 472, 906);
        public static readonly PaperSize PrcEnvelopeNumber7 = new PaperSize(PaperKind.PrcEnvelopeNumber7, @"PrcEnvelopeNumber7", 630, 906);
        public static readonly PaperSize PrcEnvelopeNumber8 = new PaperSize(PaperKind.PrcEnvelopeNumber8, @"PrcEnvelopeNumber8", 472, 1217);
        public static readonly PaperSize PrcEnvelopeNumber9 = new PaperSize(PaperKind.PrcEnvelopeNumber9, @"PrcEnvelopeNumber9", 902, 1276);
        public static readonly PaperSize PrcEnvelopeNumber10 = new PaperSize(PaperKind.PrcEnvelopeNumber10, @"PrcEnvelopeNumber10", 1276, 1803);
        /// <summary>
        /// The Prc rotated block mirrors the Prc block above it pair by pair. Prc16K 574, 846
        /// becomes 846, 574, and PrcEnvelopeNumber10 1276, 1803 becomes 1803, 1276.
        /// </summary>
        public static readonly PaperSize Prc16KRotated = new PaperSize(PaperKind.Prc16KRotated, @"Prc16KRotated", 846, 574);
        public static readonly PaperSize Prc32KRotated = new PaperSize(PaperKind.Prc32KRotated, @"Prc32KRotated", 594, 381);
        public static readonly PaperSize Prc32KBigRotated = new PaperSize(PaperKind.Prc32KBigRotated, @"Prc32KBigRotated", 594, 381);
        public static readonly PaperSize PrcEnvelopeNumber1Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber1Rotated, @"PrcEnvelopeNumber1Rotated", 650, 402);
        public static readonly PaperSize PrcEnvelopeNumber2Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber2Rotated, @"PrcEnvelopeNumber2Rotated", 693, 402);
        public static readonly PaperSize PrcEnvelopeNumber3Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber3Rotated, @"PrcEnvelopeNumber3Rotated", 693, 492);
        public static readonly PaperSize PrcEnvelopeNumber4Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber4Rotated, @"PrcEnvelopeNumber4Rotated", 819, 433);
        public static readonly PaperSize PrcEnvelopeNumber5Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber5Rotated, @"PrcEnvelopeNumber5Rotated", 866, 433);
        public static readonly PaperSize PrcEnvelopeNumber6Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber6Rotated, @"PrcEnvelopeNumber6Rotated", 906, 472);
        public static readonly PaperSize PrcEnvelopeNumber7Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber7Rotated, @"PrcEnvelopeNumber7Rotated", 906, 630);
        public static readonly PaperSize PrcEnvelopeNumber8Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber8Rotated, @"PrcEnvelopeNumber8Rotated", 1217, 472);
        public static readonly PaperSize PrcEnvelopeNumber9Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber9Rotated, @"PrcEnvelopeNumber9Rotated", 1276, 902);
        public static readonly PaperSize PrcEnvelopeNumber10Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber10Rotated, @"PrcEnvelopeNumber10Rotated", 1803, 1276);
    }

    /// <summary>
    /// Specifies the paper source currently available on a printer, provided by the printer driver.
    /// </summary>
    public sealed class PaperSource
    {
        /// <summary>
        /// _rawKind is the single stored value behind both Kind and RawKind. Kind is recomputed
        /// from it on every read, so the two properties can never disagree.
        /// </summary>
        private int _rawKind;
        private string _sourceName;

        public PaperSource()
        {
            // 257 is above the 255 threshold in the Kind getter, so a default-constructed source
            // reports Kind as Custom until RawKind or Kind is written.
            _rawKind = 257;
            // The name starts as an empty string rather than null.
            _sourceName = string.Empty;
        }

        /// <summary>
        /// Stores the enum's underlying integer and the name exactly as given. A null name is kept,
        /// and ToString then formats it as empty text.
        /// </summary>
        public PaperSource(PaperSourceKind kind, string name)
        {
            _rawKind = (int)kind;
            _sourceName = name;
        }

        /// <summary>
        /// Contains the best-known source for the printer.
        /// Raw values above 255 indicate a custom, vendor-specific source.
        /// </summary>
        public PaperSourceKind Kind
        {
            get
            {
                // Any raw value above 255 collapses to Custom. For example, RawKind 300 reads back
                // as Kind Custom while RawKind still returns 300. Values of 255 and below,
                // negatives included, are cast straight to the enum even when no member has that
                // number.
                if (_rawKind > 255)
                {
                    return PaperSourceKind.Custom;
                }

                return (PaperSourceKind)_rawKind;
            }
            set
            {
                // Writing Kind overwrites the raw integer, so a vendor value stored earlier
                // through RawKind is lost.
                _rawKind = (int)value;
            }
        }

        /// <summary>
        /// Specifies the integer constant that identifies the paper source, including custom sources.
        /// </summary>
        public int RawKind
        {
            get
            {
                return _rawKind;
            }
            set
            {
                // No range check is made: any integer is stored, and it immediately changes what
                // Kind reports.
                _rawKind = value;
            }
        }

        /// <summary>
        /// Specifies a descriptive name for the paper source.
        /// </summary>
        public string SourceName
        {
            get
            {
                return _sourceName;
            }
            set
            {
                // Any string, null included, is stored unchanged.
                _sourceName = value;
            }
        }

        public override string ToString()
        {
            // Formats the derived Kind rather than the raw integer, so every custom source above
            // 255 prints as Custom whatever its number.
            return string.Format("[PaperSource {0} Kind={1}]", this.SourceName, this.Kind);
        }
    }

    /// <summary>
    /// Provides conversion between DraneZo.Printing.PaperSource and the native .NET
    /// System.Drawing.Printing.PaperSource type.
    /// </summary>
    public static class PaperSourceExtensions
    {
        /// <summary>
        /// Copies RawKind rather than Kind, so custom numbers above 255 reach the native object
        /// unchanged. Each call builds a new native instance, and later edits to either side do not
        /// affect the other. Called on a null reference, the property read throws
        /// NullReferenceException.
        /// </summary>
        public static System.Drawing.Printing.PaperSource ToNativePaperSource(this PaperSource paperSource)
        {
            System.Drawing.Printing.PaperSource native = new System.Drawing.Printing.PaperSource();
            native.RawKind = paperSource.RawKind;
            native.SourceName = paperSource.SourceName;
            return native;
        }

        public static PaperSource ToAsposePaperSource(this System.Drawing.Printing.PaperSource nativeSource)
        {
            // Starts from the parameterless constructor. Its 257 and empty name are then both
            // overwritten by the native values, so the result depends only on the native source.
            PaperSource source = new PaperSource();
            source.RawKind = nativeSource.RawKind;
            source.SourceName = nativeSource.SourceName;
            return source;
        }
    }

    /// <summary>
    /// Provides data for the QueryPageSettings event.
    /// </summary>
    public class PdfQueryPageSettingsEventArgs : System.ComponentModel.CancelEventArgs
    {
        private PageSettings _pageSettings;

        /// <summary>
        /// The argument is stored without a null check, so PageSettings can return null only when
        /// null was passed here. As a CancelEventArgs, the object also carries a Cancel flag that
        /// handlers can set.
        /// </summary>
        public PdfQueryPageSettingsEventArgs(PageSettings pageSettings)
        {
            _pageSettings = pageSettings;
        }

        /// <summary>
        /// Gets or sets the PageSettings for the page to be printed.
        /// </summary>
        public PageSettings PageSettings
        {
            get
            {
                return _pageSettings;
            }
            set
            {
                // A null assignment is replaced by a new default PageSettings. After any use of
                // the setter, readers always get a non-null object.
                if (value == null)
                {
                    value = new PageSettings();
                }

                _pageSettings = value;
            }
        }
    }

    /// <summary>
    /// Specifies the resolution of a printer.
    /// </summary>
    public class PrinterResolution
    {
        /// <summary>
        /// In the parameterless constructor _x and _y keep their default of 0.
        /// </summary>
        private PrinterResolutionKind _kind;
        private int _x;
        private int _y;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterResolution"/> class
        /// with no associated resolution.
        /// </summary>
        public PrinterResolution()
        {
            // X and Y stay at 0, so ToString on a fresh instance gives "[PrinterResolution X=0
            // Y=0]".
            _kind = PrinterResolutionKind.Custom;
        }

        /// <summary>
        /// Assigns _kind directly and so skips the range check in the Kind setter; whatever kind
        /// value is passed is kept. X and Y go through their setters, which accept any integer.
        /// </summary>
        internal PrinterResolution(PrinterResolutionKind kind, int x, int y)
        {
            _kind = kind;
            X = x;
            Y = y;
        }

        /// <summary>
        /// Indicates the kind of the printer resolution.
        /// </summary>
        public PrinterResolutionKind Kind
        {
            get
            {
                return _kind;
            }
            set
            {
                // The check relies on High being the lowest and Custom the highest underlying
                // value of PrinterResolutionKind. A value outside that span throws
                // ArgumentException and leaves _kind unchanged.
                if (value < PrinterResolutionKind.High || value > PrinterResolutionKind.Custom)
                {
                    throw new System.ArgumentException(string.Format("{0} is an invalid value for '{1}'." +
                        " It must be one of the values defined in {2}",
                        nameof(value),
                        (int)value,
                        typeof(PrinterResolutionKind)));
                }

                _kind = value;
            }
        }

        /// <summary>
        /// Specifies the printer resolution, in dots per inch (DPI), for the x-direction.
        /// </summary>
        public int X
        {
            get
            {
                return _x;
            }
            set
            {
                // Accepts any integer, including zero or negative, and Kind is not updated to
                // match.
                _x = value;
            }
        }

        /// <summary>
        /// Specifies the printer resolution, in dots per inch (DPI), for the y-direction.
        /// </summary>
        public int Y
        {
            get
            {
                return _y;
            }
            // Like X, this stores any integer with no link to Kind.
            set
            {
                _y = value;
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns> A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // For a non-Custom kind only the kind is printed, because X and Y are not shown. For
            // Custom with X 600 and Y 300, the result is "[PrinterResolution X=600 Y=300]".
            if (this.Kind != PrinterResolutionKind.Custom)
            {
                return string.Format("[PrinterResolution {0}]", this.Kind);
            }

            return string.Format("[PrinterResolution X={0} Y={1}]", this.X, this.Y);
        }
    }

    /// <summary>
    /// Provides conversion between the DraneZo.Printing and System.Drawing.Printing
    /// printer resolution types.
    /// </summary>
    public static class PrinterResolutionExtensions
    {
        /// <summary>
        /// Builds a new native object on each call. A null argument throws NullReferenceException
        /// on the first property read.
        /// </summary>
        public static System.Drawing.Printing.PrinterResolution ToNativePrinterResolution(this PrinterResolution printerResolution)
        {
            System.Drawing.Printing.PrinterResolution native = new System.Drawing.Printing.PrinterResolution();
            // The kind is converted by its underlying integer, so the two enums must have matching
            // numeric values for the meaning to carry over.
            native.Kind = (System.Drawing.Printing.PrinterResolutionKind)printerResolution.Kind;
            native.X = printerResolution.X;
            native.Y = printerResolution.Y;
            return native;
        }

        /// <summary>
        /// Goes through the internal constructor, so the incoming kind, cast by its integer, is
        /// stored without the Kind setter's range check.
        /// </summary>
        public static PrinterResolution ToAsposePrinterResolution(this System.Drawing.Printing.PrinterResolution nativeResolution)
        {
            return new PrinterResolution((PrinterResolutionKind)nativeResolution.Kind, nativeResolution.X, nativeResolution.Y);
        }
    }
}
