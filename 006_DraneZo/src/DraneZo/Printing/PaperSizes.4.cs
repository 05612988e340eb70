/*
 * Holds one shared PaperSize per PaperKind value, each built from the kind, a name fetched from
 * StringTable.bcuv by a numeric key, and two integer dimensions. Because every field is static
 * readonly with an initializer, the type initializer builds all of them once, in declaration
 * order, before any field is first read, and every caller then shares those same objects. Only the
 * constructor argument ties a field to its kind, so when an entry is added or edited, its field
 * name, kind and key have to be kept in step by hand.
 */
namespace DraneZo.Printing;

public static class PaperSizes
{
	/// <summary>
	/// Letter, LetterSmall, Note and LetterTransverse all pass 850 and 1100. Code that matches a
	/// size by its two numbers cannot tell these apart and must compare the kind instead.
	/// </summary>
	public static readonly PaperSize Letter = new PaperSize(PaperKind.Letter, StringTable.bcuv(516309973), 850, 1100);

	public static readonly PaperSize LetterSmall = new PaperSize(PaperKind.LetterSmall, StringTable.bcuv(516763758), 850, 1100);

	/// <summary>
	/// Tabloid and Standard11x17 share 1100 and 1700. Ledger passes the same pair swapped, as 1700
	/// then 1100.
	/// </summary>
	public static readonly PaperSize Tabloid = new PaperSize(PaperKind.Tabloid, StringTable.bcuv(516763771), 1100, 1700);

	public static readonly PaperSize Ledger = new PaperSize(PaperKind.Ledger, StringTable.bcuv(516309564), 1700, 1100);

	/// <summary>
	/// Legal keeps Letter's first number, 850, with a longer second, 1400. Standard10x14 passes
	/// 1000 with the same 1400.
	/// </summary>
	public static readonly PaperSize Legal = new PaperSize(PaperKind.Legal, StringTable.bcuv(516309976), 850, 1400);

	/// <summary>
	/// Statement takes Letter's first number, 850, as its second.
	/// </summary>
	public static readonly PaperSize Statement = new PaperSize(PaperKind.Statement, StringTable.bcuv(516763725), 550, 850);

	public static readonly PaperSize Executive = new PaperSize(PaperKind.Executive, StringTable.bcuv(516309548), 725, 1050);

	/// <summary>
	/// A3 (1169, 1654) reuses A4's larger number, 1169, as its smaller one, and A2 (1654, 2339)
	/// does the same with A3's 1654. A3Transverse repeats A3's pair and A3Rotated swaps it.
	/// </summary>
	public static readonly PaperSize A3 = new PaperSize(PaperKind.A3, StringTable.bcuv(516310000), 1169, 1654);

	/// <summary>
	/// A4, A4Small and A4Transverse all pass 827 and 1169, and A4Rotated passes 1169 then 827.
	/// A4Extra adds 100 to each number (927, 1269), while A4Plus keeps 827 and raises the second
	/// number to 1299.
	/// </summary>
	public static readonly PaperSize A4 = new PaperSize(PaperKind.A4, StringTable.bcuv(516298487), 827, 1169);

	public static readonly PaperSize A4Small = new PaperSize(PaperKind.A4Small, StringTable.bcuv(516763741), 827, 1169);

	public static readonly PaperSize A5 = new PaperSize(PaperKind.A5, StringTable.bcuv(516309959), 583, 827);

	/// <summary>
	/// B4 (1012, 1433) differs from IsoB4 (984, 1390), so the two B4 kinds do not give the same
	/// numbers. B4JisRotated swaps B4's pair to 1433 and 1012.
	/// </summary>
	public static readonly PaperSize B4 = new PaperSize(PaperKind.B4, StringTable.bcuv(516763822), 1012, 1433);

	/// <summary>
	/// B5 and B5Transverse pass 717 and 1012, and B5JisRotated swaps them to 1012 and 717. B5's
	/// 1012 is also B4's smaller number.
	/// </summary>
	public static readonly PaperSize B5 = new PaperSize(PaperKind.B5, StringTable.bcuv(516763839), 717, 1012);

	public static readonly PaperSize Folio = new PaperSize(PaperKind.Folio, StringTable.bcuv(516763776), 850, 1300);

	public static readonly PaperSize Quarto = new PaperSize(PaperKind.Quarto, StringTable.bcuv(516763796), 846, 1083);

	public static readonly PaperSize Standard10x14 = new PaperSize(PaperKind.Standard10x14, StringTable.bcuv(516763879), 1000, 1400);

	public static readonly PaperSize Standard11x17 = new PaperSize(PaperKind.Standard11x17, StringTable.bcuv(516763881), 1100, 1700);

	public static readonly PaperSize Note = new PaperSize(PaperKind.Note, StringTable.bcuv(516516903), 850, 1100);

	/// <summary>
	/// The numbered envelopes grow in both numbers, from Number9 (387, 887) up to Number14 (500,
	/// 1150). MonarchEnvelope reuses Number9's 387 with a shorter second number, 750.
	/// </summary>
	public static readonly PaperSize Number9Envelope = new PaperSize(PaperKind.Number9Envelope, StringTable.bcuv(516763899), 387, 887);

	public static readonly PaperSize Number10Envelope = new PaperSize(PaperKind.Number10Envelope, StringTable.bcuv(516763849), 412, 950);

	public static readonly PaperSize Number11Envelope = new PaperSize(PaperKind.Number11Envelope, StringTable.bcuv(516771622), 450, 1037);

	public static readonly PaperSize Number12Envelope = new PaperSize(PaperKind.Number12Envelope, StringTable.bcuv(516771636), 475, 1100);

	public static readonly PaperSize Number14Envelope = new PaperSize(PaperKind.Number14Envelope, StringTable.bcuv(516771585), 500, 1150);

	/// <summary>
	/// CSheet, DSheet and ESheet form a chain in which each entry's second number becomes the next
	/// entry's first: 1700 and 2200, then 2200 and 3400, then 3400 and 4400.
	/// </summary>
	public static readonly PaperSize CSheet = new PaperSize(PaperKind.CSheet, StringTable.bcuv(516771614), 1700, 2200);

	public static readonly PaperSize DSheet = new PaperSize(PaperKind.DSheet, StringTable.bcuv(516771691), 2200, 3400);

	public static readonly PaperSize ESheet = new PaperSize(PaperKind.ESheet, StringTable.bcuv(516771704), 3400, 4400);

	/// <summary>
	/// DLEnvelope passes the same 433 and 866 as PrcEnvelopeNumber5. InviteEnvelope uses 866 for
	/// both numbers and is the only entry whose two numbers are equal.
	/// </summary>
	public static readonly PaperSize DLEnvelope = new PaperSize(PaperKind.DLEnvelope, StringTable.bcuv(516771669), 433, 866);

	/// <summary>
	/// The C envelopes chain like the sheets, with each second number becoming the next entry's
	/// first: C6 (449, 638), C5 (638, 902), C4 (902, 1276), C3 (1276, 1803). C65 combines C6's 449
	/// with C5's 902.
	/// </summary>
	public static readonly PaperSize C5Envelope = new PaperSize(PaperKind.C5Envelope, StringTable.bcuv(516771747), 638, 902);

	/// <summary>
	/// C3Envelope and PrcEnvelopeNumber10 both pass 1276 and 1803. C4Envelope and
	/// PrcEnvelopeNumber9 both pass 902 and 1276. Each of these pairs differs only by kind and name
	/// key.
	/// </summary>
	public static readonly PaperSize C3Envelope = new PaperSize(PaperKind.C3Envelope, StringTable.bcuv(516771761), 1276, 1803);

	public static readonly PaperSize C4Envelope = new PaperSize(PaperKind.C4Envelope, StringTable.bcuv(516771727), 902, 1276);

	public static readonly PaperSize C6Envelope = new PaperSize(PaperKind.C6Envelope, StringTable.bcuv(516771741), 449, 638);

	public static readonly PaperSize C65Envelope = new PaperSize(PaperKind.C65Envelope, StringTable.bcuv(516771819), 449, 902);

	/// <summary>
	/// B4Envelope and IsoB4 pass the same 984 and 1390. B5Envelope (693, 984) takes B4Envelope's
	/// 984 as its second number.
	/// </summary>
	public static readonly PaperSize B4Envelope = new PaperSize(PaperKind.B4Envelope, StringTable.bcuv(516771832), 984, 1390);

	public static readonly PaperSize B5Envelope = new PaperSize(PaperKind.B5Envelope, StringTable.bcuv(516771798), 693, 984);

	public static readonly PaperSize B6Envelope = new PaperSize(PaperKind.B6Envelope, StringTable.bcuv(516771364), 693, 492);

	public static readonly PaperSize ItalyEnvelope = new PaperSize(PaperKind.ItalyEnvelope, StringTable.bcuv(516771378), 433, 906);

	public static readonly PaperSize MonarchEnvelope = new PaperSize(PaperKind.MonarchEnvelope, StringTable.bcuv(516771331), 387, 750);

	public static readonly PaperSize PersonalEnvelope = new PaperSize(PaperKind.PersonalEnvelope, StringTable.bcuv(516771356), 362, 650);

	/// <summary>
	/// Besides the Rotated fields, Ledger, USStandardFanfold (1487, 1100), Standard15x11,
	/// Standard12x11, JapaneseDoublePostcard and B6Envelope pass the larger number first, while
	/// JapaneseDoublePostcardRotated passes the smaller first. The argument order alone therefore
	/// does not show whether an entry is rotated.
	/// </summary>
	public static readonly PaperSize USStandardFanfold = new PaperSize(PaperKind.USStandardFanfold, StringTable.bcuv(516771447), 1487, 1100);

	/// <summary>
	/// GermanStandardFanfold and GermanLegalFanfold keep 850 and differ only in the second number,
	/// 1200 against 1300. GermanLegalFanfold's pair is the same as Folio's.
	/// </summary>
	public static readonly PaperSize GermanStandardFanfold = new PaperSize(PaperKind.GermanStandardFanfold, StringTable.bcuv(516771403), 850, 1200);

	public static readonly PaperSize GermanLegalFanfold = new PaperSize(PaperKind.GermanLegalFanfold, StringTable.bcuv(516771501), 850, 1300);

	public static readonly PaperSize IsoB4 = new PaperSize(PaperKind.IsoB4, StringTable.bcuv(516771458), 984, 1390);

	/// <summary>
	/// JapanesePostcard (394, 583) and JapaneseDoublePostcard (787, 583) share 583, and the
	/// double's 787 is one less than twice 394. Their Rotated fields swap each pair.
	/// </summary>
	public static readonly PaperSize JapanesePostcard = new PaperSize(PaperKind.JapanesePostcard, StringTable.bcuv(516771475), 394, 583);

	/// <summary>
	/// Standard9x11, Standard10x11, Standard15x11 and Standard12x11 all keep 1100 as the second
	/// number and vary only the first: 900, 1000, 1500 and 1200.
	/// </summary>
	public static readonly PaperSize Standard9x11 = new PaperSize(PaperKind.Standard9x11, StringTable.bcuv(516771563), 900, 1100);

	public static readonly PaperSize Standard10x11 = new PaperSize(PaperKind.Standard10x11, StringTable.bcuv(516771582), 1000, 1100);

	public static readonly PaperSize Standard15x11 = new PaperSize(PaperKind.Standard15x11, StringTable.bcuv(516771520), 1500, 1100);

	public static readonly PaperSize InviteEnvelope = new PaperSize(PaperKind.InviteEnvelope, StringTable.bcuv(516771538), 866, 866);

	/// <summary>
	/// LetterExtra adds 100 to each of Letter's numbers (950, 1200), and LegalExtra does the same
	/// to Legal's (950, 1500). LetterExtraTransverse repeats LetterExtra's pair.
	/// </summary>
	public static readonly PaperSize LetterExtra = new PaperSize(PaperKind.LetterExtra, StringTable.bcuv(516771116), 950, 1200);

	public static readonly PaperSize LegalExtra = new PaperSize(PaperKind.LegalExtra, StringTable.bcuv(516771129), 950, 1500);

	/// <summary>
	/// TabloidExtra raises Tabloid's 1100 and 1700 to 1169 and 1800, so its first number equals
	/// A4's second.
	/// </summary>
	public static readonly PaperSize TabloidExtra = new PaperSize(PaperKind.TabloidExtra, StringTable.bcuv(516771095), 1169, 1800);

	public static readonly PaperSize A4Extra = new PaperSize(PaperKind.A4Extra, StringTable.bcuv(516771171), 927, 1269);

	/// <summary>
	/// LetterTransverse, A4Transverse, LetterExtraTransverse, A5Transverse, B5Transverse and
	/// A3Transverse repeat their base size's numbers in the same order. Only the kind tells them apart.
	/// </summary>
	public static readonly PaperSize LetterTransverse = new PaperSize(PaperKind.LetterTransverse, StringTable.bcuv(516771188), 850, 1100);

	public static readonly PaperSize A4Transverse = new PaperSize(PaperKind.A4Transverse, StringTable.bcuv(516771148), 827, 1169);

	public static readonly PaperSize LetterExtraTransverse = new PaperSize(PaperKind.LetterExtraTransverse, StringTable.bcuv(516771160), 950, 1200);

	public static readonly PaperSize APlus = new PaperSize(PaperKind.APlus, StringTable.bcuv(516771258), 894, 1402);

	public static readonly PaperSize BPlus = new PaperSize(PaperKind.BPlus, StringTable.bcuv(516771212), 1201, 1917);

	/// <summary>
	/// LetterPlus keeps Letter's 850 but uses A4Extra's 1269 as its second number.
	/// </summary>
	public static readonly PaperSize LetterPlus = new PaperSize(PaperKind.LetterPlus, StringTable.bcuv(516771230), 850, 1269);

	public static readonly PaperSize A4Plus = new PaperSize(PaperKind.A4Plus, StringTable.bcuv(516771308), 827, 1299);

	public static readonly PaperSize A5Transverse = new PaperSize(PaperKind.A5Transverse, StringTable.bcuv(516771326), 583, 827);

	public static readonly PaperSize B5Transverse = new PaperSize(PaperKind.B5Transverse, StringTable.bcuv(516771274), 717, 1012);

	/// <summary>
	/// A3Extra and A3ExtraTransverse pass the same 1268 and 1752. A5Extra (685, 925) and B5Extra
	/// (791, 1087) exceed A5 and B5 in both numbers.
	/// </summary>
	public static readonly PaperSize A3Extra = new PaperSize(PaperKind.A3Extra, StringTable.bcuv(516770848), 1268, 1752);

	public static readonly PaperSize A5Extra = new PaperSize(PaperKind.A5Extra, StringTable.bcuv(516770865), 685, 925);

	public static readonly PaperSize B5Extra = new PaperSize(PaperKind.B5Extra, StringTable.bcuv(516770818), 791, 1087);

	public static readonly PaperSize A2 = new PaperSize(PaperKind.A2, StringTable.bcuv(516770845), 1654, 2339);

	public static readonly PaperSize A3Transverse = new PaperSize(PaperKind.A3Transverse, StringTable.bcuv(516770916), 1169, 1654);

	public static readonly PaperSize A3ExtraTransverse = new PaperSize(PaperKind.A3ExtraTransverse, StringTable.bcuv(516770928), 1268, 1752);

	public static readonly PaperSize JapaneseDoublePostcard = new PaperSize(PaperKind.JapaneseDoublePostcard, StringTable.bcuv(516770902), 787, 583);

	/// <summary>
	/// A6 takes A5's 583 as its second number, and A6Rotated passes 583 then 413.
	/// </summary>
	public static readonly PaperSize A6 = new PaperSize(PaperKind.A6, StringTable.bcuv(516309966), 413, 583);

	/// <summary>
	/// Each Japanese envelope kind (Kaku 2 and 3, Chou 3 and 4, You 4) has a Rotated field later in
	/// the class that passes the same two numbers swapped; for example, Kaku 2's 945 and 1307
	/// become 1307 and 945.
	/// </summary>
	public static readonly PaperSize JapaneseEnvelopeKakuNumber2 = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber2, StringTable.bcuv(516770999), 945, 1307);

	public static readonly PaperSize JapaneseEnvelopeKakuNumber3 = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber3, StringTable.bcuv(516770967), 850, 1091);

	public static readonly PaperSize JapaneseEnvelopeChouNumber3 = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber3, StringTable.bcuv(516771063), 472, 925);

	public static readonly PaperSize JapaneseEnvelopeChouNumber4 = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber4, StringTable.bcuv(516771031), 354, 807);

	/// <summary>
	/// Each Rotated field passes its base's pair swapped, as Letter's 850 and 1100 become 1100 and
	/// 850 here. The same holds for A3, A4, A5, A6, B6Jis, the two postcards, B4 for B4JisRotated
	/// and B5 for B5JisRotated.
	/// </summary>
	public static readonly PaperSize LetterRotated = new PaperSize(PaperKind.LetterRotated, StringTable.bcuv(516770615), 1100, 850);

	public static readonly PaperSize A3Rotated = new PaperSize(PaperKind.A3Rotated, StringTable.bcuv(516770562), 1654, 1169);

	public static readonly PaperSize A4Rotated = new PaperSize(PaperKind.A4Rotated, StringTable.bcuv(516770577), 1169, 827);

	public static readonly PaperSize A5Rotated = new PaperSize(PaperKind.A5Rotated, StringTable.bcuv(516770656), 827, 583);

	public static readonly PaperSize B4JisRotated = new PaperSize(PaperKind.B4JisRotated, StringTable.bcuv(516770687), 1433, 1012);

	public static readonly PaperSize B5JisRotated = new PaperSize(PaperKind.B5JisRotated, StringTable.bcuv(516770632), 1012, 717);

	public static readonly PaperSize JapanesePostcardRotated = new PaperSize(PaperKind.JapanesePostcardRotated, StringTable.bcuv(516770721), 583, 394);

	public static readonly PaperSize JapaneseDoublePostcardRotated = new PaperSize(PaperKind.JapaneseDoublePostcardRotated, StringTable.bcuv(516770689), 583, 787);

	public static readonly PaperSize A6Rotated = new PaperSize(PaperKind.A6Rotated, StringTable.bcuv(516770794), 583, 413);

	public static readonly PaperSize JapaneseEnvelopeKakuNumber2Rotated = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber2Rotated, StringTable.bcuv(516770809), 1307, 945);

	public static readonly PaperSize JapaneseEnvelopeKakuNumber3Rotated = new PaperSize(PaperKind.JapaneseEnvelopeKakuNumber3Rotated, StringTable.bcuv(516770337), 1091, 850);

	public static readonly PaperSize JapaneseEnvelopeChouNumber3Rotated = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber3Rotated, StringTable.bcuv(516770313), 925, 472);

	public static readonly PaperSize JapaneseEnvelopeChouNumber4Rotated = new PaperSize(PaperKind.JapaneseEnvelopeChouNumber4Rotated, StringTable.bcuv(516770417), 807, 354);

	/// <summary>
	/// B6Jis (504, 717) takes B5's first number, 717, as its second.
	/// </summary>
	public static readonly PaperSize B6Jis = new PaperSize(PaperKind.B6Jis, StringTable.bcuv(516770393), 504, 717);

	public static readonly PaperSize B6JisRotated = new PaperSize(PaperKind.B6JisRotated, StringTable.bcuv(516770474), 717, 504);

	public static readonly PaperSize Standard12x11 = new PaperSize(PaperKind.Standard12x11, StringTable.bcuv(516770435), 1200, 1100);

	public static readonly PaperSize JapaneseEnvelopeYouNumber4 = new PaperSize(PaperKind.JapaneseEnvelopeYouNumber4, StringTable.bcuv(516770453), 413, 925);

	public static readonly PaperSize JapaneseEnvelopeYouNumber4Rotated = new PaperSize(PaperKind.JapaneseEnvelopeYouNumber4Rotated, StringTable.bcuv(516770550), 925, 413);

	public static readonly PaperSize Prc16K = new PaperSize(PaperKind.Prc16K, StringTable.bcuv(516770527), 574, 846);

	/// <summary>
	/// Prc32K and Prc32KBig pass the same 381 and 594, and so do their Rotated fields, so only the
	/// kind and name key set them apart.
	/// </summary>
	public static readonly PaperSize Prc32K = new PaperSize(PaperKind.Prc32K, StringTable.bcuv(516770081), 381, 594);

	public static readonly PaperSize Prc32KBig = new PaperSize(PaperKind.Prc32KBig, StringTable.bcuv(516770099), 381, 594);

	/// <summary>
	/// Every PrcEnvelopeNumber entry from 1 to 10 has a Rotated field further down that passes the
	/// same pair swapped; for example, Number8's 472 and 1217 become 1217 and 472. Neighbouring
	/// numbers share values, as Number1 and Number2 both start with 402.
	/// </summary>
	public static readonly PaperSize PrcEnvelopeNumber1 = new PaperSize(PaperKind.PrcEnvelopeNumber1, StringTable.bcuv(516770049), 402, 650);

	public static readonly PaperSize PrcEnvelopeNumber2 = new PaperSize(PaperKind.PrcEnvelopeNumber2, StringTable.bcuv(516770075), 402, 693);

	public static readonly PaperSize PrcEnvelopeNumber3 = new PaperSize(PaperKind.PrcEnvelopeNumber3, StringTable.bcuv(516770165), 492, 693);

	public static readonly PaperSize PrcEnvelopeNumber4 = new PaperSize(PaperKind.PrcEnvelopeNumber4, StringTable.bcuv(516770127), 433, 819);

	public static readonly PaperSize PrcEnvelopeNumber5 = new PaperSize(PaperKind.PrcEnvelopeNumber5, StringTable.bcuv(516770137), 433, 866);

	public static readonly PaperSize PrcEnvelopeNumber6 = new PaperSize(PaperKind.PrcEnvelopeNumber6, StringTable.bcuv(516770227), 472, 906);

	public static readonly PaperSize PrcEnvelopeNumber7 = new PaperSize(PaperKind.PrcEnvelopeNumber7, StringTable.bcuv(516770189), 630, 906);

	public static readonly PaperSize PrcEnvelopeNumber8 = new PaperSize(PaperKind.PrcEnvelopeNumber8, StringTable.bcuv(516770279), 472, 1217);

	public static readonly PaperSize PrcEnvelopeNumber9 = new PaperSize(PaperKind.PrcEnvelopeNumber9, StringTable.bcuv(516770289), 902, 1276);

	public static readonly PaperSize PrcEnvelopeNumber10 = new PaperSize(PaperKind.PrcEnvelopeNumber10, StringTable.bcuv(516770251), 1276, 1803);

	/// <summary>
	/// From here to the end, each field is the Rotated form of an earlier Prc entry, listed in the
	/// same order as the bases.
	/// </summary>
	public static readonly PaperSize Prc16KRotated = new PaperSize(PaperKind.Prc16KRotated, StringTable.bcuv(516769828), 846, 574);

	public static readonly PaperSize Prc32KRotated = new PaperSize(PaperKind.Prc32KRotated, StringTable.bcuv(516769854), 594, 381);

	public static readonly PaperSize Prc32KBigRotated = new PaperSize(PaperKind.Prc32KBigRotated, StringTable.bcuv(516769800), 594, 381);

	public static readonly PaperSize PrcEnvelopeNumber1Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber1Rotated, StringTable.bcuv(516769902), 650, 402);

	public static readonly PaperSize PrcEnvelopeNumber2Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber2Rotated, StringTable.bcuv(516769856), 693, 402);

	public static readonly PaperSize PrcEnvelopeNumber3Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber3Rotated, StringTable.bcuv(516769954), 693, 492);

	public static readonly PaperSize PrcEnvelopeNumber4Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber4Rotated, StringTable.bcuv(516769924), 819, 433);

	public static readonly PaperSize PrcEnvelopeNumber5Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber5Rotated, StringTable.bcuv(516770022), 866, 433);

	public static readonly PaperSize PrcEnvelopeNumber6Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber6Rotated, StringTable.bcuv(516770040), 906, 472);

	public static readonly PaperSize PrcEnvelopeNumber7Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber7Rotated, StringTable.bcuv(516770010), 906, 630);

	public static readonly PaperSize PrcEnvelopeNumber8Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber8Rotated, StringTable.bcuv(516769596), 1217, 472);

	public static readonly PaperSize PrcEnvelopeNumber9Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber9Rotated, StringTable.bcuv(516769566), 1276, 902);

	public static readonly PaperSize PrcEnvelopeNumber10Rotated = new PaperSize(PaperKind.PrcEnvelopeNumber10Rotated, StringTable.bcuv(516770251), 1803, 1276);
}
