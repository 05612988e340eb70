namespace DraneZo.Printing
{
    /// <summary>
    /// Specifies the predefined paper sizes.
    /// </summary>
    public static class PaperSizes
    {
        /// <summary>
        /// Specifies a value representing 8.5 by 11 inches (Letter).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Letter.</remarks>
        public static readonly PaperSize Letter = new PaperSize(PaperKind.Letter, StringTable3.fnyf(-1479701315), 850, 1100);

        /// <summary>
        /// Specifies a value representing 8.5 by 11 inches (LetterSmall).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.LetterSmall.</remarks>
        public static readonly PaperSize LetterSmall = new PaperSize(PaperKind.LetterSmall, StringTable3.fnyf(-1480131579), 850, 1100);

        /// <summary>
        /// Specifies a value representing 11 by 17 inches (Tabloid).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Tabloid.</remarks>
        public static readonly PaperSize Tabloid = new PaperSize(PaperKind.Tabloid, StringTable3.fnyf(-1480131530), 1100, 1700);

        /// <summary>
        /// Specifies a value representing 17 by 11 inches (Ledger).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Ledger.</remarks>
        public static readonly PaperSize Ledger = new PaperSize(PaperKind.Ledger, StringTable3.fnyf(-1479700668), 1700, 1100);

        /// <summary>
        /// Specifies a value representing 8.5 by 14 inches (Legal).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Legal.</remarks>
        public static readonly PaperSize Legal = new PaperSize(PaperKind.Legal, StringTable3.fnyf(-1479701336), 850, 1400);

        /// <summary>
        /// Specifies a value representing 5.5 by 8.5 inches (Statement).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Statement.</remarks>
        public static readonly PaperSize Statement = new PaperSize(PaperKind.Statement, StringTable3.fnyf(-1480131548), 550, 850);

        /// <summary>
        /// Specifies a value representing 7.25 by 10.5 inches (Executive).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Executive.</remarks>
        public static readonly PaperSize Executive = new PaperSize(PaperKind.Executive, StringTable3.fnyf(-1479700652), 725, 1050);

        /// <summary>
        /// Specifies a value representing 297 by 420 millimeters (A3).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.A3.</remarks>
        public static readonly PaperSize A3 = new PaperSize(PaperKind.A3, StringTable3.fnyf(-1479701376), 1169, 1654);

        /// <summary>
        /// Specifies a value representing 210 by 297 millimeters (A4).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.A4.</remarks>
        public static readonly PaperSize A4 = new PaperSize(PaperKind.A4, StringTable3.fnyf(-1479681125), 827, 1169);

        /// <summary>
        /// Specifies a value representing 210 by 297 millimeters (A4Small).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.A4Small.</remarks>
        public static readonly PaperSize A4Small = new PaperSize(PaperKind.A4Small, StringTable3.fnyf(-1480131372), 827, 1169);

        /// <summary>
        /// Specifies a value representing 148 by 210 millimeters (A5).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.A5.</remarks>
        public static readonly PaperSize A5 = new PaperSize(PaperKind.A5, StringTable3.fnyf(-1479701365), 583, 827);

        /// <summary>
        /// Specifies a value representing 257 by 364 millimeters (B4).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.B4.</remarks>
        public static readonly PaperSize B4 = new PaperSize(PaperKind.B4, StringTable3.fnyf(-1480131387), 1012, 1433);

        /// <summary>
        /// Specifies a value representing 182 by 257 millimeters (B5).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.B5.</remarks>
        public static readonly PaperSize B5 = new PaperSize(PaperKind.B5, StringTable3.fnyf(-1480131342), 717, 1012);

        /// <summary>
        /// Specifies a value representing 8.5 by 13 inches (Folio).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Folio.</remarks>
        public static readonly PaperSize Folio = new PaperSize(PaperKind.Folio, StringTable3.fnyf(-1480131357), 850, 1300);

        /// <summary>
        /// Specifies a value representing 215 by 275 millimeters (Quarto).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Quarto.</remarks>
        public static readonly PaperSize Quarto = new PaperSize(PaperKind.Quarto, StringTable3.fnyf(-1480131345), 846, 1083);

        /// <summary>
        /// Specifies a value representing 10 by 14 inches (Standard10x14).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Standard10x14.</remarks>
        public static readonly PaperSize Standard10x14 = new PaperSize(PaperKind.Standard10x14, StringTable3.fnyf(-1480131430), 1000, 1400);

        /// <summary>
        /// Specifies a value representing 11 by 17 inches (Standard11x17).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Standard11x17.</remarks>
        public static readonly PaperSize Standard11x17 = new PaperSize(PaperKind.Standard11x17, StringTable3.fnyf(-1480131448), 1100, 1700);

        /// <summary>
        /// Specifies a value representing 8.5 by 11 inches (Note).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Note.</remarks>
        public static readonly PaperSize Note = new PaperSize(PaperKind.Note, StringTable3.fnyf(-1480415873), 850, 1100);

        /// <summary>
        /// Specifies a value representing 3.875 by 8.875 inches (Number9Envelope).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Number9Envelope.</remarks>
        public static readonly PaperSize Number9Envelope = new PaperSize(PaperKind.Number9Envelope, StringTable3.fnyf(-1480131402), 387, 887);

        /// <summary>
        /// Specifies a value representing 4.125 by 9.5 inches (Number10Envelope).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Number10Envelope.</remarks>
        public static readonly PaperSize Number10Envelope = new PaperSize(PaperKind.Number10Envelope, StringTable3.fnyf(-1480131416), 412, 950);

        /// <summary>
        /// Specifies a value representing 4.5 by 10.375 inches (Number11Envelope).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Number11Envelope.</remarks>
        public static readonly PaperSize Number11Envelope = new PaperSize(PaperKind.Number11Envelope, StringTable3.fnyf(-1480130723), 450, 1037);

        /// <summary>
        /// Specifies a value representing 4.75 by 11 inches (Number12Envelope).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Number12Envelope.</remarks>
        public static readonly PaperSize Number12Envelope = new PaperSize(PaperKind.Number12Envelope, StringTable3.fnyf(-1480130737), 475, 1100);

        /// <summary>
        /// Specifies a value representing 5 by 11.5 inches (Number14Envelope).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Number14Envelope.</remarks>
        public static readonly PaperSize Number14Envelope = new PaperSize(PaperKind.Number14Envelope, StringTable3.fnyf(-1480130720), 500, 1150);

        /// <summary>
        /// Specifies a value representing 17 by 22 inches (CSheet).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.CSheet.</remarks>
        public static readonly PaperSize CSheet = new PaperSize(PaperKind.CSheet, StringTable3.fnyf(-1480130795), 1700, 2200);

        /// <summary>
        /// Specifies a value representing 22 by 34 inches (DSheet).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.DSheet.</remarks>
        public static readonly PaperSize DSheet = new PaperSize(PaperKind.DSheet, StringTable3.fnyf(-1480130810), 2200, 3400);

        /// <summary>
        /// Specifies a value representing 34 by 44 inches (ESheet).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.ESheet.</remarks>
        public static readonly PaperSize ESheet = new PaperSize(PaperKind.ESheet, StringTable3.fnyf(-1480130757), 3400, 4400);

        /// <summary>
        /// Specifies a value representing 110 by 220 millimeters (DLEnvelope).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.DLEnvelope.</remarks>
        public static readonly PaperSize DLEnvelope = new PaperSize(PaperKind.DLEnvelope, StringTable3.fnyf(-1480130772), 433, 866);

        /// <summary>
        /// Specifies a value representing 162 by 229 millimeters (C5Envelope).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.C5Envelope.</remarks>
        public static readonly PaperSize C5Envelope = new PaperSize(PaperKind.C5Envelope, StringTable3.fnyf(-1480130594), 638, 902);

        /// <summary>
        /// Specifies a value representing 324 by 458 millimeters (C3Envelope).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.C3Envelope.</remarks>
        public static readonly PaperSize C3Envelope = new PaperSize(PaperKind.C3Envelope, StringTable3.fnyf(-1480130576), 1276, 1803);

        /// <summary>
        /// Specifies a value representing 229 by 324 millimeters (C4Envelope).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.C4Envelope.</remarks>
        public static readonly PaperSize C4Envelope = new PaperSize(PaperKind.C4Envelope, StringTable3.fnyf(-1480130590), 902, 1276);

        /// <summary>
        /// Specifies a value representing 114 by 162 millimeters (C6Envelope).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.C6Envelope.</remarks>
        public static readonly PaperSize C6Envelope = new PaperSize(PaperKind.C6Envelope, StringTable3.fnyf(-1480130668), 449, 638);

        /// <summary>
        /// Specifies a value representing 114 by 229 millimeters (C65Envelope).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.C65Envelope.</remarks>
        public static readonly PaperSize C65Envelope = new PaperSize(PaperKind.C65Envelope, StringTable3.fnyf(-1480130682), 449, 902);

        /// <summary>
        /// Specifies a value representing 250 by 353 millimeters (B4Envelope).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.B4Envelope.</remarks>
        public static readonly PaperSize B4Envelope = new PaperSize(PaperKind.B4Envelope, StringTable3.fnyf(-1480130629), 984, 1390);

        /// <summary>
        /// Specifies a value representing 176 by 250 millimeters (B5Envelope).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.B5Envelope.</remarks>
        public static readonly PaperSize B5Envelope = new PaperSize(PaperKind.B5Envelope, StringTable3.fnyf(-1480130643), 693, 984);

        /// <summary>
        /// Specifies a value representing 176 by 125 millimeters (B6Envelope).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.B6Envelope.</remarks>
        public static readonly PaperSize B6Envelope = new PaperSize(PaperKind.B6Envelope, StringTable3.fnyf(-1480130977), 693, 492);

        /// <summary>
        /// Specifies a value representing 110 by 230 millimeters (ItalyEnvelope).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.ItalyEnvelope.</remarks>
        public static readonly PaperSize ItalyEnvelope = new PaperSize(PaperKind.ItalyEnvelope, StringTable3.fnyf(-1480130959), 433, 906);

        /// <summary>
        /// Specifies a value representing 3.875 by 7.5 inches (MonarchEnvelope).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.MonarchEnvelope.</remarks>
        public static readonly PaperSize MonarchEnvelope = new PaperSize(PaperKind.MonarchEnvelope, StringTable3.fnyf(-1480130946), 387, 750);

        /// <summary>
        /// Specifies a value representing 3.625 by 6.5 inches (PersonalEnvelope).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.PersonalEnvelope.</remarks>
        public static readonly PaperSize PersonalEnvelope = new PaperSize(PaperKind.PersonalEnvelope, StringTable3.fnyf(-1480131049), 362, 650);

        /// <summary>
        /// Specifies a value representing 14.875 by 11 inches (USStandardFanfold).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.USStandardFanfold.</remarks>
        public static readonly PaperSize USStandardFanfold = new PaperSize(PaperKind.USStandardFanfold, StringTable3.fnyf(-1480131062), 1487, 1100);

        /// <summary>
        /// Specifies a value representing 8.5 by 12 inches (GermanStandardFanfold).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.GermanStandardFanfold.</remarks>
        public static readonly PaperSize GermanStandardFanfold = new PaperSize(PaperKind.GermanStandardFanfold, StringTable3.fnyf(-1480131034), 850, 1200);

        /// <summary>
        /// Specifies a value representing 8.5 by 13 inches (GermanLegalFanfold).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.GermanLegalFanfold.</remarks>
        public static readonly PaperSize GermanLegalFanfold = new PaperSize(PaperKind.GermanLegalFanfold, StringTable3.fnyf(-1480130876), 850, 1300);

        /// <summary>
        /// Specifies a value representing 250 by 353 millimeters (IsoB4).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.IsoB4.</remarks>
        public static readonly PaperSize IsoB4 = new PaperSize(PaperKind.IsoB4, StringTable3.fnyf(-1480130847), 984, 1390);

        /// <summary>
        /// Specifies a value representing 100 by 148 millimeters (JapanesePostcard).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.JapanesePostcard.</remarks>
        public static readonly PaperSize JapanesePostcard = new PaperSize(PaperKind.JapanesePostcard, StringTable3.fnyf(-1480130834), 394, 583);

        /// <summary>
        /// Specifies a value representing 9 by 11 inches (Standard9x11).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Standard9x11.</remarks>
        public static readonly PaperSize Standard9x11 = new PaperSize(PaperKind.Standard9x11, StringTable3.fnyf(-1480130938), 900, 1100);

        /// <summary>
        /// Specifies a value representing 10 by 11 inches (Standard10x11).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Standard10x11.</remarks>
        public static readonly PaperSize Standard10x11 = new PaperSize(PaperKind.Standard10x11, StringTable3.fnyf(-1480130891), 1000, 1100);

        /// <summary>
        /// Specifies a value representing 15 by 11 inches (Standard15x11).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Standard15x11.</remarks>
        public static readonly PaperSize Standard15x11 = new PaperSize(PaperKind.Standard15x11, StringTable3.fnyf(-1480130909), 1500, 1100);

        /// <summary>
        /// Specifies a value representing 220 by 220 millimeters (InviteEnvelope).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.InviteEnvelope.</remarks>
        public static readonly PaperSize InviteEnvelope = new PaperSize(PaperKind.InviteEnvelope, StringTable3.fnyf(-1480162991), 866, 866);

        /// <summary>
        /// Specifies a value representing 9.5 by 12 inches (LetterExtra).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.LetterExtra.</remarks>
        public static readonly PaperSize LetterExtra = new PaperSize(PaperKind.LetterExtra, StringTable3.fnyf(-1480163001), 950, 1200);

        /// <summary>
        /// Specifies a value representing 9.5 by 15 inches (LegalExtra).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.LegalExtra.</remarks>
        public static readonly PaperSize LegalExtra = new PaperSize(PaperKind.LegalExtra, StringTable3.fnyf(-1480162952), 950, 1500);

        /// <summary>
        /// Specifies a value representing 11.69 by 18 inches (TabloidExtra).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.TabloidExtra.</remarks>
        public static readonly PaperSize TabloidExtra = new PaperSize(PaperKind.TabloidExtra, StringTable3.fnyf(-1480162966), 1169, 1800);

        /// <summary>
        /// Specifies a value representing 9.27 by 12.69 inches (A4Extra).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.A4Extra.</remarks>
        public static readonly PaperSize A4Extra = new PaperSize(PaperKind.A4Extra, StringTable3.fnyf(-1480163042), 927, 1269);

        /// <summary>
        /// Specifies a value representing 8.5 by 11 inches to be printed transverse mode (LetterTransverse).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.LetterTransverse.</remarks>
        public static readonly PaperSize LetterTransverse = new PaperSize(PaperKind.LetterTransverse, StringTable3.fnyf(-1480163057), 850, 1100);

        /// <summary>
        /// Specifies a value representing 8.27 by 11.69 inches to be printed transverse mode (A4Transverse).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.A4Transverse.</remarks>
        public static readonly PaperSize A4Transverse = new PaperSize(PaperKind.A4Transverse, StringTable3.fnyf(-1480163033), 827, 1169);

        /// <summary>
        /// Specifies a value representing 9.5 by 12 inches to be printed transverse mode (LetterExtraTransverse).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.LetterExtraTransverse.</remarks>
        public static readonly PaperSize LetterExtraTransverse = new PaperSize(PaperKind.LetterExtraTransverse, StringTable3.fnyf(-1480162853), 950, 1200);

        /// <summary>
        /// Specifies a value representing 227 by 356 millimeters (APlus).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.APlus.</remarks>
        public static readonly PaperSize APlus = new PaperSize(PaperKind.APlus, StringTable3.fnyf(-1480162823), 894, 1402);

        /// <summary>
        /// Specifies a value representing 305 by 487 millimeters (BPlus).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.BPlus.</remarks>
        public static readonly PaperSize BPlus = new PaperSize(PaperKind.BPlus, StringTable3.fnyf(-1480162841), 1201, 1917);

        /// <summary>
        /// Specifies a value representing 8.5 by 12.69 inches (LetterPlus).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.LetterPlus.</remarks>
        public static readonly PaperSize LetterPlus = new PaperSize(PaperKind.LetterPlus, StringTable3.fnyf(-1480162923), 850, 1269);

        /// <summary>
        /// Specifies a value representing 210 by 330 millimeters (A4Plus).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.A4Plus.</remarks>
        public static readonly PaperSize A4Plus = new PaperSize(PaperKind.A4Plus, StringTable3.fnyf(-1480162937), 827, 1299);

        /// <summary>
        /// Specifies a value representing 148 by 210 millimeters to be printed transverse mode (A5Transverse).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.A5Transverse.</remarks>
        public static readonly PaperSize A5Transverse = new PaperSize(PaperKind.A5Transverse, StringTable3.fnyf(-1480162891), 583, 827);

        /// <summary>
        /// Specifies a value representing 182 by 257 millimeters to be printed transverse mode (B5Transverse).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.B5Transverse.</remarks>
        public static readonly PaperSize B5Transverse = new PaperSize(PaperKind.B5Transverse, StringTable3.fnyf(-1480162903), 717, 1012);

        /// <summary>
        /// Specifies a value representing 322 by 445 millimeters (A3Extra).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.A3Extra.</remarks>
        public static readonly PaperSize A3Extra = new PaperSize(PaperKind.A3Extra, StringTable3.fnyf(-1480163261), 1268, 1752);

        /// <summary>
        /// Specifies a value representing 174 by 235 millimeters (A5Extra).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.A5Extra.</remarks>
        public static readonly PaperSize A5Extra = new PaperSize(PaperKind.A5Extra, StringTable3.fnyf(-1480163216), 685, 925);

        /// <summary>
        /// Specifies a value representing 201 by 276 millimeters (B5Extra).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.B5Extra.</remarks>
        public static readonly PaperSize B5Extra = new PaperSize(PaperKind.B5Extra, StringTable3.fnyf(-1480163231), 791, 1087);

        /// <summary>
        /// Specifies a value representing 420 by 594 millimeters (A2).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.A2.</remarks>
        public static readonly PaperSize A2 = new PaperSize(PaperKind.A2, StringTable3.fnyf(-1480163308), 1654, 2339);

        /// <summary>
        /// Specifies a value representing 297 by 420 millimeters to be printed transverse mode (A3Transverse).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.A3Transverse.</remarks>
        public static readonly PaperSize A3Transverse = new PaperSize(PaperKind.A3Transverse, StringTable3.fnyf(-1480163297), 1169, 1654);

        /// <summary>
        /// Specifies a value representing 322 by 445 millimeters to be printed transverse mode (A3ExtraTransverse).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.A3ExtraTransverse.</remarks>
        public static readonly PaperSize A3ExtraTransverse = new PaperSize(PaperKind.A3ExtraTransverse, StringTable3.fnyf(-1480163277), 1268, 1752);

        /// <summary>
        /// Specifies a value representing 200 by 148 millimeters (JapaneseDoublePostcard).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.JapaneseDoublePostcard.</remarks>
        public static readonly PaperSize JapaneseDoublePostcard = new PaperSize(PaperKind.JapaneseDoublePostcard, StringTable3.fnyf(-1480163283), 787, 583);

        /// <summary>
        /// Specifies a value representing 105 by 148 millimeters (A6).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.A6.</remarks>
        public static readonly PaperSize A6 = new PaperSize(PaperKind.A6, StringTable3.fnyf(-1479701326), 413, 583);

        /// <summary>
        /// Specifies a value representing 240 by 332 millimeters (JapaneseEnvelopeKakuNumber2).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.JapaneseEnvelopeKakuNumber2.</remarks>
        public static readonly PaperSize JapaneseEnvelopeKakuNumber2 = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber2, StringTable3.fnyf(-1480163126), 945, 1307);

        /// <summary>
        /// Specifies a value representing 216 by 277 millimeters (JapaneseEnvelopeKakuNumber3).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.JapaneseEnvelopeKakuNumber3.</remarks>
        public static readonly PaperSize JapaneseEnvelopeKakuNumber3 = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber3, StringTable3.fnyf(-1480163094), 850, 1091);

        /// <summary>
        /// Specifies a value representing 120 by 235 millimeters (JapaneseEnvelopeChouNumber3).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.JapaneseEnvelopeChouNumber3.</remarks>
        public static readonly PaperSize JapaneseEnvelopeChouNumber3 = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber3, StringTable3.fnyf(-1480163190), 472, 925);

        /// <summary>
        /// Specifies a value representing 90 by 205 millimeters (JapaneseEnvelopeChouNumber4).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.JapaneseEnvelopeChouNumber4.</remarks>
        public static readonly PaperSize JapaneseEnvelopeChouNumber4 = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber4, StringTable3.fnyf(-1480163158), 354, 807);

        /// <summary>
        /// Specifies a value representing 11 by 8.5 inches, rotated 90 degrees (LetterRotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.LetterRotated.</remarks>
        public static readonly PaperSize LetterRotated = new PaperSize(PaperKind.LetterRotated, StringTable3.fnyf(-1480162486), 1100, 850);

        /// <summary>
        /// Specifies a value representing 420 by 297 millimeters, rotated 90 degrees (A3Rotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.A3Rotated.</remarks>
        public static readonly PaperSize A3Rotated = new PaperSize(PaperKind.A3Rotated, StringTable3.fnyf(-1480162463), 1654, 1169);

        /// <summary>
        /// Specifies a value representing 297 by 210 millimeters, rotated 90 degrees (A4Rotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.A4Rotated.</remarks>
        public static readonly PaperSize A4Rotated = new PaperSize(PaperKind.A4Rotated, StringTable3.fnyf(-1480162544), 1169, 827);

        /// <summary>
        /// Specifies a value representing 210 by 148 millimeters, rotated 90 degrees (A5Rotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.A5Rotated.</remarks>
        public static readonly PaperSize A5Rotated = new PaperSize(PaperKind.A5Rotated, StringTable3.fnyf(-1480162557), 827, 583);

        /// <summary>
        /// Specifies a value representing 364 by 257 millimeters, rotated 90 degrees (B4JisRotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.B4JisRotated.</remarks>
        public static readonly PaperSize B4JisRotated = new PaperSize(PaperKind.B4JisRotated, StringTable3.fnyf(-1480162510), 1433, 1012);

        /// <summary>
        /// Specifies a value representing 257 by 182 millimeters, rotated 90 degrees (B5JisRotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.B5JisRotated.</remarks>
        public static readonly PaperSize B5JisRotated = new PaperSize(PaperKind.B5JisRotated, StringTable3.fnyf(-1480162517), 1012, 717);

        /// <summary>
        /// Specifies a value representing 148 by 100 millimeters, rotated 90 degrees (JapanesePostcardRotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.JapanesePostcardRotated.</remarks>
        public static readonly PaperSize JapanesePostcardRotated = new PaperSize(PaperKind.JapanesePostcardRotated, StringTable3.fnyf(-1480162368), 583, 394);

        /// <summary>
        /// Specifies a value representing 148 by 200 millimeters, rotated 90 degrees (JapaneseDoublePostcardRotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.JapaneseDoublePostcardRotated.</remarks>
        public static readonly PaperSize JapaneseDoublePostcardRotated = new PaperSize(PaperKind.JapaneseDoublePostcardRotated, StringTable3.fnyf(-1480162336), 583, 787);

        /// <summary>
        /// Specifies a value representing 148 by 105 millimeters, rotated 90 degrees (A6Rotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.A6Rotated.</remarks>
        public static readonly PaperSize A6Rotated = new PaperSize(PaperKind.A6Rotated, StringTable3.fnyf(-1480162423), 583, 413);

        /// <summary>
        /// Specifies a value representing 332 by 240 millimeters, rotated 90 degrees (JapaneseEnvelopeKakuNumber2Rotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.JapaneseEnvelopeKakuNumber2Rotated.</remarks>
        public static readonly PaperSize JapaneseEnvelopeKakuNumber2Rotated = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber2Rotated, StringTable3.fnyf(-1480162376), 1307, 945);

        /// <summary>
        /// Specifies a value representing 277 by 216 millimeters, rotated 90 degrees (JapaneseEnvelopeKakuNumber3Rotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.JapaneseEnvelopeKakuNumber3Rotated.</remarks>
        public static readonly PaperSize JapaneseEnvelopeKakuNumber3Rotated = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber3Rotated, StringTable3.fnyf(-1480162752), 1091, 850);

        /// <summary>
        /// Specifies a value representing 235 by 120 millimeters, rotated 90 degrees (JapaneseEnvelopeChouNumber3Rotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.JapaneseEnvelopeChouNumber3Rotated.</remarks>
        public static readonly PaperSize JapaneseEnvelopeChouNumber3Rotated = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber3Rotated, StringTable3.fnyf(-1480162712), 925, 472);

        /// <summary>
        /// Specifies a value representing 205 by 90 millimeters, rotated 90 degrees (JapaneseEnvelopeChouNumber4Rotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.JapaneseEnvelopeChouNumber4Rotated.</remarks>
        public static readonly PaperSize JapaneseEnvelopeChouNumber4Rotated = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber4Rotated, StringTable3.fnyf(-1480162768), 807, 354);

        /// <summary>
        /// Specifies a value representing 128 by 182 millimeters (B6Jis).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.B6Jis.</remarks>
        public static readonly PaperSize B6Jis = new PaperSize(PaperKind.B6Jis, StringTable3.fnyf(-1480162600), 504, 717);

        /// <summary>
        /// Specifies a value representing 182 by 128 millimeters, rotated 90 degrees (B6JisRotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.B6JisRotated.</remarks>
        public static readonly PaperSize B6JisRotated = new PaperSize(PaperKind.B6JisRotated, StringTable3.fnyf(-1480162615), 717, 504);

        /// <summary>
        /// Specifies a value representing 12 by 11 inches (Standard12x11).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Standard12x11.</remarks>
        public static readonly PaperSize Standard12x11 = new PaperSize(PaperKind.Standard12x11, StringTable3.fnyf(-1480162562), 1200, 1100);

        /// <summary>
        /// Specifies a value representing 105 by 235 millimeters (JapaneseEnvelopeYouNumber4).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.JapaneseEnvelopeYouNumber4.</remarks>
        public static readonly PaperSize JapaneseEnvelopeYouNumber4 = new PaperSize(PaperKind.JapaneseEnvelopeYouNumber4, StringTable3.fnyf(-1480162580), 413, 925);

        /// <summary>
        /// Specifies a value representing 235 by 105 millimeters, rotated 90 degrees (JapaneseEnvelopeYouNumber4Rotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.JapaneseEnvelopeYouNumber4Rotated.</remarks>
        public static readonly PaperSize JapaneseEnvelopeYouNumber4Rotated = new PaperSize(PaperKind.JapaneseEnvelopeYouNumber4Rotated, StringTable3.fnyf(-1480162675), 925, 413);

        /// <summary>
        /// Specifies a value representing 146 by 215 millimeters (Prc16K).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Prc16K.</remarks>
        public static readonly PaperSize Prc16K = new PaperSize(PaperKind.Prc16K, StringTable3.fnyf(-1480161966), 574, 846);

        /// <summary>
        /// Specifies a value representing 97 by 151 millimeters (Prc32K).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Prc32K.</remarks>
        public static readonly PaperSize Prc32K = new PaperSize(PaperKind.Prc32K, StringTable3.fnyf(-1480161984), 381, 594);

        /// <summary>
        /// Specifies a value representing 97 by 151 millimeters (Prc32KBig).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Prc32KBig.</remarks>
        public static readonly PaperSize Prc32KBig = new PaperSize(PaperKind.Prc32KBig, StringTable3.fnyf(-1480161970), 381, 594);

        /// <summary>
        /// Specifies a value representing 102 by 165 millimeters (PrcEnvelopeNumber1).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.PrcEnvelopeNumber1.</remarks>
        public static readonly PaperSize PrcEnvelopeNumber1 = new PaperSize(PaperKind.PrcEnvelopeNumber1, StringTable3.fnyf(-1480161952), 402, 650);

        /// <summary>
        /// Specifies a value representing 102 by 176 millimeters (PrcEnvelopeNumber2).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.PrcEnvelopeNumber2.</remarks>
        public static readonly PaperSize PrcEnvelopeNumber2 = new PaperSize(PaperKind.PrcEnvelopeNumber2, StringTable3.fnyf(-1480162026), 402, 693);

        /// <summary>
        /// Specifies a value representing 125 by 176 millimeters (PrcEnvelopeNumber3).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.PrcEnvelopeNumber3.</remarks>
        public static readonly PaperSize PrcEnvelopeNumber3 = new PaperSize(PaperKind.PrcEnvelopeNumber3, StringTable3.fnyf(-1480162036), 492, 693);

        /// <summary>
        /// Specifies a value representing 110 by 208 millimeters (PrcEnvelopeNumber4).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.PrcEnvelopeNumber4.</remarks>
        public static readonly PaperSize PrcEnvelopeNumber4 = new PaperSize(PaperKind.PrcEnvelopeNumber4, StringTable3.fnyf(-1480162014), 433, 819);

        /// <summary>
        /// Specifies a value representing 110 by 220 millimeters (PrcEnvelopeNumber5).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.PrcEnvelopeNumber5.</remarks>
        public static readonly PaperSize PrcEnvelopeNumber5 = new PaperSize(PaperKind.PrcEnvelopeNumber5, StringTable3.fnyf(-1480161832), 433, 866);

        /// <summary>
        /// Specifies a value representing 120 by 230 millimeters (PrcEnvelopeNumber6).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.PrcEnvelopeNumber6.</remarks>
        public static readonly PaperSize PrcEnvelopeNumber6 = new PaperSize(PaperKind.PrcEnvelopeNumber6, StringTable3.fnyf(-1480161842), 472, 906);

        /// <summary>
        /// Specifies a value representing 160 by 230 millimeters (PrcEnvelopeNumber7).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.PrcEnvelopeNumber7.</remarks>
        public static readonly PaperSize PrcEnvelopeNumber7 = new PaperSize(PaperKind.PrcEnvelopeNumber7, StringTable3.fnyf(-1480161820), 630, 906);

        /// <summary>
        /// Specifies a value representing 120 by 309 millimeters (PrcEnvelopeNumber8).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.PrcEnvelopeNumber8.</remarks>
        public static readonly PaperSize PrcEnvelopeNumber8 = new PaperSize(PaperKind.PrcEnvelopeNumber8, StringTable3.fnyf(-1480161894), 472, 1217);

        /// <summary>
        /// Specifies a value representing 229 by 324 millimeters (PrcEnvelopeNumber9).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.PrcEnvelopeNumber9.</remarks>
        public static readonly PaperSize PrcEnvelopeNumber9 = new PaperSize(PaperKind.PrcEnvelopeNumber9, StringTable3.fnyf(-1480161872), 902, 1276);

        /// <summary>
        /// Specifies a value representing 324 by 458 millimeters (PrcEnvelopeNumber10).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.PrcEnvelopeNumber10.</remarks>
        public static readonly PaperSize PrcEnvelopeNumber10 = new PaperSize(PaperKind.PrcEnvelopeNumber10, StringTable3.fnyf(-1480161882), 1276, 1803);

        /// <summary>
        /// Specifies a value representing 215 by 146 millimeters, rotated 90 degrees (Prc16KRotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Prc16KRotated.</remarks>
        public static readonly PaperSize Prc16KRotated = new PaperSize(PaperKind.Prc16KRotated, StringTable3.fnyf(-1480162209), 846, 574);

        /// <summary>
        /// Specifies a value representing 151 by 97 millimeters, rotated 90 degrees (Prc32KRotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Prc32KRotated.</remarks>
        public static readonly PaperSize Prc32KRotated = new PaperSize(PaperKind.Prc32KRotated, StringTable3.fnyf(-1480162187), 594, 381);

        /// <summary>
        /// Specifies a value representing 151 by 97 millimeters, rotated 90 degrees (Prc32KBigRotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.Prc32KBigRotated.</remarks>
        public static readonly PaperSize Prc32KBigRotated = new PaperSize(PaperKind.Prc32KBigRotated, StringTable3.fnyf(-1480162197), 594, 381);

        /// <summary>
        /// Specifies a value representing 165 by 102 millimeters, rotated 90 degrees (PrcEnvelopeNumber1Rotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.PrcEnvelopeNumber1Rotated.</remarks>
        public static readonly PaperSize PrcEnvelopeNumber1Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber1Rotated, StringTable3.fnyf(-1480162299), 650, 402);

        /// <summary>
        /// Specifies a value representing 176 by 102 millimeters, rotated 90 degrees (PrcEnvelopeNumber2Rotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.PrcEnvelopeNumber2Rotated.</remarks>
        public static readonly PaperSize PrcEnvelopeNumber2Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber2Rotated, StringTable3.fnyf(-1480162269), 693, 402);

        /// <summary>
        /// Specifies a value representing 176 by 125 millimeters, rotated 90 degrees (PrcEnvelopeNumber3Rotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.PrcEnvelopeNumber3Rotated.</remarks>
        public static readonly PaperSize PrcEnvelopeNumber3Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber3Rotated, StringTable3.fnyf(-1480162111), 693, 492);

        /// <summary>
        /// Specifies a value representing 208 by 110 millimeters, rotated 90 degrees (PrcEnvelopeNumber4Rotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.PrcEnvelopeNumber4Rotated.</remarks>
        public static readonly PaperSize PrcEnvelopeNumber4Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber4Rotated, StringTable3.fnyf(-1480162049), 819, 433);

        /// <summary>
        /// Specifies a value representing 220 by 110 millimeters, rotated 90 degrees (PrcEnvelopeNumber5Rotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.PrcEnvelopeNumber5Rotated.</remarks>
        public static readonly PaperSize PrcEnvelopeNumber5Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber5Rotated, StringTable3.fnyf(-1480162147), 866, 433);

        /// <summary>
        /// Specifies a value representing 230 by 120 millimeters, rotated 90 degrees (PrcEnvelopeNumber6Rotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.PrcEnvelopeNumber6Rotated.</remarks>
        public static readonly PaperSize PrcEnvelopeNumber6Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber6Rotated, StringTable3.fnyf(-1480162117), 906, 472);

        /// <summary>
        /// Specifies a value representing 230 by 160 millimeters, rotated 90 degrees (PrcEnvelopeNumber7Rotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.PrcEnvelopeNumber7Rotated.</remarks>
        public static readonly PaperSize PrcEnvelopeNumber7Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber7Rotated, StringTable3.fnyf(-1480161447), 906, 630);

        /// <summary>
        /// Specifies a value representing 309 by 120 millimeters, rotated 90 degrees (PrcEnvelopeNumber8Rotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.PrcEnvelopeNumber8Rotated.</remarks>
        public static readonly PaperSize PrcEnvelopeNumber8Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber8Rotated, StringTable3.fnyf(-1480161417), 1217, 472);

        /// <summary>
        /// Specifies a value representing 324 by 229 millimeters, rotated 90 degrees (PrcEnvelopeNumber9Rotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.PrcEnvelopeNumber9Rotated.</remarks>
        public static readonly PaperSize PrcEnvelopeNumber9Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber9Rotated, StringTable3.fnyf(-1480161515), 1276, 902);

        /// <summary>
        /// Specifies a value representing 458 by 324 millimeters, rotated 90 degrees (PrcEnvelopeNumber10Rotated).
        /// </summary>
        /// <remarks>This field is a PaperSize created with PaperKind.PrcEnvelopeNumber10Rotated.</remarks>
        public static readonly PaperSize PrcEnvelopeNumber10Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber10Rotated, StringTable3.fnyf(-1480161882), 1803, 1276);
    }
}
