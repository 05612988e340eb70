using System;

namespace DraneZo.Printing
{
    /// <summary>
    /// Provides predefined <see cref="PaperSize"/>s that correspond to the paper sizes available for
    /// Microsoft Windows printers.
    /// </summary>
    /// <remarks>
    /// Each standard paper size corresponds to a value of the <see cref="PaperKind"/> enumeration.
    /// </remarks>
    public static class PaperSizes
    {
        /// <summary>Specifies a standard paper size of 8.5 x 11 inches.</summary>
        public static readonly PaperSize Letter = new PaperSize(PaperKind.Letter, "Letter", 850, 1100);

        /// <summary>Specifies a standard paper size of 8.5 x 11 inches.</summary>
        public static readonly PaperSize LetterSmall = new PaperSize(PaperKind.LetterSmall, "Letter Small", 850, 1100);

        /// <summary>Specifies a standard paper size of 11 x 17 inches.</summary>
        public static readonly PaperSize Tabloid = new PaperSize(PaperKind.Tabloid, "Tabloid", 1100, 1700);

        /// <summary>Specifies a standard paper size of 17 x 11 inches.</summary>
        public static readonly PaperSize Ledger = new PaperSize(PaperKind.Ledger, "Ledger", 1700, 1100);

        /// <summary>Specifies a standard paper size of 8.5 x 14 inches.</summary>
        public static readonly PaperSize Legal = new PaperSize(PaperKind.Legal, "Legal", 850, 1400);

        /// <summary>Specifies a standard paper size of 5.5 x 8.5 inches.</summary>
        public static readonly PaperSize Statement = new PaperSize(PaperKind.Statement, "Statement", 550, 850);

        /// <summary>Specifies a standard paper size of 7.25 x 10.5 inches.</summary>
        public static readonly PaperSize Executive = new PaperSize(PaperKind.Executive, "Executive", 725, 1050);

        /// <summary>Specifies an A3 paper size of 297 x 420 millimeters.</summary>
        public static readonly PaperSize A3 = new PaperSize(PaperKind.A3, "A3", 1169, 1654);

        /// <summary>Specifies an A4 paper size of 210 x 297 millimeters.</summary>
        public static readonly PaperSize A4 = new PaperSize(PaperKind.A4, "A4", 827, 1169);

        /// <summary>Specifies an A4 paper size of 210 x 297 millimeters.</summary>
        public static readonly PaperSize A4Small = new PaperSize(PaperKind.A4Small, "A4 Small", 827, 1169);

        /// <summary>Specifies an A5 paper size of 148 x 210 millimeters.</summary>
        public static readonly PaperSize A5 = new PaperSize(PaperKind.A5, "A5", 583, 827);

        /// <summary>Specifies a B4 paper size of 257 x 364 millimeters.</summary>
        public static readonly PaperSize B4 = new PaperSize(PaperKind.B4, "B4", 1012, 1433);

        /// <summary>Specifies a B5 paper size of 182 x 257 millimeters.</summary>
        public static readonly PaperSize B5 = new PaperSize(PaperKind.B5, "B5", 717, 1012);

        /// <summary>Specifies a folio paper size of 8.5 x 13 inches.</summary>
        public static readonly PaperSize Folio = new PaperSize(PaperKind.Folio, "Folio", 850, 1300);

        /// <summary>Specifies a quarto paper size of 215 x 275 millimeters.</summary>
        public static readonly PaperSize Quarto = new PaperSize(PaperKind.Quarto, "Quarto", 846, 1083);

        /// <summary>Specifies a standard paper size of 10 x 14 inches.</summary>
        public static readonly PaperSize Standard10x14 = new PaperSize(PaperKind.Standard10x14, "10x14", 1000, 1400);

        /// <summary>Specifies a standard paper size of 11 x 17 inches.</summary>
        public static readonly PaperSize Standard11x17 = new PaperSize(PaperKind.Standard11x17, "11x17", 1100, 1700);

        /// <summary>Specifies a standard paper size of 8.5 x 11 inches.</summary>
        public static readonly PaperSize Note = new PaperSize(PaperKind.Note, "Note", 850, 1100);

        /// <summary>
        /// Specifies the standard #9 envelope size of 3.875 x 8.875 inches.
        /// </summary>
        public static readonly PaperSize Number9Envelope = new PaperSize(PaperKind.Number9Envelope, "#9 Envelope", 387, 887);

        /// <summary>Specifies the standard #10 envelope size of 4.125 x 9.5 inches.</summary>
        public static readonly PaperSize Number10Envelope = new PaperSize(PaperKind.Number10Envelope, "#10 Envelope", 412, 950);

        /// <summary>Specifies the standard #11 envelope size of 4.5 x 10.375 inches.</summary>
        public static readonly PaperSize Number11Envelope = new PaperSize(PaperKind.Number11Envelope, "#11 Envelope", 450, 1037);

        /// <summary>Specifies the standard #12 envelope size of 4.75 x 11 inches.</summary>
        public static readonly PaperSize Number12Envelope = new PaperSize(PaperKind.Number12Envelope, "#12 Envelope", 475, 1100);

        /// <summary>Specifies the standard #14 envelope size of 5 x 11.5 inches.</summary>
        public static readonly PaperSize Number14Envelope = new PaperSize(PaperKind.Number14Envelope, "#14 Envelope", 500, 1150);

        /// <summary>Specifies a standard paper size of 17 x 22 inches.</summary>
        public static readonly PaperSize CSheet = new PaperSize(PaperKind.CSheet, "C Sheet", 1700, 2200);

        /// <summary>Specifies a standard paper size of 22 x 34 inches.</summary>
        public static readonly PaperSize DSheet = new PaperSize(PaperKind.DSheet, "D Sheet", 2200, 3400);

        /// <summary>Specifies a standard paper size of 34 x 44 inches.</summary>
        public static readonly PaperSize ESheet = new PaperSize(PaperKind.ESheet, "E Sheet", 3400, 4400);

        /// <summary>
        /// Specifies a standard envelope size of 110 x 220 millimeters.
        /// </summary>
        public static readonly PaperSize DLEnvelope = new PaperSize(PaperKind.DLEnvelope, "DL Envelope", 433, 866);

        /// <summary>
        /// Specifies a standard envelope size of 162 x 229 millimeters.
        /// </summary>
        public static readonly PaperSize C5Envelope = new PaperSize(PaperKind.C5Envelope, "C5 Envelope", 638, 902);

        /// <summary>
        /// Specifies a standard envelope size of 324 x 458 millimeters.
        /// </summary>
        public static readonly PaperSize C3Envelope = new PaperSize(PaperKind.C3Envelope, "C3 Envelope", 1276, 1803);

        /// <summary>
        /// Specifies a standard envelope size of 229 x 324 millimeters.
        /// </summary>
        public static readonly PaperSize C4Envelope = new PaperSize(PaperKind.C4Envelope, "C4 Envelope", 902, 1276);

        /// <summary>
        /// Specifies a standard envelope size of 114 x 162 millimeters.
        /// </summary>
        public static readonly PaperSize C6Envelope = new PaperSize(PaperKind.C6Envelope, "C6 Envelope", 449, 638);

        /// <summary>
        /// Specifies a standard envelope size of 114 x 229 millimeters.
        /// </summary>
        public static readonly PaperSize C65Envelope = new PaperSize(PaperKind.C65Envelope, "C65 Envelope", 449, 902);

        /// <summary>
        /// Specifies a standard envelope size of 250 x 353 millimeters.
        /// </summary>
        public static readonly PaperSize B4Envelope = new PaperSize(PaperKind.B4Envelope, "B4 Envelope", 984, 1390);

        /// <summary>
        /// Specifies a standard envelope size of 176 x 250 millimeters.
        /// </summary>
        public static readonly PaperSize B5Envelope = new PaperSize(PaperKind.B5Envelope, "B5 Envelope", 693, 984);

        /// <summary>
        /// Specifies a standard envelope size of 176 x 125 millimeters.
        /// </summary>
        public static readonly PaperSize B6Envelope = new PaperSize(PaperKind.B6Envelope, "B6 Envelope", 693, 492);

        /// <summary>
        /// Specifies a standard envelope size of 110 x 230 millimeters.
        /// </summary>
        public static readonly PaperSize ItalyEnvelope = new PaperSize(PaperKind.ItalyEnvelope, "Italy Envelope", 433, 906);

        /// <summary>
        /// Specifies a standard envelope size of 3.875 x 7.5 inches.
        /// </summary>
        public static readonly PaperSize MonarchEnvelope = new PaperSize(PaperKind.MonarchEnvelope, "Monarch Envelope", 387, 750);

        /// <summary>
        /// Specifies a standard 6 3/4 envelope size of 3.625 x 6.5 inches.
        /// </summary>
        public static readonly PaperSize PersonalEnvelope = new PaperSize(PaperKind.PersonalEnvelope, "6 3/4 Envelope", 362, 650);

        /// <summary>
        /// Specifies the standard U.S. 14 7/8 x 11 inch fan-fold paper size.
        /// </summary>
        public static readonly PaperSize USStandardFanfold = new PaperSize(PaperKind.USStandardFanfold, "US Std Fanfold", 1487, 1100);

        /// <summary>
        /// Specifies a German 8.5 x 12 inch fan-fold paper size.
        /// </summary>
        public static readonly PaperSize GermanStandardFanfold = new PaperSize(PaperKind.GermanStandardFanfold, "German Std Fanfold", 850, 1200);

        /// <summary>
        /// Specifies a German 8.5 x 13 inch fan-fold paper size.
        /// </summary>
        public static readonly PaperSize GermanLegalFanfold = new PaperSize(PaperKind.GermanLegalFanfold, "German Legal Fanfold", 850, 1300);

        /// <summary>Specifies an ISO B4 paper size of 250 x 353 millimeters.</summary>
        public static readonly PaperSize IsoB4 = new PaperSize(PaperKind.IsoB4, "ISO B4", 984, 1390);

        /// <summary>
        /// Specifies a Japanese Postcard paper size of 100 x 148 millimeters.
        /// </summary>
        public static readonly PaperSize JapanesePostcard = new PaperSize(PaperKind.JapanesePostcard, "Japanese Postcard", 394, 583);

        /// <summary>Specifies a standard paper size of 9 x 11 inches.</summary>
        public static readonly PaperSize Standard9x11 = new PaperSize(PaperKind.Standard9x11, "9x11", 900, 1100);

        /// <summary>
        /// Specifies a standard paper size of 10 x 11 inches.
        /// </summary>
        public static readonly PaperSize Standard10x11 = new PaperSize(PaperKind.Standard10x11, "10x11", 1000, 1100);

        /// <summary>
        /// Specifies a standard paper size of 15 x 11 inches.
        /// </summary>
        public static readonly PaperSize Standard15x11 = new PaperSize(PaperKind.Standard15x11, "15x11", 1500, 1100);

        /// <summary>
        /// Specifies an invitation envelope size of 220 x 220 millimeters.
        /// </summary>
        public static readonly PaperSize InviteEnvelope = new PaperSize(PaperKind.InviteEnvelope, "Invite Envelope", 866, 866);

        /// <summary>
        /// Specifies a letter extra paper size of 9.5 x 12 inches.
        /// </summary>
        public static readonly PaperSize LetterExtra = new PaperSize(PaperKind.LetterExtra, "Letter Extra", 950, 1200);

        /// <summary>
        /// Specifies a legal extra paper size of 9.5 x 15 inches.
        /// </summary>
        public static readonly PaperSize LegalExtra = new PaperSize(PaperKind.LegalExtra, "Legal Extra", 950, 1500);

        /// <summary>
        /// Specifies a tabloid extra paper size of 11.69 x 18 inches.
        /// </summary>
        public static readonly PaperSize TabloidExtra = new PaperSize(PaperKind.TabloidExtra, "Tabloid Extra", 1169, 1800);

        /// <summary>
        /// Specifies an A4 extra paper size of 9.27 x 12.69 inches.
        /// </summary>
        public static readonly PaperSize A4Extra = new PaperSize(PaperKind.A4Extra, "A4 Extra", 927, 1269);

        /// <summary>
        /// Specifies a letter transverse paper size of 8.275 x 11 inches.
        /// </summary>
        public static readonly PaperSize LetterTransverse = new PaperSize(PaperKind.LetterTransverse, "Letter Transverse", 850, 1100);

        /// <summary>
        /// Specifies an A4 transverse paper size of 210 x 297 millimeters.
        /// </summary>
        public static readonly PaperSize A4Transverse = new PaperSize(PaperKind.A4Transverse, "A4 Transverse", 827, 1169);

        /// <summary>
        /// Specifies a letter extra transverse paper size of 9.275 x 12 inches.
        /// </summary>
        public static readonly PaperSize LetterExtraTransverse = new PaperSize(PaperKind.LetterExtraTransverse, "Letter Extra Transverse", 950, 1200);

        /// <summary>
        /// Specifies a SuperA/SuperA/A4 paper size of 227 x 356 millimeters.
        /// </summary>
        public static readonly PaperSize APlus = new PaperSize(PaperKind.APlus, "A Plus", 894, 1402);

        /// <summary>
        /// Specifies a SuperB/SuperB/A3 paper size of 305 x 487 millimeters.
        /// </summary>
        public static readonly PaperSize BPlus = new PaperSize(PaperKind.BPlus, "B Plus", 1201, 1917);

        /// <summary>
        /// Specifies a letter plus paper size of 8.5 x 12.69 inches.
        /// </summary>
        public static readonly PaperSize LetterPlus = new PaperSize(PaperKind.LetterPlus, "Letter Plus", 850, 1269);

        /// <summary>
        /// Specifies an A4 plus paper size of 210 x 330 millimeters.
        /// </summary>
        public static readonly PaperSize A4Plus = new PaperSize(PaperKind.A4Plus, "A4 Plus", 827, 1299);

        /// <summary>
        /// Specifies an A5 transverse paper size of 148 x 210 millimeters.
        /// </summary>
        public static readonly PaperSize A5Transverse = new PaperSize(PaperKind.A5Transverse, "A5 Transverse", 583, 827);

        /// <summary>
        /// Specifies a JIS B5 transverse paper size of 182 x 257 millimeters.
        /// </summary>
        public static readonly PaperSize B5Transverse = new PaperSize(PaperKind.B5Transverse, "B5 Transverse", 717, 1012);

        /// <summary>
        /// Specifies an A3 extra paper size of 322 x 445 millimeters.
        /// </summary>
        public static readonly PaperSize A3Extra = new PaperSize(PaperKind.A3Extra, "A3 Extra", 1268, 1752);

        /// <summary>
        /// Specifies an A5 extra paper size of 174 x 235 millimeters.
        /// </summary>
        public static readonly PaperSize A5Extra = new PaperSize(PaperKind.A5Extra, "A5 Extra", 685, 925);

        /// <summary>
        /// Specifies a JIS B5 extra paper size of 201 x 276 millimeters.
        /// </summary>
        public static readonly PaperSize B5Extra = new PaperSize(PaperKind.B5Extra, "B5 Extra", 791, 1087);

        /// <summary>Specifies an A2 paper size of 420 x 594 millimeters.</summary>
        public static readonly PaperSize A2 = new PaperSize(PaperKind.A2, "A2", 1654, 2339);

        /// <summary>
        /// Specifies an A3 transverse paper size of 297 x 420 millimeters.
        /// </summary>
        public static readonly PaperSize A3Transverse = new PaperSize(PaperKind.A3Transverse, "A3 Transverse", 1169, 1654);

        /// <summary>
        /// Specifies an A3 extra transverse paper size of 322 x 445 millimeters.
        /// </summary>
        public static readonly PaperSize A3ExtraTransverse = new PaperSize(PaperKind.A3ExtraTransverse, "A3 Extra Transverse", 1268, 1752);

        /// <summary>
        /// Specifies a Japanese double postcard paper size of 148 x 200 millimeters.
        /// </summary>
        public static readonly PaperSize JapaneseDoublePostcard = new PaperSize(PaperKind.JapaneseDoublePostcard, "Japanese Double Postcard", 787, 583);

        /// <summary>Specifies an A6 paper size of 105 x 148 millimeters.</summary>
        public static readonly PaperSize A6 = new PaperSize(PaperKind.A6, "A6", 413, 583);

        /// <summary>
        /// Specifies a Japanese Kaku #2 envelope size of 240 x 332 millimeters.
        /// </summary>
        public static readonly PaperSize JapaneseEnvelopeKakuNumber2 = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber2, "Japanese Envelope Kaku #2", 945, 1307);

        /// <summary>
        /// Specifies a Japanese Kaku #3 envelope size of 216 x 277 millimeters.
        /// </summary>
        public static readonly PaperSize JapaneseEnvelopeKakuNumber3 = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber3, "Japanese Envelope Kaku #3", 850, 1091);

        /// <summary>
        /// Specifies a Japanese Chou #3 envelope size of 120 x 235 millimeters.
        /// </summary>
        public static readonly PaperSize JapaneseEnvelopeChouNumber3 = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber3, "Japanese Envelope Chou #3", 472, 925);

        /// <summary>
        /// Specifies a Japanese Chou #4 envelope size of 90 x 205 millimeters.
        /// </summary>
        public static readonly PaperSize JapaneseEnvelopeChouNumber4 = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber4, "Japanese Envelope Chou #4", 354, 807);

        /// <summary>
        /// Specifies a letter rotated paper (8.5 x 11 inches, rotated 90 degrees).
        /// </summary>
        public static readonly PaperSize LetterRotated = new PaperSize(PaperKind.LetterRotated, "Letter Rotated", 1100, 850);

        /// <summary>
        /// Specifies an A3 rotated paper size (420 x 297 millimeters, rotated 90 degrees).
        /// </summary>
        public static readonly PaperSize A3Rotated = new PaperSize(PaperKind.A3Rotated, "A3 Rotated", 1654, 1169);

        /// <summary>
        /// Specifies an A4 rotated paper size (297 x 210 millimeters, rotated 90 degrees).
        /// </summary>
        public static readonly PaperSize A4Rotated = new PaperSize(PaperKind.A4Rotated, "A4 Rotated", 1169, 827);

        /// <summary>
        /// Specifies an A5 rotated paper size (210 x 148 millimeters, rotated 90 degrees).
        /// </summary>
        public static readonly PaperSize A5Rotated = new PaperSize(PaperKind.A5Rotated, "A5 Rotated", 827, 583);

        /// <summary>
        /// Specifies a JIS B4 rotated paper size (364 x 257 millimeters, rotated 90 degrees).
        /// </summary>
        public static readonly PaperSize B4JisRotated = new PaperSize(PaperKind.B4JisRotated, "B4 JIS Rotated", 1433, 1012);

        /// <summary>
        /// Specifies a JIS B5 rotated paper size (257 x 182 millimeters, rotated 90 degrees).
        /// </summary>
        public static readonly PaperSize B5JisRotated = new PaperSize(PaperKind.B5JisRotated, "B5 JIS Rotated", 1012, 717);

        /// <summary>
        /// Specifies a Japanese rotated postcard paper size (148 x 100 millimeters, rotated 90 degrees).
        /// </summary>
        public static readonly PaperSize JapanesePostcardRotated = new PaperSize(PaperKind.JapanesePostcardRotated, "Japanese Postcard Rotated", 583, 394);

        /// <summary>
        /// Specifies a Japanese rotated double postcard paper size (200 x 148 millimeters, rotated 90 degrees).
        /// </summary>
        public static readonly PaperSize JapaneseDoublePostcardRotated = new PaperSize(PaperKind.JapaneseDoublePostcardRotated, "Double Japanese Postcard Rotated", 583, 787);

        /// <summary>
        /// Specifies an A6 rotated paper size (148 x 105 millimeters, rotated 90 degrees).
        /// </summary>
        public static readonly PaperSize A6Rotated = new PaperSize(PaperKind.A6Rotated, "A6 Rotated", 583, 413);

        /// <summary>
        /// Specifies a Japanese rotated envelope size (332 x 240 millimeters Kaku #2, rotated 90 degrees).
        /// </summary>
        public static readonly PaperSize JapaneseEnvelopeKakuNumber2Rotated = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber2Rotated, "Japanese Envelope Kaku #2 Rotated", 1307, 945);

        /// <summary>
        /// Specifies a Japanese rotated envelope size (277 x 216 millimeters Kaku #3, rotated 90 degrees).
        /// </summary>
        public static readonly PaperSize JapaneseEnvelopeKakuNumber3Rotated = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber3Rotated, "Japanese Envelope Kaku #3 Rotated", 1091, 850);

        /// <summary>
        /// Specifies a Japanese rotated envelope size (235 x 120 millimeters Chou #3, rotated 90 degrees).
        /// </summary>
        public static readonly PaperSize JapaneseEnvelopeChouNumber3Rotated = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber3Rotated, "Japanese Envelope Chou #3 Rotated", 925, 472);

        /// <summary>
        /// Specifies a Japanese rotated envelope size (205 x 90 millimeters Chou #4, rotated 90 degrees).
        /// </summary>
        public static readonly PaperSize JapaneseEnvelopeChouNumber4Rotated = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber4Rotated, "Japanese Envelope Chou #4 Rotated", 807, 354);

        /// <summary>
        /// Specifies a JIS B6 paper size of 128 x 182 millimeters.
        /// </summary>
        public static readonly PaperSize B6Jis = new PaperSize(PaperKind.B6Jis, "B6 (JIS)", 504, 717);

        /// <summary>
        /// Specifies a JIS B6 rotated paper size (182 x 128 millimeters, rotated 90 degrees).
        /// </summary>
        public static readonly PaperSize B6JisRotated = new PaperSize(PaperKind.B6JisRotated, "B6 (JIS) Rotated", 717, 504);

        /// <summary>
        /// Specifies a 12 x 11 inch paper size.
        /// </summary>
        public static readonly PaperSize Standard12x11 = new PaperSize(PaperKind.Standard12x11, "12x11", 1200, 1100);

        /// <summary>Specifies a Japanese Envelope You #4.</summary>
        public static readonly PaperSize JapaneseEnvelopeYouNumber4 = new PaperSize(PaperKind.JapaneseEnvelopeYouNumber4, "Japanese Envelope You #4", 413, 925);

        /// <summary>Specifies a Japanese Envelope You #4.</summary>
        public static readonly PaperSize JapaneseEnvelopeYouNumber4Rotated = new PaperSize(PaperKind.JapaneseEnvelopeYouNumber4Rotated, "Japanese Envelope You #4 Rotated", 925, 413);

        /// <summary>Specifies a Chinese 16K envelope paper size.</summary>
        public static readonly PaperSize Prc16K = new PaperSize(PaperKind.Prc16K, "PRC 16K", 574, 846);

        /// <summary>Specifies a Chinese 32K envelope paper size.</summary>
        public static readonly PaperSize Prc32K = new PaperSize(PaperKind.Prc32K, "PRC 32K", 381, 594);

        /// <summary>
        /// Specifies a Chinese 32K envelope big paper size.
        /// </summary>
        public static readonly PaperSize Prc32KBig = new PaperSize(PaperKind.Prc32KBig, "PRC 32K(Big)", 381, 594);

        /// <summary>Specifies a Chinese 1 envelope paper size.</summary>
        public static readonly PaperSize PrcEnvelopeNumber1 = new PaperSize(PaperKind.PrcEnvelopeNumber1, "PRC Envelope #1", 402, 650);

        /// <summary>Specifies a Chinese 2 envelope paper size.</summary>
        public static readonly PaperSize PrcEnvelopeNumber2 = new PaperSize(PaperKind.PrcEnvelopeNumber2, "PRC Envelope #2", 402, 693);

        /// <summary>Specifies a Chinese 3 envelope paper size.</summary>
        public static readonly PaperSize PrcEnvelopeNumber3 = new PaperSize(PaperKind.PrcEnvelopeNumber3, "PRC Envelope #3", 492, 693);

        /// <summary>Specifies a Chinese 4 envelope paper size.</summary>
        public static readonly PaperSize PrcEnvelopeNumber4 = new PaperSize(PaperKind.PrcEnvelopeNumber4, "PRC Envelope #4", 433, 819);

        /// <summary>Specifies a Chinese 5 envelope paper size.</summary>
        public static readonly PaperSize PrcEnvelopeNumber5 = new PaperSize(PaperKind.PrcEnvelopeNumber5, "PRC Envelope #5", 433, 866);

        /// <summary>Specifies a Chinese 6 envelope paper size.</summary>
        public static readonly PaperSize PrcEnvelopeNumber6 = new PaperSize(PaperKind.PrcEnvelopeNumber6, "PRC Envelope #6", 472, 906);

        /// <summary>Specifies a Chinese 7 envelope paper size.</summary>
        public static readonly PaperSize PrcEnvelopeNumber7 = new PaperSize(PaperKind.PrcEnvelopeNumber7, "PRC Envelope #7", 630, 906);

        /// <summary>Specifies a Chinese 8 envelope paper size.</summary>
        public static readonly PaperSize PrcEnvelopeNumber8 = new PaperSize(PaperKind.PrcEnvelopeNumber8, "PRC Envelope #8", 472, 1217);

        /// <summary>Specifies a Chinese 9 envelope paper size.</summary>
        public static readonly PaperSize PrcEnvelopeNumber9 = new PaperSize(PaperKind.PrcEnvelopeNumber9, "PRC Envelope #9", 902, 1276);

        /// <summary>Specifies a Chinese 10 envelope paper size.</summary>
        public static readonly PaperSize PrcEnvelopeNumber10 = new PaperSize(PaperKind.PrcEnvelopeNumber10, "PRC Envelope #10", 1276, 1803);

        /// <summary> Specifies a PRC 16K rotated paper.</summary>
        public static readonly PaperSize Prc16KRotated = new PaperSize(PaperKind.Prc16KRotated, "PRC 16K Rotated", 846, 574);

        /// <summary> Specifies a PRC 32K rotated paper.</summary>
        public static readonly PaperSize Prc32KRotated = new PaperSize(PaperKind.Prc32KRotated, "PRC 32K Rotated", 594, 381);

        /// <summary> Specifies a PRC 32K Big rotated paper.</summary>
        public static readonly PaperSize Prc32KBigRotated = new PaperSize(PaperKind.Prc32KBigRotated, "PRC 32K(Big) Rotated", 594, 381);

        /// <summary> Specifies a Envelope #1 rotated paper.</summary>
        public static readonly PaperSize PrcEnvelopeNumber1Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber1Rotated, "PRC Envelope #1 Rotated", 650, 402);

        /// <summary> Specifies a Envelope #2 rotated paper.</summary>
        public static readonly PaperSize PrcEnvelopeNumber2Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber2Rotated, "PRC Envelope #2 Rotated", 693, 402);

        /// <summary> Specifies a Envelope #3 rotated paper.</summary>
        public static readonly PaperSize PrcEnvelopeNumber3Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber3Rotated, "PRC Envelope #3 Rotated", 693, 492);

        /// <summary> Specifies a Envelope #4 rotated paper.</summary>
        public static readonly PaperSize PrcEnvelopeNumber4Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber4Rotated, "PRC Envelope #4 Rotated", 819, 433);

        /// <summary> Specifies a Envelope #5 rotated paper.</summary>
        public static readonly PaperSize PrcEnvelopeNumber5Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber5Rotated, "PRC Envelope #5 Rotated", 866, 433);

        /// <summary> Specifies a Envelope #6 rotated paper.</summary>
        public static readonly PaperSize PrcEnvelopeNumber6Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber6Rotated, "PRC Envelope #6 Rotated", 906, 472);

        /// <summary> Specifies a Envelope #7 rotated paper.</summary>
        public static readonly PaperSize PrcEnvelopeNumber7Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber7Rotated, "PRC Envelope #7 Rotated", 906, 630);

        /// <summary> Specifies a Envelope #8 rotated paper.</summary>
        public static readonly PaperSize PrcEnvelopeNumber8Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber8Rotated, "PRC Envelope #8 Rotated", 1217, 472);

        /// <summary> Specifies a Envelope #9 rotated paper.</summary>
        public static readonly PaperSize PrcEnvelopeNumber9Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber9Rotated, "PRC Envelope #9 Rotated", 1276, 902);

        /// <summary>  Specifies a Envelope #10 rotated paper.</summary>
        public static readonly PaperSize PrcEnvelopeNumber10Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber10Rotated, "PRC Envelope #10 Rotated", 1803, 1276);
    }
}
