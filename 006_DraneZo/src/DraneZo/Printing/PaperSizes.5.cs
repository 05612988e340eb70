using System.Drawing.Printing;

namespace DraneZo.Printing
{
    /// <summary>
    /// Helper class that provides standard paper sizes.
    /// </summary>
    public static class PaperSizes
    {
        /// <summary>
        /// ANSI Letter paper size.
        /// </summary>
        public static readonly PaperSize Letter = new PaperSize(PaperKind.Letter, "Letter", 850, 1100);

        /// <summary>
        /// ANSI Letter Small paper size.
        /// </summary>
        public static readonly PaperSize LetterSmall = new PaperSize(PaperKind.LetterSmall, "Letter Small", 850, 1100);

        /// <summary>
        /// ANSI Tabloid paper size.
        /// </summary>
        public static readonly PaperSize Tabloid = new PaperSize(PaperKind.Tabloid, "Tabloid", 1100, 1700);

        /// <summary>
        /// ANSI Ledger paper size.
        /// </summary>
        public static readonly PaperSize Ledger = new PaperSize(PaperKind.Ledger, "Ledger", 1700, 1100);

        /// <summary>
        /// ANSI Legal paper size.
        /// </summary>
        public static readonly PaperSize Legal = new PaperSize(PaperKind.Legal, "Legal", 850, 1400);

        /// <summary>
        /// ANSI Statement paper size.
        /// </summary>
        public static readonly PaperSize Statement = new PaperSize(PaperKind.Statement, "Statement", 550, 850);

        /// <summary>
        /// ANSI Executive paper size.
        /// </summary>
        public static readonly PaperSize Executive = new PaperSize(PaperKind.Executive, "Executive", 725, 1050);

        /// <summary>
        /// ISO A3 paper size.
        /// </summary>
        public static readonly PaperSize A3 = new PaperSize(PaperKind.A3, "A3", 1169, 1654);

        /// <summary>
        /// ISO A4 paper size.
        /// </summary>
        public static readonly PaperSize A4 = new PaperSize(PaperKind.A4, "A4", 827, 1169);

        /// <summary>
        /// ISO A4 Small paper size.
        /// </summary>
        public static readonly PaperSize A4Small = new PaperSize(PaperKind.A4Small, "A4 Small", 827, 1169);

        /// <summary>
        /// ISO A5 paper size.
        /// </summary>
        public static readonly PaperSize A5 = new PaperSize(PaperKind.A5, "A5", 583, 827);

        /// <summary>
        /// ISO B4 paper size.
        /// </summary>
        public static readonly PaperSize B4 = new PaperSize(PaperKind.B4, "B4", 1012, 1433);

        /// <summary>
        /// ISO B5 paper size.
        /// </summary>
        public static readonly PaperSize B5 = new PaperSize(PaperKind.B5, "B5", 717, 1012);

        /// <summary>
        /// ISO Folio paper size.
        /// </summary>
        public static readonly PaperSize Folio = new PaperSize(PaperKind.Folio, "Folio", 850, 1300);

        /// <summary>
        /// ANSI Quarto paper size.
        /// </summary>
        public static readonly PaperSize Quarto = new PaperSize(PaperKind.Quarto, "Quarto", 846, 1083);

        /// <summary>
        /// ANSI Standard 10x14 paper size.
        /// </summary>
        public static readonly PaperSize Standard10x14 = new PaperSize(PaperKind.Standard10x14, "Standard 10 x 14", 1000, 1400);

        /// <summary>
        /// ANSI Standard 11x17 paper size.
        /// </summary>
        public static readonly PaperSize Standard11x17 = new PaperSize(PaperKind.Standard11x17, "Standard 11 x 17", 1100, 1700);

        /// <summary>
        /// ANSI Note paper size.
        /// </summary>
        public static readonly PaperSize Note = new PaperSize(PaperKind.Note, "Note", 850, 1100); // Same as Letter

        /// <summary>
        /// #9 Envelope paper size.
        /// </summary>
        public static readonly PaperSize Number9Envelope = new PaperSize(PaperKind.Number9Envelope, "#9 Envelope", 387, 887);

        /// <summary>
        /// #10 Envelope paper size.
        /// </summary>
        public static readonly PaperSize Number10Envelope = new PaperSize(PaperKind.Number10Envelope, "#10 Envelope", 412, 950);

        /// <summary>
        /// #11 Envelope paper size.
        /// </summary>
        public static readonly PaperSize Number11Envelope = new PaperSize(PaperKind.Number11Envelope, "#11 Envelope", 450, 1037);

        /// <summary>
        /// #12 Envelope paper size.
        /// </summary>
        public static readonly PaperSize Number12Envelope = new PaperSize(PaperKind.Number12Envelope, "#12 Envelope", 475, 1100);

        /// <summary>
        /// #14 Envelope paper size.
        /// </summary>
        public static readonly PaperSize Number14Envelope = new PaperSize(PaperKind.Number14Envelope, "#14 Envelope", 500, 1150);

        /// <summary>
        /// C size sheet paper size.
        /// </summary>
        public static readonly PaperSize CSheet = new PaperSize(PaperKind.CSheet, "C", 1700, 2200);

        /// <summary>
        /// D size sheet paper size.
        /// </summary>
        public static readonly PaperSize DSheet = new PaperSize(PaperKind.DSheet, "D", 2200, 3400);

        /// <summary>
        /// E size sheet paper size.
        /// </summary>
        public static readonly PaperSize ESheet = new PaperSize(PaperKind.ESheet, "E", 3400, 4400);

        /// <summary>
        /// DL Envelope paper size.
        /// </summary>
        public static readonly PaperSize DLEnvelope = new PaperSize(PaperKind.DLEnvelope, "DL Envelope", 433, 866);

        /// <summary>
        /// C5 Envelope paper size.
        /// </summary>
        public static readonly PaperSize C5Envelope = new PaperSize(PaperKind.C5Envelope, "C5 Envelope", 638, 902);

        /// <summary>
        /// C3 Envelope paper size.
        /// </summary>
        public static readonly PaperSize C3Envelope = new PaperSize(PaperKind.C3Envelope, "C3 Envelope", 1276, 1803);

        /// <summary>
        /// C4 Envelope paper size.
        /// </summary>
        public static readonly PaperSize C4Envelope = new PaperSize(PaperKind.C4Envelope, "C4 Envelope", 902, 1276);

        /// <summary>
        /// C6 Envelope paper size.
        /// </summary>
        public static readonly PaperSize C6Envelope = new PaperSize(PaperKind.C6Envelope, "C6 Envelope", 449, 638);

        /// <summary>
        /// C65 Envelope paper size.
        /// </summary>
        public static readonly PaperSize C65Envelope = new PaperSize(PaperKind.C65Envelope, "C65 Envelope", 449, 902);

        /// <summary>
        /// B4 Envelope paper size.
        /// </summary>
        public static readonly PaperSize B4Envelope = new PaperSize(PaperKind.B4Envelope, "B4 Envelope", 984, 1390);

        /// <summary>
        /// B5 Envelope paper size.
        /// </summary>
        public static readonly PaperSize B5Envelope = new PaperSize(PaperKind.B5Envelope, "B5 Envelope", 693, 984);

        /// <summary>
        /// B6 Envelope paper size.
        /// </summary>
        public static readonly PaperSize B6Envelope = new PaperSize(PaperKind.B6Envelope, "B6 Envelope", 693, 492);

        /// <summary>
        /// Italy Envelope paper size.
        /// </summary>
        public static readonly PaperSize ItalyEnvelope = new PaperSize(PaperKind.ItalyEnvelope, "Italy Envelope", 433, 906);

        /// <summary>
        /// Monarch Envelope paper size.
        /// </summary>
        public static readonly PaperSize MonarchEnvelope = new PaperSize(PaperKind.MonarchEnvelope, "Monarch Envelope", 387, 750);

        /// <summary>
        /// US Personal Envelope paper size.
        /// </summary>
        public static readonly PaperSize PersonalEnvelope = new PaperSize(PaperKind.PersonalEnvelope, "US Personal Envelope", 362, 650);

        /// <summary>
        /// US Standard Fanfold paper size.
        /// </summary>
        public static readonly PaperSize USStandardFanfold = new PaperSize(PaperKind.USStandardFanfold, "US Standard Fanfold", 1487, 1100);

        /// <summary>
        /// German Standard Fanfold paper size.
        /// </summary>
        public static readonly PaperSize GermanStandardFanfold = new PaperSize(PaperKind.GermanStandardFanfold,                                                                                                                                                                                                                                                                                                                                                                                                                                 "German Standard Fanfold", 850, 1200);

        /// <summary>
        /// German Legal Fanfold paper size.
        /// </summary>
        public static readonly PaperSize GermanLegalFanfold = new PaperSize(PaperKind.GermanLegalFanfold, "German Legal Fanfold", 850, 1300);

        /// <summary>
        /// ISO Standard B4 paper size.
        /// </summary>
        public static readonly PaperSize IsoB4 = new PaperSize(PaperKind.IsoB4, "ISO B4", 984, 1390);

        /// <summary>
        /// Japanese Postcard paper size.
        /// </summary>
        public static readonly PaperSize JapanesePostcard = new PaperSize(PaperKind.JapanesePostcard, "Japanese Postcard", 394, 583);

        /// <summary>
        /// Standard 9 x 11 paper size.
        /// </summary>
        public static readonly PaperSize Standard9x11 = new PaperSize(PaperKind.Standard9x11, "Standard 9 x 11", 900, 1100);

        /// <summary>
        /// Standard 10 x 11 paper size.
        /// </summary>
        public static readonly PaperSize Standard10x11 = new PaperSize(PaperKind.Standard10x11, "Standard 10 x 11", 1000, 1100);

        /// <summary>
        /// Standard 15 x 11 paper size.
        /// </summary>
        public static readonly PaperSize Standard15x11 = new PaperSize(PaperKind.Standard15x11, "Standard 15 x 11", 1500, 1100);

        /// <summary>
        /// Invite Envelope paper size.
        /// </summary>
        public static readonly PaperSize InviteEnvelope = new PaperSize(PaperKind.InviteEnvelope, "Invite Envelope", 866, 866);

        /// <summary>
        /// Letter Extra paper size.
        /// </summary>
        public static readonly PaperSize LetterExtra = new PaperSize(PaperKind.LetterExtra, "Letter Extra", 950, 1200);

        /// <summary>
        /// Legal Extra paper size.
        /// </summary>
        public static readonly PaperSize LegalExtra = new PaperSize(PaperKind.LegalExtra, "Legal Extra", 950, 1500);

        /// <summary>
        /// Tabloid Extra paper size.
        /// </summary>
        public static readonly PaperSize TabloidExtra = new PaperSize(PaperKind.TabloidExtra, "Tabloid Extra", 1169, 1800);

        /// <summary>
        /// A4 Extra paper size.
        /// </summary>
        public static readonly PaperSize A4Extra = new PaperSize(PaperKind.A4Extra, "A4 Extra", 927, 1269);

        /// <summary>
        /// Letter Transverse paper size.
        /// </summary>
        public static readonly PaperSize LetterTransverse = new PaperSize(PaperKind.LetterTransverse, "Letter Transverse", 850, 1100);

        /// <summary>
        /// A4 Transverse paper size.
        /// </summary>
        public static readonly PaperSize A4Transverse = new PaperSize(PaperKind.A4Transverse, "A4 Transverse", 827, 1169);

        /// <summary>
        /// Letter Extra Transverse paper size.
        /// </summary>
        public static readonly PaperSize LetterExtraTransverse = new PaperSize(PaperKind.LetterExtraTransverse, "Letter Extra Transverse", 950, 1200);

        /// <summary>
        /// SuperA/SuperA/A4 paper size (227 mm x 356 mm).
        /// </summary>
        public static readonly PaperSize APlus = new PaperSize(PaperKind.APlus, "SuperA", 894, 1402);

        /// <summary>
        /// SuperB/SuperB/A3 paper size (305 mm x 487 mm).
        /// </summary>
        public static readonly PaperSize BPlus = new PaperSize(PaperKind.BPlus, "SuperB", 1201, 1917);

        /// <summary>
        /// Letter Plus paper size (8.5 in x 12.69 in).
        /// </summary>
        public static readonly PaperSize LetterPlus = new PaperSize(PaperKind.LetterPlus, "Letter Plus", 850, 1269);

        /// <summary>
        /// A4 Plus paper size (210 mm x 330 mm).
        /// </summary>
        public static readonly PaperSize A4Plus = new PaperSize(PaperKind.A4Plus, "A4 Plus", 827, 1299);

        /// <summary>
        /// A5 Transverse paper size (148 mm x 210 mm).
        /// </summary>
        public static readonly PaperSize A5Transverse = new PaperSize(PaperKind.A5Transverse, "A5 Transverse", 583, 827);

        /// <summary>
        /// B5 (JIS) Transverse paper size (182 mm x 257 mm).
        /// </summary>
        public static readonly PaperSize B5Transverse = new PaperSize(PaperKind.B5Transverse, "B5 Transverse", 717, 1012); // Same as B5

        /// <summary>
        /// A3 Extra paper size (322 mm x 445 mm).
        /// </summary>
        public static readonly PaperSize A3Extra = new PaperSize(PaperKind.A3Extra, "A3 Extra", 1268, 1752);

        /// <summary>
        /// A5 Extra paper size (174 mm x 235 mm).
        /// </summary>
        public static readonly PaperSize A5Extra = new PaperSize(PaperKind.A5Extra, "A5 Extra", 685, 925);

        /// <summary>
        /// B5 (ISO) Extra paper size (201 mm x 276 mm).
        /// </summary>
        public static readonly PaperSize B5Extra = new PaperSize(PaperKind.B5Extra, "B5 Extra", 791, 1087);

        /// <summary>
        /// A2 paper size (420 mm x 594 mm).
        /// </summary>
        public static readonly PaperSize A2 = new PaperSize(PaperKind.A2, "A2", 1654, 2339);

        /// <summary>
        /// A3 Transverse paper size (297 mm x 420 mm).
        /// </summary>
        public static readonly PaperSize A3Transverse = new PaperSize(PaperKind.A3Transverse, "A3 Transverse", 1169, 1654);

        /// <summary>
        /// A3 Extra Transverse paper size (322 mm x 445 mm).
        /// </summary>
        public static readonly PaperSize A3ExtraTransverse = new PaperSize(PaperKind.A3ExtraTransverse, "A3 Extra Transverse", 1268, 1752);

        /// <summary>
        /// Japanese Double Postcard paper size (200 mm x 148 mm).
        /// </summary>
        public static readonly PaperSize JapaneseDoublePostcard = new PaperSize(PaperKind.JapaneseDoublePostcard, "Japanese Double Postcard", 787, 583);

        /// <summary>
        /// A6 paper size (105 mm x 148 mm).
        /// </summary>
        public static readonly PaperSize A6 = new PaperSize(PaperKind.A6, "A6", 413, 583);

        /// <summary>
        /// Japanese Envelope Kaku #2 paper size.
        /// </summary>
        public static readonly PaperSize JapaneseEnvelopeKakuNumber2 = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber2, "Japanese Envelope Kaku #2", 945, 1307);

        /// <summary>
        /// Japanese Envelope Kaku #3 paper size.
        /// </summary>
        public static readonly PaperSize JapaneseEnvelopeKakuNumber3 = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber3, "Japanese Envelope Kaku #3", 850, 1091);

        /// <summary>
        /// Japanese Envelope Chou #3 paper size.
        /// </summary>
        public static readonly PaperSize JapaneseEnvelopeChouNumber3 = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber3, "Japanese Envelope Chou #3", 472, 925);

        /// <summary>
        /// Japanese Envelope Chou #4 paper size.
        /// </summary>
        public static readonly PaperSize JapaneseEnvelopeChouNumber4 = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber4, "Japanese Envelope Chou #4", 354, 807);

        /// <summary>
        /// Letter Rotated paper size (11 in x 8.5 in).
        /// </summary>
        public static readonly PaperSize LetterRotated = new PaperSize(PaperKind.LetterRotated, "Letter Rotated", 1100, 850);

        /// <summary>
        /// A3 Rotated paper size (420 mm x 297 mm).
        /// </summary>
        public static readonly PaperSize A3Rotated = new PaperSize(PaperKind.A3Rotated, "A3 Rotated", 1654, 1169);

        /// <summary>
        /// A4 Rotated paper size (297 mm x 210 mm).
        /// </summary>
        public static readonly PaperSize A4Rotated = new PaperSize(PaperKind.A4Rotated, "A4 Rotated", 1169, 827);

        /// <summary>
        /// A5 Rotated paper size (210 mm x 148 mm).
        /// </summary>
        public static readonly PaperSize A5Rotated = new PaperSize(PaperKind.A5Rotated, "A5 Rotated", 827, 583);

        /// <summary>
        /// B4 (JIS) Rotated paper size (364 mm x 257 mm).
        /// </summary>
        public static readonly PaperSize B4JisRotated = new PaperSize(PaperKind.B4JisRotated, "B4 (JIS) Rotated", 1433, 1012);

        /// <summary>
        /// B5 (JIS) Rotated paper size (257 mm x 182 mm).
        /// </summary>
        public static readonly PaperSize B5JisRotated = new PaperSize(PaperKind.B5JisRotated, "B5 (JIS) Rotated", 1012, 717);

        /// <summary>
        /// Japanese Postcard Rotated paper size (148 mm x 100 mm).
        /// </summary>
        public static readonly PaperSize JapanesePostcardRotated = new PaperSize(PaperKind.JapanesePostcardRotated, "Japanese Postcard Rotated", 583, 394);

        /// <summary>
        /// Double Japanese Postcard Rotated paper size (148 mm x 200 mm).
        /// </summary>
        public static readonly PaperSize JapaneseDoublePostcardRotated = new PaperSize(PaperKind.JapaneseDoublePostcardRotated, "Double Japanese Postcard Rotated", 583, 787);

        /// <summary>
        /// A6 Rotated paper size (148 mm x 105 mm).
        /// </summary>
        public static readonly PaperSize A6Rotated = new PaperSize(PaperKind.A6Rotated, "A6 Rotated", 583, 413);

        /// <summary>
        /// Japanese Envelope Kaku Number 2 Rotated paper size (333 mm x 240 mm).
        /// </summary>
        public static readonly PaperSize JapaneseEnvelopeKakuNumber2Rotated = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber2Rotated, "Japanese Envelope Kaku Number 2 Rotated", 1307, 945);

        /// <summary>
        /// Japanese Envelope Kaku Number 3 Rotated paper size (277 mm x 216 mm).
        /// </summary>
        public static readonly PaperSize JapaneseEnvelopeKakuNumber3Rotated = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber3Rotated, "Japanese Envelope Kaku Number 3 Rotated", 1091, 850);

        /// <summary>
        /// Japanese Envelope Chou Number 3 Rotated paper size (235 mm x 120 mm).
        /// </summary>
        public static readonly PaperSize JapaneseEnvelopeChouNumber3Rotated = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber3Rotated, "Japanese Envelope Chou #3 Rotated", 925, 472);

        /// <summary>
        /// Japanese Envelope Chou Number 4 Rotated paper size (205 mm x 90 mm).
        /// </summary>
        public static readonly PaperSize JapaneseEnvelopeChouNumber4Rotated = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber4Rotated, "Japanese Envelope Chou #4 Rotated", 807, 354);

        /// <summary>
        /// B6 (JIS) paper size (128 mm x 182 mm).
        /// </summary>
        public static readonly PaperSize B6Jis = new PaperSize(PaperKind.B6Jis, "B6 (JIS)", 504, 717);

        /// <summary>
        /// B6 (JIS) Rotated paper size (182 mm x 128 mm).
        /// </summary>
        public static readonly PaperSize B6JisRotated = new PaperSize(PaperKind.B6JisRotated, "B6 (JIS) Rotated", 717, 504);

        /// <summary>
        /// 12 x 11 paper size (12 in x 11 in).
        /// </summary>
        public static readonly PaperSize Standard12x11 = new PaperSize(PaperKind.Standard12x11, "Standard 12 x 11", 1200, 1100);

        /// <summary>
        /// Japanese Envelope You #4 paper size (105 mm x 235 mm).
        /// </summary>
        public static readonly PaperSize JapaneseEnvelopeYouNumber4 = new PaperSize(PaperKind.JapaneseEnvelopeYouNumber4, "Japanese Envelope You #4", 413, 925);

        /// <summary>
        /// Japanese Envelope You #4 Rotated paper size (235 mm x 105 mm).
        /// </summary>
        public static readonly PaperSize JapaneseEnvelopeYouNumber4Rotated = new PaperSize(PaperKind.JapaneseEnvelopeYouNumber4Rotated, "Japanese Envelope You #4 Rotated", 925, 413);

        /// <summary>
        /// People's Republic of China (PRC) 16K paper size (146 mm x 215 mm).
        /// </summary>
        public static readonly PaperSize Prc16K = new PaperSize(PaperKind.Prc16K, "PRC 16K", 574, 846);

        /// <summary>
        /// People's Republic of China (PRC) 32K paper size (97 mm x 151 mm).
        /// </summary>
        public static readonly PaperSize Prc32K = new PaperSize(PaperKind.Prc32K, "PRC 32K", 381, 594);

        /// <summary>
        /// People's Republic of China (PRC) 32K Big paper size (97 mm x 151 mm).
        /// </summary>
        public static readonly PaperSize Prc32KBig = new PaperSize(PaperKind.Prc32KBig, "PRC 32K(Big)", 381, 594);

        /// <summary>
        /// People's Republic of China (PRC) #1 Envelope paper size (102 mm x 165 mm).
        /// </summary>
        public static readonly PaperSize PrcEnvelopeNumber1 = new PaperSize(PaperKind.PrcEnvelopeNumber1, "PRC Envelope #1", 402, 650);

        /// <summary>
        /// People's Republic of China (PRC) #2 Envelope paper size (102 mm x 176 mm).
        /// </summary>
        public static readonly PaperSize PrcEnvelopeNumber2 = new PaperSize(PaperKind.PrcEnvelopeNumber2, "PRC Envelope #2", 402, 693);

        /// <summary>
        /// People's Republic of China (PRC) #3 Envelope paper size (125 mm x 176 mm).
        /// </summary>
        public static readonly PaperSize PrcEnvelopeNumber3 = new PaperSize(PaperKind.PrcEnvelopeNumber3, "PRC Envelope #3", 492, 693);

        /// <summary>
        /// People's Republic of China (PRC) #4 Envelope paper size (110 mm x 208 mm).
        /// </summary>
        public static readonly PaperSize PrcEnvelopeNumber4 = new PaperSize(PaperKind.PrcEnvelopeNumber4, "PRC Envelope #4", 433, 819);

        /// <summary>
        /// People's Republic of China (PRC) #5 Envelope paper size (110 mm x 220 mm).
        /// </summary>
        public static readonly PaperSize PrcEnvelopeNumber5 = new PaperSize(PaperKind.PrcEnvelopeNumber5, "PRC Envelope #5", 433, 866);

        /// <summary>
        /// People's Republic of China (PRC) #6 Envelope paper size (120 mm x 230 mm).
        /// </summary>
        public static readonly PaperSize PrcEnvelopeNumber6 = new PaperSize(PaperKind.PrcEnvelopeNumber6, "PRC Envelope #6", 472, 906);

        /// <summary>
        /// People's Republic of China (PRC) #7 Envelope paper size (160 mm x 230 mm).
        /// </summary>
        public static readonly PaperSize PrcEnvelopeNumber7 = new PaperSize(PaperKind.PrcEnvelopeNumber7, "PRC Envelope #7", 630, 906);

        /// <summary>
        /// People's Republic of China (PRC) #8 Envelope paper size (120 mm x 309 mm).
        /// </summary>
        public static readonly PaperSize PrcEnvelopeNumber8 = new PaperSize(PaperKind.PrcEnvelopeNumber8, "PRC Envelope #8", 472, 1217);

        /// <summary>
        /// People's Republic of China (PRC) #9 Envelope paper size (229 mm x 324 mm).
        /// </summary>
        public static readonly PaperSize PrcEnvelopeNumber9 = new PaperSize(PaperKind.PrcEnvelopeNumber9, "PRC Envelope #9", 902, 1276);

        /// <summary>
        /// People's Republic of China (PRC) #10 Envelope paper size (324 mm x 458 mm).
        /// </summary>
        public static readonly PaperSize PrcEnvelopeNumber10 = new PaperSize(PaperKind.PrcEnvelopeNumber10, "PRC Envelope #10", 1276, 1803);

        /// <summary>
        /// People's Republic of China (PRC) 16K Rotated paper size (215 mm x 146 mm).
        /// </summary>
        public static readonly PaperSize Prc16KRotated = new PaperSize(PaperKind.Prc16KRotated, "PRC 16K Rotated", 846, 574);

        /// <summary>
        /// People's Republic of China (PRC) 32K Rotated paper size (151 mm x 97 mm).
        /// </summary>
        public static readonly PaperSize Prc32KRotated = new PaperSize(PaperKind.Prc32KRotated, "PRC 32K Rotated", 594, 381);

        /// <summary>
        /// People's Republic of China (PRC) 32K Big Rotated paper size (151 mm x 97 mm).
        /// </summary>
        public static readonly PaperSize Prc32KBigRotated = new PaperSize(PaperKind.Prc32KBigRotated, "PRC 32K(Big) Rotated", 594, 381);

        /// <summary>
        /// People's Republic of China (PRC) #1 Envelope Rotated paper size (165 mm x 102 mm).
        /// </summary>
        public static readonly PaperSize PrcEnvelopeNumber1Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber1Rotated, "PRC Envelope #1 Rotated", 650, 402);

        /// <summary>
        /// People's Republic of China (PRC) #2 Envelope Rotated paper size (176 mm x 102 mm).
        /// </summary>
        public static readonly PaperSize PrcEnvelopeNumber2Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber2Rotated, "PRC Envelope #2 Rotated", 693, 402);

        /// <summary>
        /// People's Republic of China (PRC) #3 Envelope Rotated paper size (176 mm x 125 mm).
        /// </summary>
        public static readonly PaperSize PrcEnvelopeNumber3Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber3Rotated, "PRC Envelope #3 Rotated", 693, 492);

        /// <summary>
        /// People's Republic of China (PRC) #4 Envelope Rotated paper size (208 mm x 110 mm).
        /// </summary>
        public static readonly PaperSize PrcEnvelopeNumber4Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber4Rotated, "PRC Envelope #4 Rotated", 819, 433);

        /// <summary>
        /// People's Republic of China (PRC) #5 Envelope Rotated paper size (220 mm x 110 mm).
        /// </summary>
        public static readonly PaperSize PrcEnvelopeNumber5Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber5Rotated, "PRC Envelope #5 Rotated", 866, 433);

        /// <summary>
        /// People's Republic of China (PRC) #6 Envelope Rotated paper size (230 mm x 120 mm).
        /// </summary>
        public static readonly PaperSize PrcEnvelopeNumber6Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber6Rotated, "PRC Envelope #6 Rotated", 906, 472);

        /// <summary>
        /// People's Republic of China (PRC) #7 Envelope Rotated paper size (230 mm x 160 mm).
        /// </summary>
        public static readonly PaperSize PrcEnvelopeNumber7Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber7Rotated, "PRC Envelope #7 Rotated", 906, 630);

        /// <summary>
        /// People's Republic of China (PRC) #8 Envelope Rotated paper size (309 mm x 120 mm).
        /// </summary>
        public static readonly PaperSize PrcEnvelopeNumber8Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber8Rotated, "PRC Envelope #8 Rotated", 1217, 472);

        /// <summary>
        /// People's Republic of China (PRC) #9 Envelope Rotated paper size (324 mm x 229 mm).
        /// </summary>
        public static readonly PaperSize PrcEnvelopeNumber9Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber9Rotated, "PRC Envelope #9 Rotated", 1276, 902);

        /// <summary>
        /// People's Republic of China (PRC) #10 Envelope Rotated paper size (458 mm x 324 mm).
        /// </summary>
        public static readonly PaperSize PrcEnvelopeNumber10Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber10Rotated, "PRC Envelope #10 Rotated", 1803, 1276);
    }
}
