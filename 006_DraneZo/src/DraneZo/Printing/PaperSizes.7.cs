/*
 * Holds a catalogue of paper sizes as static readonly PaperSize fields. Each field pairs a
 * PaperKind with a display name, a width and a height in hundredths of an inch, which is the unit
 * System.Drawing.Printing.PaperSize uses when ToNativePaperSize passes them on. No entry uses
 * PaperKind.Custom. Several entries share identical dimensions, so the kind, not the size, tells
 * them apart.
 */
namespace DraneZo.Printing;

public static class PaperSizes
{
	/// <summary>
	/// Width comes first: 850 by 1100 is 8.5 by 11 inches, portrait. Note, LetterSmall and
	/// LetterTransverse carry exactly these numbers too, so width and height alone cannot tell
	/// which of these kinds was meant.
	/// </summary>
	public static readonly PaperSize Letter = new PaperSize(PaperKind.Letter, "Letter", 850, 1100);

	public static readonly PaperSize LetterSmall = new PaperSize(PaperKind.LetterSmall, "Letter Small", 850, 1100);

	/// <summary>
	/// Tabloid and Ledger are the same 11 by 17 inch sheet with the two sides swapped, 1100 by 1700
	/// against 1700 by 1100. Standard11x17 repeats Tabloid's numbers.
	/// </summary>
	public static readonly PaperSize Tabloid = new PaperSize(PaperKind.Tabloid, "Tabloid", 1100, 1700);

	public static readonly PaperSize Ledger = new PaperSize(PaperKind.Ledger, "Ledger", 1700, 1100);

	public static readonly PaperSize Legal = new PaperSize(PaperKind.Legal, "Legal", 850, 1400);

	public static readonly PaperSize Statement = new PaperSize(PaperKind.Statement, "Statement", 550, 850);

	public static readonly PaperSize Executive = new PaperSize(PaperKind.Executive, "Executive", 725, 1050);

	/// <summary>
	/// A3's short side 1169 equals A4's long side, and its long side 1654 is twice A4's short side
	/// of 827. This is the halving step that links the A series here.
	/// </summary>
	public static readonly PaperSize A3 = new PaperSize(PaperKind.A3, "A3", 1169, 1654);

	public static readonly PaperSize A4 = new PaperSize(PaperKind.A4, "A4", 827, 1169);

	public static readonly PaperSize A4Small = new PaperSize(PaperKind.A4Small, "A4 Small", 827, 1169);

	/// <summary>
	/// A5 continues the halving chain. Its long side 827 is A4's short side, and its short side 583
	/// is roughly half of A4's 1169.
	/// </summary>
	public static readonly PaperSize A5 = new PaperSize(PaperKind.A5, "A5", 583, 827);

	/// <summary>
	/// B5's long side 1012 is B4's short side, the same halving as the A series. B4JisRotated and
	/// B5JisRotated hold these numbers swapped, while IsoB4 and B4Envelope use a smaller 984 by
	/// 1390.
	/// </summary>
	public static readonly PaperSize B4 = new PaperSize(PaperKind.B4, "B4", 1012, 1433);

	public static readonly PaperSize B5 = new PaperSize(PaperKind.B5, "B5", 717, 1012);

	public static readonly PaperSize Folio = new PaperSize(PaperKind.Folio, "Folio", 850, 1300);

	public static readonly PaperSize Quarto = new PaperSize(PaperKind.Quarto, "Quarto", 846, 1083);

	/// <summary>
	/// The Standard entries name their size in inches, width first, so 10 x 14 is 1000 by 1400.
	/// </summary>
	public static readonly PaperSize Standard10x14 = new PaperSize(PaperKind.Standard10x14, "10 x 14", 1000, 1400);

	public static readonly PaperSize Standard11x17 = new PaperSize(PaperKind.Standard11x17, "11 x 17", 1100, 1700);

	public static readonly PaperSize Note = new PaperSize(PaperKind.Note, "Note", 850, 1100);

	/// <summary>
	/// The numbered envelopes grow from #9 at 387 by 887 to #14 at 500 by 1150, and all are
	/// portrait.
	/// </summary>
	public static readonly PaperSize Number9Envelope = new PaperSize(PaperKind.Number9Envelope, "#9 Envelope", 387, 887);

	public static readonly PaperSize Number10Envelope = new PaperSize(PaperKind.Number10Envelope, "#10 Envelope", 412, 950);

	public static readonly PaperSize Number11Envelope = new PaperSize(PaperKind.Number11Envelope, "#11 Envelope", 450, 1037);

	public static readonly PaperSize Number12Envelope = new PaperSize(PaperKind.Number12Envelope, "#12 Envelope", 475, 1100);

	public static readonly PaperSize Number14Envelope = new PaperSize(PaperKind.Number14Envelope, "#14 Envelope", 500, 1150);

	/// <summary>
	/// The lettered sheets double in area at each step. C is 17 by 22 inches, D's short side 2200
	/// is C's long side, and E's short side 3400 is D's long side.
	/// </summary>
	public static readonly PaperSize CSheet = new PaperSize(PaperKind.CSheet, "C Sheet", 1700, 2200);

	public static readonly PaperSize DSheet = new PaperSize(PaperKind.DSheet, "D Sheet", 2200, 3400);

	public static readonly PaperSize ESheet = new PaperSize(PaperKind.ESheet, "E Sheet", 3400, 4400);

	/// <summary>
	/// PrcEnvelopeNumber5 repeats the 433 by 866 exactly, and ItalyEnvelope keeps the same 433
	/// width with a taller 906.
	/// </summary>
	public static readonly PaperSize DLEnvelope = new PaperSize(PaperKind.DLEnvelope, "DL Envelope", 433, 866);

	/// <summary>
	/// The C envelopes halve like the A sheets: C3 is 1276 by 1803, C4 902 by 1276, C5 638 by 902
	/// and C6 449 by 638. Each long side equals the short side of the next larger one.
	/// </summary>
	public static readonly PaperSize C5Envelope = new PaperSize(PaperKind.C5Envelope, "C5 Envelope", 638, 902);

	public static readonly PaperSize C3Envelope = new PaperSize(PaperKind.C3Envelope, "C3 Envelope", 1276, 1803);

	public static readonly PaperSize C4Envelope = new PaperSize(PaperKind.C4Envelope, "C4 Envelope", 902, 1276);

	public static readonly PaperSize C6Envelope = new PaperSize(PaperKind.C6Envelope, "C6 Envelope", 449, 638);

	public static readonly PaperSize C65Envelope = new PaperSize(PaperKind.C65Envelope, "C65 Envelope", 449, 902);

	public static readonly PaperSize B4Envelope = new PaperSize(PaperKind.B4Envelope, "B4 Envelope", 984, 1390);

	public static readonly PaperSize B5Envelope = new PaperSize(PaperKind.B5Envelope, "B5 Envelope", 693, 984);

	/// <summary>
	/// B6's 693 is B5Envelope's short side, and its 492 is half of B5Envelope's long side of 984.
	/// </summary>
	public static readonly PaperSize B6Envelope = new PaperSize(PaperKind.B6Envelope, "B6 Envelope", 693, 492);

	public static readonly PaperSize ItalyEnvelope = new PaperSize(PaperKind.ItalyEnvelope, "Italy Envelope", 433, 906);

	public static readonly PaperSize MonarchEnvelope = new PaperSize(PaperKind.MonarchEnvelope, "Monarch Envelope", 387, 750);

	public static readonly PaperSize PersonalEnvelope = new PaperSize(PaperKind.PersonalEnvelope, "6 3/4 Envelope", 362, 650);

	/// <summary>
	/// USStandardFanfold is wider than tall, 1487 by 1100. Both German fanfolds keep Letter's 850
	/// width in portrait, and GermanLegalFanfold's 850 by 1300 equals Folio.
	/// </summary>
	public static readonly PaperSize USStandardFanfold = new PaperSize(PaperKind.USStandardFanfold, "US Std Fanfold", 1487, 1100);

	public static readonly PaperSize GermanStandardFanfold = new PaperSize(PaperKind.GermanStandardFanfold, "German Std Fanfold", 850, 1200);

	public static readonly PaperSize GermanLegalFanfold = new PaperSize(PaperKind.GermanLegalFanfold, "German Legal Fanfold", 850, 1300);

	public static readonly PaperSize IsoB4 = new PaperSize(PaperKind.IsoB4, "B4 (ISO)", 984, 1390);

	/// <summary>
	/// JapaneseDoublePostcard keeps the single card's 583 height and roughly doubles its 394 width
	/// to 787, so the double card is wider than tall.
	/// </summary>
	public static readonly PaperSize JapanesePostcard = new PaperSize(PaperKind.JapanesePostcard, "Japanese Postcard", 394, 583);

	/// <summary>
	/// Standard9x11 and Standard10x11 are taller than wide, while Standard15x11 and Standard12x11
	/// are wider than tall. In each, the first figure of the name is the width, so 15 x 11 is 1500
	/// by 1100.
	/// </summary>
	public static readonly PaperSize Standard9x11 = new PaperSize(PaperKind.Standard9x11, "9 x 11", 900, 1100);

	public static readonly PaperSize Standard10x11 = new PaperSize(PaperKind.Standard10x11, "10 x 11", 1000, 1100);

	public static readonly PaperSize Standard15x11 = new PaperSize(PaperKind.Standard15x11, "15 x 11", 1500, 1100);

	/// <summary>
	/// Square at 866 by 866, so swapping width and height would not change it.
	/// </summary>
	public static readonly PaperSize InviteEnvelope = new PaperSize(PaperKind.InviteEnvelope, "Invite Envelope", 866, 866);

	/// <summary>
	/// LetterExtra, LegalExtra and A4Extra add exactly 100, one inch, to both sides of Letter,
	/// Legal and A4. Other Extra entries grow by other amounts, such as TabloidExtra at 1169 by
	/// 1800 against Tabloid's 1100 by 1700, or A3Extra and A5Extra at close to but not exactly 100.
	/// </summary>
	public static readonly PaperSize LetterExtra = new PaperSize(PaperKind.LetterExtra, "Letter Extra", 950, 1200);

	public static readonly PaperSize LegalExtra = new PaperSize(PaperKind.LegalExtra, "Legal Extra", 950, 1500);

	public static readonly PaperSize TabloidExtra = new PaperSize(PaperKind.TabloidExtra, "Tabloid Extra", 1169, 1800);

	public static readonly PaperSize A4Extra = new PaperSize(PaperKind.A4Extra, "A4 Extra", 927, 1269);

	/// <summary>
	/// The Transverse entries repeat their base size's width and height unchanged, as here with
	/// Letter's 850 by 1100. Only the kind marks them as transverse, unlike the Rotated entries
	/// further down, which swap the two numbers.
	/// </summary>
	public static readonly PaperSize LetterTransverse = new PaperSize(PaperKind.LetterTransverse, "Letter Transverse", 850, 1100);

	public static readonly PaperSize A4Transverse = new PaperSize(PaperKind.A4Transverse, "A4 Transverse", 827, 1169);

	public static readonly PaperSize LetterExtraTransverse = new PaperSize(PaperKind.LetterExtraTransverse, "Letter Extra Transverse", 950, 1200);

	public static readonly PaperSize APlus = new PaperSize(PaperKind.APlus, "SuperA/SuperA/A4", 894, 1402);

	public static readonly PaperSize BPlus = new PaperSize(PaperKind.BPlus, "SuperB/SuperB/A3", 1201, 1917);

	/// <summary>
	/// LetterPlus and A4Plus keep the base width, 850 and 827, and lengthen only the height, to
	/// 1269 and 1299.
	/// </summary>
	public static readonly PaperSize LetterPlus = new PaperSize(PaperKind.LetterPlus, "Letter Plus", 850, 1269);

	public static readonly PaperSize A4Plus = new PaperSize(PaperKind.A4Plus, "A4 Plus", 827, 1299);

	public static readonly PaperSize A5Transverse = new PaperSize(PaperKind.A5Transverse, "A5 Transverse", 583, 827);

	public static readonly PaperSize B5Transverse = new PaperSize(PaperKind.B5Transverse, "B5 (JIS) Transverse", 717, 1012);

	public static readonly PaperSize A3Extra = new PaperSize(PaperKind.A3Extra, "A3 Extra", 1268, 1752);

	public static readonly PaperSize A5Extra = new PaperSize(PaperKind.A5Extra, "A5 Extra", 685, 925);

	public static readonly PaperSize B5Extra = new PaperSize(PaperKind.B5Extra, "B5 (ISO) Extra", 791, 1087);

	/// <summary>
	/// A2 extends the A chain upward. Its short side 1654 is A3's long side, and its long side 2339
	/// is about twice A3's 1169.
	/// </summary>
	public static readonly PaperSize A2 = new PaperSize(PaperKind.A2, "A2", 1654, 2339);

	public static readonly PaperSize A3Transverse = new PaperSize(PaperKind.A3Transverse, "A3 Transverse", 1169, 1654);

	public static readonly PaperSize A3ExtraTransverse = new PaperSize(PaperKind.A3ExtraTransverse, "A3 Extra Transverse", 1268, 1752);

	public static readonly PaperSize JapaneseDoublePostcard = new PaperSize(PaperKind.JapaneseDoublePostcard, "Japanese Double Postcard", 787, 583);

	/// <summary>
	/// A6 ends the chain. Its long side 583 is A5's short side, and its short side 413 is about
	/// half of A5's 827.
	/// </summary>
	public static readonly PaperSize A6 = new PaperSize(PaperKind.A6, "A6", 413, 583);

	/// <summary>
	/// The Kaku, Chou and You envelopes are all listed in portrait, each paired with a Rotated
	/// entry.
	/// </summary>
	public static readonly PaperSize JapaneseEnvelopeKakuNumber2 = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber2, "Japanese Envelope Kaku #2", 945, 1307);

	public static readonly PaperSize JapaneseEnvelopeKakuNumber3 = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber3, "Japanese Envelope Kaku #3", 850, 1091);

	public static readonly PaperSize JapaneseEnvelopeChouNumber3 = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber3, "Japanese Envelope Chou #3", 472, 925);

	public static readonly PaperSize JapaneseEnvelopeChouNumber4 = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber4, "Japanese Envelope Chou #4", 354, 807);

	/// <summary>
	/// Every Rotated entry swaps its base entry's width and height, so A4Rotated is 1169 by 827
	/// against A4's 827 by 1169. B4JisRotated and B5JisRotated swap B4 and B5 in the same way.
	/// </summary>
	public static readonly PaperSize LetterRotated = new PaperSize(PaperKind.LetterRotated, "Letter Rotated", 1100, 850);

	public static readonly PaperSize A3Rotated = new PaperSize(PaperKind.A3Rotated, "A3 Rotated", 1654, 1169);

	public static readonly PaperSize A4Rotated = new PaperSize(PaperKind.A4Rotated, "A4 Rotated", 1169, 827);

	public static readonly PaperSize A5Rotated = new PaperSize(PaperKind.A5Rotated, "A5 Rotated", 827, 583);

	public static readonly PaperSize B4JisRotated = new PaperSize(PaperKind.B4JisRotated, "B4 (JIS) Rotated", 1433, 1012);

	public static readonly PaperSize B5JisRotated = new PaperSize(PaperKind.B5JisRotated, "B5 (JIS) Rotated", 1012, 717);

	public static readonly PaperSize JapanesePostcardRotated = new PaperSize(PaperKind.JapanesePostcardRotated, "Japanese Postcard Rotated", 583, 394);

	public static readonly PaperSize JapaneseDoublePostcardRotated = new PaperSize(PaperKind.JapaneseDoublePostcardRotated, "Double Japanese Postcard Rotated", 583, 787);

	public static readonly PaperSize A6Rotated = new PaperSize(PaperKind.A6Rotated, "A6 Rotated", 583, 413);

	public static readonly PaperSize JapaneseEnvelopeKakuNumber2Rotated = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber2Rotated, "Japanese Envelope Kaku #2 Rotated", 1307, 945);

	public static readonly PaperSize JapaneseEnvelopeKakuNumber3Rotated = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber3Rotated, "Japanese Envelope Kaku #3 Rotated", 1091, 850);

	public static readonly PaperSize JapaneseEnvelopeChouNumber3Rotated = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber3Rotated, "Japanese Envelope Chou #3 Rotated", 925, 472);

	public static readonly PaperSize JapaneseEnvelopeChouNumber4Rotated = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber4Rotated, "Japanese Envelope Chou #4 Rotated", 807, 354);

	/// <summary>
	/// B6Jis continues the JIS B halving. Its long side 717 is B5's short side, and its short side
	/// 504 is about half of B5's 1012.
	/// </summary>
	public static readonly PaperSize B6Jis = new PaperSize(PaperKind.B6Jis, "B6 (JIS)", 504, 717);

	public static readonly PaperSize B6JisRotated = new PaperSize(PaperKind.B6JisRotated, "B6 (JIS) Rotated", 717, 504);

	public static readonly PaperSize Standard12x11 = new PaperSize(PaperKind.Standard12x11, "12 x 11", 1200, 1100);

	public static readonly PaperSize JapaneseEnvelopeYouNumber4 = new PaperSize(PaperKind.JapaneseEnvelopeYouNumber4, "Japanese Envelope You #4", 413, 925);

	public static readonly PaperSize JapaneseEnvelopeYouNumber4Rotated = new PaperSize(PaperKind.JapaneseEnvelopeYouNumber4Rotated, "Japanese Envelope You #4 Rotated", 925, 413);

	public static readonly PaperSize Prc16K = new PaperSize(PaperKind.Prc16K, "PRC 16K", 574, 846);

	/// <summary>
	/// Prc32K and Prc32KBig share 381 by 594, and their Rotated forms share 594 by 381, so only the
	/// kind separates each pair.
	/// </summary>
	public static readonly PaperSize Prc32K = new PaperSize(PaperKind.Prc32K, "PRC 32K", 381, 594);

	public static readonly PaperSize Prc32KBig = new PaperSize(PaperKind.Prc32KBig, "PRC 32K(Big)", 381, 594);

	/// <summary>
	/// The PRC envelopes #1 to #10 are all portrait. #9 at 902 by 1276 equals C4Envelope, and #10
	/// at 1276 by 1803 equals C3Envelope exactly.
	/// </summary>
	public static readonly PaperSize PrcEnvelopeNumber1 = new PaperSize(PaperKind.PrcEnvelopeNumber1, "PRC Envelope #1", 402, 650);

	public static readonly PaperSize PrcEnvelopeNumber2 = new PaperSize(PaperKind.PrcEnvelopeNumber2, "PRC Envelope #2", 402, 693);

	public static readonly PaperSize PrcEnvelopeNumber3 = new PaperSize(PaperKind.PrcEnvelopeNumber3, "PRC Envelope #3", 492, 693);

	public static readonly PaperSize PrcEnvelopeNumber4 = new PaperSize(PaperKind.PrcEnvelopeNumber4, "PRC Envelope #4", 433, 819);

	public static readonly PaperSize PrcEnvelopeNumber5 = new PaperSize(PaperKind.PrcEnvelopeNumber5, "PRC Envelope #5", 433, 866);

	public static readonly PaperSize PrcEnvelopeNumber6 = new PaperSize(PaperKind.PrcEnvelopeNumber6, "PRC Envelope #6", 472, 906);

	public static readonly PaperSize PrcEnvelopeNumber7 = new PaperSize(PaperKind.PrcEnvelopeNumber7, "PRC Envelope #7", 630, 906);

	public static readonly PaperSize PrcEnvelopeNumber8 = new PaperSize(PaperKind.PrcEnvelopeNumber8, "PRC Envelope #8", 472, 1217);

	public static readonly PaperSize PrcEnvelopeNumber9 = new PaperSize(PaperKind.PrcEnvelopeNumber9, "PRC Envelope #9", 902, 1276);

	public static readonly PaperSize PrcEnvelopeNumber10 = new PaperSize(PaperKind.PrcEnvelopeNumber10, "PRC Envelope #10", 1276, 1803);

	public static readonly PaperSize Prc16KRotated = new PaperSize(PaperKind.Prc16KRotated, "PRC 16K Rotated", 846, 574);

	public static readonly PaperSize Prc32KRotated = new PaperSize(PaperKind.Prc32KRotated, "PRC 32K Rotated", 594, 381);

	public static readonly PaperSize Prc32KBigRotated = new PaperSize(PaperKind.Prc32KBigRotated, "PRC 32K(Big) Rotated", 594, 381);

	public static readonly PaperSize PrcEnvelopeNumber1Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber1Rotated, "PRC #1 Envelope Rotated", 650, 402);

	public static readonly PaperSize PrcEnvelopeNumber2Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber2Rotated, "PRC #2 Envelope Rotated", 693, 402);

	public static readonly PaperSize PrcEnvelopeNumber3Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber3Rotated, "PRC #3 Envelope Rotated", 693, 492);

	public static readonly PaperSize PrcEnvelopeNumber4Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber4Rotated, "PRC #4 Envelope Rotated", 819, 433);

	public static readonly PaperSize PrcEnvelopeNumber5Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber5Rotated, "PRC #5 Envelope Rotated", 866, 433);

	public static readonly PaperSize PrcEnvelopeNumber6Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber6Rotated, "PRC #6 Envelope Rotated", 906, 472);

	public static readonly PaperSize PrcEnvelopeNumber7Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber7Rotated, "PRC #7 Envelope Rotated", 906, 630);

	public static readonly PaperSize PrcEnvelopeNumber8Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber8Rotated, "PRC #8 Envelope Rotated", 1217, 472);

	public static readonly PaperSize PrcEnvelopeNumber9Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber9Rotated, "PRC #9 Envelope Rotated", 1276, 902);

	public static readonly PaperSize PrcEnvelopeNumber10Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber10Rotated, "PRC #10 Envelope Rotated", 1803, 1276);
}
