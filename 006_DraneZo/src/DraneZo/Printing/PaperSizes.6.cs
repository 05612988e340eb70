using System.Drawing.Printing;

namespace DraneZo.Printing
{
	/// <summary>
	/// Provides predefined standard paper sizes.
	/// </summary>
	public static class PaperSizes
	{
		// Letter paper (8.5 in. x 11 in.).
		public static readonly PaperSize Letter = new PaperSize(PaperKind.Letter, StringDecoder.cnxq(-1297992637), 850, 1100);
		// Letter small paper (8.5 in. x 11 in.).
		public static readonly PaperSize LetterSmall = new PaperSize(PaperKind.LetterSmall, StringDecoder.cnxq(-1297540044), 850, 1100);
		// Tabloid paper (11 in. x 17 in.).
		public static readonly PaperSize Tabloid = new PaperSize(PaperKind.Tabloid, StringDecoder.cnxq(-1297540085), 1100, 1700);
		// Ledger paper (17 in. x 11 in.).
		public static readonly PaperSize Ledger = new PaperSize(PaperKind.Ledger, StringDecoder.cnxq(-1297992664), 1700, 1100);
		// Legal paper (8.5 in. x 14 in.).
		public static readonly PaperSize Legal = new PaperSize(PaperKind.Legal, StringDecoder.cnxq(-1297992628), 850, 1400);
		// Statement paper (5.5 in. x 8.5 in.).
		public static readonly PaperSize Statement = new PaperSize(PaperKind.Statement, StringDecoder.cnxq(-1297540075), 550, 850);
		// Executive paper (7.25 in. x 10.5 in.).
		public static readonly PaperSize Executive = new PaperSize(PaperKind.Executive, StringDecoder.cnxq(-1297992616), 725, 1050);
		// A3 paper (297 mm x 420 mm).
		public static readonly PaperSize A3 = new PaperSize(PaperKind.A3, StringDecoder.cnxq(-1297992604), 1169, 1654);
		// A4 paper (210 mm x 297 mm).
		public static readonly PaperSize A4 = new PaperSize(PaperKind.A4, StringDecoder.cnxq(-1298003662), 827, 1169);
		// A4 small paper (210 mm x 297 mm).
		public static readonly PaperSize A4Small = new PaperSize(PaperKind.A4Small, StringDecoder.cnxq(-1297539611), 827, 1169);
		// A5 paper (148 mm x 210 mm).
		public static readonly PaperSize A5 = new PaperSize(PaperKind.A5, StringDecoder.cnxq(-1297992595), 583, 827);
		// B4 paper (250 mm x 353 mm).
		public static readonly PaperSize B4 = new PaperSize(PaperKind.B4, StringDecoder.cnxq(-1297539596), 1012, 1433);
		// B5 paper (176 mm x 250 mm).
		public static readonly PaperSize B5 = new PaperSize(PaperKind.B5, StringDecoder.cnxq(-1297539641), 717, 1012);
		// Folio paper (8.5 in. x 13 in.).
		public static readonly PaperSize Folio = new PaperSize(PaperKind.Folio, StringDecoder.cnxq(-1297539626), 850, 1300);
		// Quarto paper (215 mm x 275 mm).
		public static readonly PaperSize Quarto = new PaperSize(PaperKind.Quarto, StringDecoder.cnxq(-1297539678), 846, 1083);
		// Standard paper (10 in. x 14 in.).
		public static readonly PaperSize Standard10x14 = new PaperSize(PaperKind.Standard10x14, StringDecoder.cnxq(-1297539665), 1000, 1400);
		// Standard paper (11 in. x 17 in.).
		public static readonly PaperSize Standard11x17 = new PaperSize(PaperKind.Standard11x17, StringDecoder.cnxq(-1297539655), 1100, 1700);
		// Note paper (8.5 in. x 11 in.).
		public static readonly PaperSize Note = new PaperSize(PaperKind.Note, StringDecoder.cnxq(-1297267305), 850, 1100);
		// #9 envelope (3.875 in. x 8.875 in.).
		public static readonly PaperSize Number9Envelope = new PaperSize(PaperKind.Number9Envelope, StringDecoder.cnxq(-1297539701), 387, 887);
		// #10 envelope (4.125 in. x 9.5 in.).
		public static readonly PaperSize Number10Envelope = new PaperSize(PaperKind.Number10Envelope, StringDecoder.cnxq(-1297539687), 412, 950);
		// #11 envelope (4.5 in. x 10.375 in.).
		public static readonly PaperSize Number11Envelope = new PaperSize(PaperKind.Number11Envelope, StringDecoder.cnxq(-1297539732), 450, 1037);
		// #12 envelope (4.75 in. x 11 in.).
		public static readonly PaperSize Number12Envelope = new PaperSize(PaperKind.Number12Envelope, StringDecoder.cnxq(-1297539774), 475, 1100);
		// #14 envelope (5 in. x 11.5 in.).
		public static readonly PaperSize Number14Envelope = new PaperSize(PaperKind.Number14Envelope, StringDecoder.cnxq(-1297539759), 500, 1150);
		// C size sheet (17 in. x 22 in.).
		public static readonly PaperSize CSheet = new PaperSize(PaperKind.CSheet, StringDecoder.cnxq(-1297539804), 1700, 2200);
		// D size sheet (22 in. x 34 in.).
		public static readonly PaperSize DSheet = new PaperSize(PaperKind.DSheet, StringDecoder.cnxq(-1297539781), 2200, 3400);
		// E size sheet (34 in. x 44 in.).
		public static readonly PaperSize ESheet = new PaperSize(PaperKind.ESheet, StringDecoder.cnxq(-1297539826), 3400, 4400);
		// DL envelope (110 mm x 220 mm).
		public static readonly PaperSize DLEnvelope = new PaperSize(PaperKind.DLEnvelope, StringDecoder.cnxq(-1297539811), 433, 866);
		// C5 envelope (162 mm x 229 mm).
		public static readonly PaperSize C5Envelope = new PaperSize(PaperKind.C5Envelope, StringDecoder.cnxq(-1297539341), 638, 902);
		// C3 envelope (324 mm x 458 mm).
		public static readonly PaperSize C3Envelope = new PaperSize(PaperKind.C3Envelope, StringDecoder.cnxq(-1297539391), 1276, 1803);
		// C4 envelope (229 mm x 324 mm).
		public static readonly PaperSize C4Envelope = new PaperSize(PaperKind.C4Envelope, StringDecoder.cnxq(-1297539369), 902, 1276);
		// C6 envelope (114 mm x 162 mm).
		public static readonly PaperSize C6Envelope = new PaperSize(PaperKind.C6Envelope, StringDecoder.cnxq(-1297539419), 449, 638);
		// C65 envelope (114 mm x 229 mm).
		public static readonly PaperSize C65Envelope = new PaperSize(PaperKind.C65Envelope, StringDecoder.cnxq(-1297539397), 449, 902);
		// B4 envelope (250 mm x 353 mm).
		public static readonly PaperSize B4Envelope = new PaperSize(PaperKind.B4Envelope, StringDecoder.cnxq(-1297539442), 984, 1390);
		// B5 envelope (176 mm x 250 mm).
		public static readonly PaperSize B5Envelope = new PaperSize(PaperKind.B5Envelope, StringDecoder.cnxq(-1297539428), 693, 984);
		// B6 envelope (176 mm x 125 mm).
		public static readonly PaperSize B6Envelope = new PaperSize(PaperKind.B6Envelope, StringDecoder.cnxq(-1297539470), 693, 492);
		// Italy envelope (110 mm x 230 mm).
		public static readonly PaperSize ItalyEnvelope = new PaperSize(PaperKind.ItalyEnvelope, StringDecoder.cnxq(-1297539520), 433, 906);
		// Monarch envelope (3.875 in. x 7.5 in.).
		public static readonly PaperSize MonarchEnvelope = new PaperSize(PaperKind.MonarchEnvelope, StringDecoder.cnxq(-1297539501), 387, 750);
		// 6 3/4 envelope (3.625 in. x 6.5 in.).
		public static readonly PaperSize PersonalEnvelope = new PaperSize(PaperKind.PersonalEnvelope, StringDecoder.cnxq(-1297539542), 362, 650);
		// US Std Fanfold (14.875 in. x 11 in.).
		public static readonly PaperSize USStandardFanfold = new PaperSize(PaperKind.USStandardFanfold, StringDecoder.cnxq(-1297539521), 1487, 1100);
		// German Std Fanfold (8.5 in. x 12 in.).
		public static readonly PaperSize GermanStandardFanfold = new PaperSize(PaperKind.GermanStandardFanfold, StringDecoder.cnxq(-1297539557), 850, 1200);
		// German Legal Fanfold (8.5 in. x 13 in.).
		public static readonly PaperSize GermanLegalFanfold = new PaperSize(PaperKind.GermanLegalFanfold, StringDecoder.cnxq(-1297539083), 850, 1300);
		// ISO B4 (250 mm x 353 mm).
		public static readonly PaperSize IsoB4 = new PaperSize(PaperKind.IsoB4, StringDecoder.cnxq(-1297539120), 984, 1390);
		// Japanese postcard (100 mm x 148 mm).
		public static readonly PaperSize JapanesePostcard = new PaperSize(PaperKind.JapanesePostcard, StringDecoder.cnxq(-1297539165), 394, 583);
		// Standard paper (9 in. x 11 in.).
		public static readonly PaperSize Standard9x11 = new PaperSize(PaperKind.Standard9x11, StringDecoder.cnxq(-1297539141), 900, 1100);
		// Standard paper (10 in. x 11 in.).
		public static readonly PaperSize Standard10x11 = new PaperSize(PaperKind.Standard10x11, StringDecoder.cnxq(-1297539196), 1000, 1100);
		// Standard paper (15 in. x 11 in.).
		public static readonly PaperSize Standard15x11 = new PaperSize(PaperKind.Standard15x11, StringDecoder.cnxq(-1297539178), 1500, 1100);
		// Invitation envelope (220 mm x 220 mm).
		public static readonly PaperSize InviteEnvelope = new PaperSize(PaperKind.InviteEnvelope, StringDecoder.cnxq(-1297539232), 866, 866);
		// Letter extra paper (9.5 in. x 12 in.).
		public static readonly PaperSize LetterExtra = new PaperSize(PaperKind.LetterExtra, StringDecoder.cnxq(-1297539206), 950, 1200);
		// Legal extra paper (9.5 in. x 15 in.).
		public static readonly PaperSize LegalExtra = new PaperSize(PaperKind.LegalExtra, StringDecoder.cnxq(-1297539255), 950, 1500);
		// Tabloid extra paper (11.69 in. x 18 in.).
		public static readonly PaperSize TabloidExtra = new PaperSize(PaperKind.TabloidExtra, StringDecoder.cnxq(-1297539233), 1169, 1800);
		// A4 extra paper (236 mm x 322 mm).
		public static readonly PaperSize A4Extra = new PaperSize(PaperKind.A4Extra, StringDecoder.cnxq(-1297539277), 927, 1269);
		// Letter transverse paper (8.5 in. x 11 in.).
		public static readonly PaperSize LetterTransverse = new PaperSize(PaperKind.LetterTransverse, StringDecoder.cnxq(-1297539326), 850, 1100);
		// A4 transverse paper (210 mm x 297 mm).
		public static readonly PaperSize A4Transverse = new PaperSize(PaperKind.A4Transverse, StringDecoder.cnxq(-1297539302), 827, 1169);
		// Letter extra transverse paper (9.5 in. x 12 in.).
		public static readonly PaperSize LetterExtraTransverse = new PaperSize(PaperKind.LetterExtraTransverse, StringDecoder.cnxq(-1297540882), 950, 1200);
		// SuperA/SuperA/A4 paper (227 mm x 356 mm).
		public static readonly PaperSize APlus = new PaperSize(PaperKind.APlus, StringDecoder.cnxq(-1297540920), 894, 1402);
		// SuperB/SuperB/A3 paper (305 mm x 487 mm).
		public static readonly PaperSize BPlus = new PaperSize(PaperKind.BPlus, StringDecoder.cnxq(-1297540902), 1201, 1917);
		// Letter plus paper (8.5 in. x 12.69 in.).
		public static readonly PaperSize LetterPlus = new PaperSize(PaperKind.LetterPlus, StringDecoder.cnxq(-1297540956), 850, 1269);
		// A4 plus paper (210 mm x 330 mm).
		public static readonly PaperSize A4Plus = new PaperSize(PaperKind.A4Plus, StringDecoder.cnxq(-1297540934), 827, 1299);
		// A5 transverse paper (148 mm x 210 mm).
		public static readonly PaperSize A5Transverse = new PaperSize(PaperKind.A5Transverse, StringDecoder.cnxq(-1297540988), 583, 827);
		// B5 transverse paper (182 mm x 257 mm).
		public static readonly PaperSize B5Transverse = new PaperSize(PaperKind.B5Transverse, StringDecoder.cnxq(-1297540968), 717, 1012);
		// A3 extra paper (322 mm x 445 mm).
		public static readonly PaperSize A3Extra = new PaperSize(PaperKind.A3Extra, StringDecoder.cnxq(-1297541002), 1268, 1752);
		// A5 extra paper (174 mm x 235 mm).
		public static readonly PaperSize A5Extra = new PaperSize(PaperKind.A5Extra, StringDecoder.cnxq(-1297541055), 685, 925);
		// B5 extra paper (201 mm x 276 mm).
		public static readonly PaperSize B5Extra = new PaperSize(PaperKind.B5Extra, StringDecoder.cnxq(-1297541040), 791, 1087);
		// A2 paper (420 mm x 594 mm).
		public static readonly PaperSize A2 = new PaperSize(PaperKind.A2, StringDecoder.cnxq(-1297541083), 1654, 2339);
		// A3 transverse paper (297 mm x 420 mm).
		public static readonly PaperSize A3Transverse = new PaperSize(PaperKind.A3Transverse, StringDecoder.cnxq(-1297541070), 1169, 1654);
		// A3 extra transverse paper (322 mm x 445 mm).
		public static readonly PaperSize A3ExtraTransverse = new PaperSize(PaperKind.A3ExtraTransverse, StringDecoder.cnxq(-1297541114), 1268, 1752);
		// Japanese double postcard (200 mm x 148 mm).
		public static readonly PaperSize JapaneseDoublePostcard = new PaperSize(PaperKind.JapaneseDoublePostcard, StringDecoder.cnxq(-1297541092), 787, 583);
		// A6 (105 mm x 148 mm).
		public static readonly PaperSize A6 = new PaperSize(PaperKind.A6, StringDecoder.cnxq(-1297992582), 413, 583);
		// Japanese Envelope Kaku #2.
		public static readonly PaperSize JapaneseEnvelopeKakuNumber2 = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber2, StringDecoder.cnxq(-1297540609), 945, 1307);
		// Japanese Envelope Kaku #3.
		public static readonly PaperSize JapaneseEnvelopeKakuNumber3 = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber3, StringDecoder.cnxq(-1297540641), 850, 1091);
		// Japanese Envelope Chou #3.
		public static readonly PaperSize JapaneseEnvelopeChouNumber3 = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber3, StringDecoder.cnxq(-1297540673), 472, 925);
		// Japanese Envelope Chou #4.
		public static readonly PaperSize JapaneseEnvelopeChouNumber4 = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber4, StringDecoder.cnxq(-1297540705), 354, 807);
		// Letter rotated paper (11 in. x 8.5 in.).
		public static readonly PaperSize LetterRotated = new PaperSize(PaperKind.LetterRotated, StringDecoder.cnxq(-1297540737), 1100, 850);
		// A3 rotated paper (420 mm x 297 mm).
		public static readonly PaperSize A3Rotated = new PaperSize(PaperKind.A3Rotated, StringDecoder.cnxq(-1297540784), 1654, 1169);
		// A4 rotated paper (297 mm x 210 mm).
		public static readonly PaperSize A4Rotated = new PaperSize(PaperKind.A4Rotated, StringDecoder.cnxq(-1297540831), 1169, 827);
		// A5 rotated paper (210 mm x 148 mm).
		public static readonly PaperSize A5Rotated = new PaperSize(PaperKind.A5Rotated, StringDecoder.cnxq(-1297540810), 827, 583);
		// B4 (JIS) rotated paper (353 mm x 250 mm).
		public static readonly PaperSize B4JisRotated = new PaperSize(PaperKind.B4JisRotated, StringDecoder.cnxq(-1297540857), 1433, 1012);
		// B5 (JIS) rotated paper (250 mm x 182 mm).
		public static readonly PaperSize B5JisRotated = new PaperSize(PaperKind.B5JisRotated, StringDecoder.cnxq(-1297540834), 1012, 717);
		// Japanese postcard rotated (148 mm x 100 mm).
		public static readonly PaperSize JapanesePostcardRotated = new PaperSize(PaperKind.JapanesePostcardRotated, StringDecoder.cnxq(-1297540367), 583, 394);
		// Japanese double postcard rotated (148 mm x 200 mm).
		public static readonly PaperSize JapaneseDoublePostcardRotated = new PaperSize(PaperKind.JapaneseDoublePostcardRotated, StringDecoder.cnxq(-1297540399), 583, 787);
		// A6 rotated paper (148 mm x 105 mm).
		public static readonly PaperSize A6Rotated = new PaperSize(PaperKind.A6Rotated, StringDecoder.cnxq(-1297540424), 583, 413);
		// Japanese Envelope Kaku #2 rotated.
		public static readonly PaperSize JapaneseEnvelopeKakuNumber2Rotated = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber2Rotated, StringDecoder.cnxq(-1297540471), 1307, 945);
		// Japanese Envelope Kaku #3 rotated.
		public static readonly PaperSize JapaneseEnvelopeKakuNumber3Rotated = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber3Rotated, StringDecoder.cnxq(-1297540495), 1091, 850);
		// Japanese Envelope Chou #3 rotated.
		public static readonly PaperSize JapaneseEnvelopeChouNumber3Rotated = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber3Rotated, StringDecoder.cnxq(-1297540519), 925, 472);
		// Japanese Envelope Chou #4 rotated.
		public static readonly PaperSize JapaneseEnvelopeChouNumber4Rotated = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber4Rotated, StringDecoder.cnxq(-1297540607), 807, 354);
		// B6 (JIS) paper (128 mm x 182 mm).
		public static readonly PaperSize B6Jis = new PaperSize(PaperKind.B6Jis, StringDecoder.cnxq(-1297540119), 504, 717);
		// B6 (JIS) rotated paper (182 mm x 128 mm).
		public static readonly PaperSize B6JisRotated = new PaperSize(PaperKind.B6JisRotated, StringDecoder.cnxq(-1297540104), 717, 504);
		// Standard paper (12 in. x 11 in.).
		public static readonly PaperSize Standard12x11 = new PaperSize(PaperKind.Standard12x11, StringDecoder.cnxq(-1297540141), 1200, 1100);
		// Japanese Envelope You #4.
		public static readonly PaperSize JapaneseEnvelopeYouNumber4 = new PaperSize(PaperKind.JapaneseEnvelopeYouNumber4, StringDecoder.cnxq(-1297540131), 413, 925);
		// Japanese Envelope You #4 rotated.
		public static readonly PaperSize JapaneseEnvelopeYouNumber4Rotated = new PaperSize(PaperKind.JapaneseEnvelopeYouNumber4Rotated, StringDecoder.cnxq(-1297540164), 925, 413);
		// PRC 16K (146 mm x 215 mm).
		public static readonly PaperSize Prc16K = new PaperSize(PaperKind.Prc16K, StringDecoder.cnxq(-1297540249), 574, 846);
		// PRC 32K (97 mm x 151 mm).
		public static readonly PaperSize Prc32K = new PaperSize(PaperKind.Prc32K, StringDecoder.cnxq(-1297540239), 381, 594);
		// PRC 32K(Big) (97 mm x 151 mm).
		public static readonly PaperSize Prc32KBig = new PaperSize(PaperKind.Prc32KBig, StringDecoder.cnxq(-1297540285), 381, 594);
		// PRC Envelope #1 (102 mm x 165 mm).
		public static readonly PaperSize PrcEnvelopeNumber1 = new PaperSize(PaperKind.PrcEnvelopeNumber1, StringDecoder.cnxq(-1297540271), 402, 650);
		// PRC Envelope #2 (102 mm x 176 mm).
		public static readonly PaperSize PrcEnvelopeNumber2 = new PaperSize(PaperKind.PrcEnvelopeNumber2, StringDecoder.cnxq(-1297540309), 402, 693);
		// PRC Envelope #3 (125 mm x 176 mm).
		public static readonly PaperSize PrcEnvelopeNumber3 = new PaperSize(PaperKind.PrcEnvelopeNumber3, StringDecoder.cnxq(-1297540291), 492, 693);
		// PRC Envelope #4 (110 mm x 208 mm).
		public static readonly PaperSize PrcEnvelopeNumber4 = new PaperSize(PaperKind.PrcEnvelopeNumber4, StringDecoder.cnxq(-1297540329), 433, 819);
		// PRC Envelope #5 (110 mm x 220 mm).
		public static readonly PaperSize PrcEnvelopeNumber5 = new PaperSize(PaperKind.PrcEnvelopeNumber5, StringDecoder.cnxq(-1297541911), 433, 866);
		// PRC Envelope #6 (120 mm x 230 mm).
		public static readonly PaperSize PrcEnvelopeNumber6 = new PaperSize(PaperKind.PrcEnvelopeNumber6, StringDecoder.cnxq(-1297541949), 472, 906);
		// PRC Envelope #7 (160 mm x 230 mm).
		public static readonly PaperSize PrcEnvelopeNumber7 = new PaperSize(PaperKind.PrcEnvelopeNumber7, StringDecoder.cnxq(-1297541931), 630, 906);
		// PRC Envelope #8 (120 mm x 309 mm).
		public static readonly PaperSize PrcEnvelopeNumber8 = new PaperSize(PaperKind.PrcEnvelopeNumber8, StringDecoder.cnxq(-1297541969), 472, 1217);
		// PRC Envelope #9 (229 mm x 324 mm).
		public static readonly PaperSize PrcEnvelopeNumber9 = new PaperSize(PaperKind.PrcEnvelopeNumber9, StringDecoder.cnxq(-1297542015), 902, 1276);
		// PRC Envelope #10 (324 mm x 458 mm).
		public static readonly PaperSize PrcEnvelopeNumber10 = new PaperSize(PaperKind.PrcEnvelopeNumber10, StringDecoder.cnxq(-1297541989), 1276, 1803);
		// PRC 16K rotated.
		public static readonly PaperSize Prc16KRotated = new PaperSize(PaperKind.Prc16KRotated, StringDecoder.cnxq(-1297542030), 846, 574);
		// PRC 32K rotated.
		public static readonly PaperSize Prc32KRotated = new PaperSize(PaperKind.Prc32KRotated, StringDecoder.cnxq(-1297542076), 594, 381);
		// PRC 32K(Big) rotated.
		public static readonly PaperSize Prc32KBigRotated = new PaperSize(PaperKind.Prc32KBigRotated, StringDecoder.cnxq(-1297542050), 594, 381);
		// PRC Envelope #1 rotated (165 mm x 102 mm).
		public static readonly PaperSize PrcEnvelopeNumber1Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber1Rotated, StringDecoder.cnxq(-1297542092), 650, 402);
		// PRC Envelope #2 rotated (176 mm x 102 mm).
		public static readonly PaperSize PrcEnvelopeNumber2Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber2Rotated, StringDecoder.cnxq(-1297542122), 693, 402);
		// PRC Envelope #3 rotated (176 mm x 125 mm).
		public static readonly PaperSize PrcEnvelopeNumber3Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber3Rotated, StringDecoder.cnxq(-1297541648), 693, 492);
		// PRC Envelope #4 rotated (208 mm x 110 mm).
		public static readonly PaperSize PrcEnvelopeNumber4Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber4Rotated, StringDecoder.cnxq(-1297541678), 819, 433);
		// PRC Envelope #5 rotated (220 mm x 110 mm).
		public static readonly PaperSize PrcEnvelopeNumber5Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber5Rotated, StringDecoder.cnxq(-1297541716), 866, 433);
		// PRC Envelope #6 rotated (230 mm x 120 mm).
		public static readonly PaperSize PrcEnvelopeNumber6Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber6Rotated, StringDecoder.cnxq(-1297541746), 906, 472);
		// PRC Envelope #7 rotated (230 mm x 160 mm).
		public static readonly PaperSize PrcEnvelopeNumber7Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber7Rotated, StringDecoder.cnxq(-1297541784), 906, 630);
		// PRC Envelope #8 rotated (309 mm x 120 mm).
		public static readonly PaperSize PrcEnvelopeNumber8Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber8Rotated, StringDecoder.cnxq(-1297541814), 1217, 472);
		// PRC Envelope #9 rotated (324 mm x 229 mm).
		public static readonly PaperSize PrcEnvelopeNumber9Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber9Rotated, StringDecoder.cnxq(-1297541852), 1276, 902);
		// PRC Envelope #10 rotated (458 mm x 324 mm).
		public static readonly PaperSize PrcEnvelopeNumber10Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber10Rotated, StringDecoder.cnxq(-1297541989), 1803, 1276);
	}
}  // namespace DraneZo.Printing
