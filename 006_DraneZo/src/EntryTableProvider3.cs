/*
 * Supplies RangeTableBase with a fixed table of 100 ResolvedBinding entries, each pairing a
 * ValueMapper with an EntryFlags value and sometimes extra data. The entries run in ascending
 * order over the integers 70413 to 71913. Each entry starts one past where the previous one ends:
 * a RangeValidator holds a span and an IndexComparer holds a single value. Most entries carry flag
 * 4 or 0. A run of single values carries flag 2 with a one-element int array, and some flag-0
 * entries add a JoiningType2 of 0.
 */
using System.Runtime.ExceptionServices;

internal sealed class EntryTableProvider3 : RangeTableBase<EntryTableProvider3>
{
	/// <summary>
	/// Builds a new array on every call and fills all 100 slots by index, so adding or removing an
	/// entry means changing both the array size and every later index.
	/// </summary>
	protected override ResolvedBinding[] __n82bae9c6fbde1dd25cf41f2f()
	{
		ResolvedBinding[] obj = new ResolvedBinding[100];
		ResolvedBinding[] array;
		// The opening entries alternate flag 4 and flag 0 over short neighbouring spans, but the
		// span lengths are irregular, so each bound has to be read from its own line rather than
		// derived.
		obj[0] = new ResolvedBinding((ValueMapper)new RangeValidator(70413, 70414), (EntryFlags)4);
		obj[1] = new ResolvedBinding((ValueMapper)new RangeValidator(70415, 70416), (EntryFlags)0);
		obj[2] = new ResolvedBinding((ValueMapper)new RangeValidator(70417, 70418), (EntryFlags)4);
		obj[3] = new ResolvedBinding((ValueMapper)new RangeValidator(70419, 70440), (EntryFlags)0);
		// An IndexComparer entry stands for exactly one value, here 70441, which fills the gap
		// between the range ending at 70440 and the range starting at 70442.
		obj[4] = new ResolvedBinding((ValueMapper)new IndexComparer(70441), (EntryFlags)4);
		obj[5] = new ResolvedBinding((ValueMapper)new RangeValidator(70442, 70448), (EntryFlags)0);
		obj[6] = new ResolvedBinding((ValueMapper)new IndexComparer(70449), (EntryFlags)4);
		obj[7] = new ResolvedBinding((ValueMapper)new RangeValidator(70450, 70451), (EntryFlags)0);
		obj[8] = new ResolvedBinding((ValueMapper)new IndexComparer(70452), (EntryFlags)4);
		obj[9] = new ResolvedBinding((ValueMapper)new RangeValidator(70453, 70457), (EntryFlags)0);
		obj[10] = new ResolvedBinding((ValueMapper)new RangeValidator(70458, 70459), (EntryFlags)4);
		obj[11] = new ResolvedBinding((ValueMapper)new RangeValidator(70460, 70468), (EntryFlags)0);
		obj[12] = new ResolvedBinding((ValueMapper)new RangeValidator(70469, 70470), (EntryFlags)4);
		obj[13] = new ResolvedBinding((ValueMapper)new RangeValidator(70471, 70472), (EntryFlags)0);
		obj[14] = new ResolvedBinding((ValueMapper)new RangeValidator(70473, 70474), (EntryFlags)4);
		obj[15] = new ResolvedBinding((ValueMapper)new RangeValidator(70475, 70477), (EntryFlags)0);
		obj[16] = new ResolvedBinding((ValueMapper)new RangeValidator(70478, 70479), (EntryFlags)4);
		obj[17] = new ResolvedBinding((ValueMapper)new IndexComparer(70480), (EntryFlags)0);
		obj[18] = new ResolvedBinding((ValueMapper)new RangeValidator(70481, 70486), (EntryFlags)4);
		obj[19] = new ResolvedBinding((ValueMapper)new IndexComparer(70487), (EntryFlags)0);
		// From slot 20 to slot 25 the flags alternate 4 and 0 over spans of 5, 7, 2, 7, 3 and 5
		// values.
		obj[20] = new ResolvedBinding((ValueMapper)new RangeValidator(70488, 70492), (EntryFlags)4);
		obj[21] = new ResolvedBinding((ValueMapper)new RangeValidator(70493, 70499), (EntryFlags)0);
		obj[22] = new ResolvedBinding((ValueMapper)new RangeValidator(70500, 70501), (EntryFlags)4);
		obj[23] = new ResolvedBinding((ValueMapper)new RangeValidator(70502, 70508), (EntryFlags)0);
		obj[24] = new ResolvedBinding((ValueMapper)new RangeValidator(70509, 70511), (EntryFlags)4);
		obj[25] = new ResolvedBinding((ValueMapper)new RangeValidator(70512, 70516), (EntryFlags)0);
		// Slots 26 and 27 are the first wide spans, 139 and 75 values long, together running from
		// 70517 through 70730.
		obj[26] = new ResolvedBinding((ValueMapper)new RangeValidator(70517, 70655), (EntryFlags)4);
		obj[27] = new ResolvedBinding((ValueMapper)new RangeValidator(70656, 70730), (EntryFlags)0);
		// A third argument of JoiningType2 0 appears only on flag-0 entries, at slots 28, 31, 33,
		// 36, 44, 45, 49, 54 and 65; every other entry without flag 2 passes no third argument.
		obj[28] = new ResolvedBinding((ValueMapper)new RangeValidator(70731, 70735), (EntryFlags)0, new JoiningType2?((JoiningType2)0));
		obj[29] = new ResolvedBinding((ValueMapper)new RangeValidator(70736, 70745), (EntryFlags)0);
		// Slots 30 to 33 list four single values in a row, alternating flag 4 without the
		// JoiningType2 argument and flag 0 with it.
		obj[30] = new ResolvedBinding((ValueMapper)new IndexComparer(70746), (EntryFlags)4);
		obj[31] = new ResolvedBinding((ValueMapper)new IndexComparer(70747), (EntryFlags)0, new JoiningType2?((JoiningType2)0));
		obj[32] = new ResolvedBinding((ValueMapper)new IndexComparer(70748), (EntryFlags)4);
		obj[33] = new ResolvedBinding((ValueMapper)new IndexComparer(70749), (EntryFlags)0, new JoiningType2?((JoiningType2)0));
		obj[34] = new ResolvedBinding((ValueMapper)new RangeValidator(70750, 70783), (EntryFlags)4);
		// Slot 35 is a 70-value flag-0 span that directly follows a 34-value flag-4 span.
		obj[35] = new ResolvedBinding((ValueMapper)new RangeValidator(70784, 70853), (EntryFlags)0);
		// Two single values follow each other here with flag 0, and only the first of them carries
		// JoiningType2.
		obj[36] = new ResolvedBinding((ValueMapper)new IndexComparer(70854), (EntryFlags)0, new JoiningType2?((JoiningType2)0));
		obj[37] = new ResolvedBinding((ValueMapper)new IndexComparer(70855), (EntryFlags)0);
		obj[38] = new ResolvedBinding((ValueMapper)new RangeValidator(70856, 70863), (EntryFlags)4);
		obj[39] = new ResolvedBinding((ValueMapper)new RangeValidator(70864, 70873), (EntryFlags)0);
		obj[40] = new ResolvedBinding((ValueMapper)new RangeValidator(70874, 71039), (EntryFlags)4);
		obj[41] = new ResolvedBinding((ValueMapper)new RangeValidator(71040, 71093), (EntryFlags)0);
		obj[42] = new ResolvedBinding((ValueMapper)new RangeValidator(71094, 71095), (EntryFlags)4);
		obj[43] = new ResolvedBinding((ValueMapper)new RangeValidator(71096, 71104), (EntryFlags)0);
		// Slots 43 to 46 are four adjacent flag-0 entries kept apart; 44 and 45 even share the
		// same JoiningType2 argument, so entry boundaries do not follow flag changes alone.
		obj[44] = new ResolvedBinding((ValueMapper)new RangeValidator(71105, 71113), (EntryFlags)0, new JoiningType2?((JoiningType2)0));
		obj[45] = new ResolvedBinding((ValueMapper)new RangeValidator(71114, 71127), (EntryFlags)0, new JoiningType2?((JoiningType2)0));
		obj[46] = new ResolvedBinding((ValueMapper)new RangeValidator(71128, 71133), (EntryFlags)0);
		obj[47] = new ResolvedBinding((ValueMapper)new RangeValidator(71134, 71167), (EntryFlags)4);
		// Slots 48 to 50 are three adjacent flag-0 entries: a 65-value span, a three-value span
		// with JoiningType2, and the single value 71236.
		obj[48] = new ResolvedBinding((ValueMapper)new RangeValidator(71168, 71232), (EntryFlags)0);
		obj[49] = new ResolvedBinding((ValueMapper)new RangeValidator(71233, 71235), (EntryFlags)0, new JoiningType2?((JoiningType2)0));
		obj[50] = new ResolvedBinding((ValueMapper)new IndexComparer(71236), (EntryFlags)0);
		obj[51] = new ResolvedBinding((ValueMapper)new RangeValidator(71237, 71247), (EntryFlags)4);
		obj[52] = new ResolvedBinding((ValueMapper)new RangeValidator(71248, 71257), (EntryFlags)0);
		obj[53] = new ResolvedBinding((ValueMapper)new RangeValidator(71258, 71263), (EntryFlags)4);
		// Slot 54 spans 13 values with JoiningType2 and sits between flag-4 spans of 6 and 19
		// values.
		obj[54] = new ResolvedBinding((ValueMapper)new RangeValidator(71264, 71276), (EntryFlags)0, new JoiningType2?((JoiningType2)0));
		obj[55] = new ResolvedBinding((ValueMapper)new RangeValidator(71277, 71295), (EntryFlags)4);
		obj[56] = new ResolvedBinding((ValueMapper)new RangeValidator(71296, 71351), (EntryFlags)0);
		obj[57] = new ResolvedBinding((ValueMapper)new RangeValidator(71352, 71359), (EntryFlags)4);
		obj[58] = new ResolvedBinding((ValueMapper)new RangeValidator(71360, 71369), (EntryFlags)0);
		obj[59] = new ResolvedBinding((ValueMapper)new RangeValidator(71370, 71423), (EntryFlags)4);
		obj[60] = new ResolvedBinding((ValueMapper)new RangeValidator(71424, 71449), (EntryFlags)0);
		obj[61] = new ResolvedBinding((ValueMapper)new RangeValidator(71450, 71452), (EntryFlags)4);
		obj[62] = new ResolvedBinding((ValueMapper)new RangeValidator(71453, 71467), (EntryFlags)0);
		obj[63] = new ResolvedBinding((ValueMapper)new RangeValidator(71468, 71471), (EntryFlags)4);
		obj[64] = new ResolvedBinding((ValueMapper)new RangeValidator(71472, 71481), (EntryFlags)0);
		obj[65] = new ResolvedBinding((ValueMapper)new RangeValidator(71482, 71487), (EntryFlags)0, new JoiningType2?((JoiningType2)0));
		// Slot 66 is the widest span, 71488 through 71839 (352 values), and it ends just before
		// the run of single values.
		obj[66] = new ResolvedBinding((ValueMapper)new RangeValidator(71488, 71839), (EntryFlags)4);
		// Slots 67 to 98 each pair one value with a one-element array holding that value plus 32,
		// e.g. 71840 with 71872 and 71871 with 71903; these 32 entries cover 71840 through 71871.
		obj[67] = new ResolvedBinding((ValueMapper)new IndexComparer(71840), (EntryFlags)2, new int[] { 71872 });
		obj[68] = new ResolvedBinding((ValueMapper)new IndexComparer(71841), (EntryFlags)2, new int[] { 71873 });
		obj[69] = new ResolvedBinding((ValueMapper)new IndexComparer(71842), (EntryFlags)2, new int[] { 71874 });
		obj[70] = new ResolvedBinding((ValueMapper)new IndexComparer(71843), (EntryFlags)2, new int[] { 71875 });
		obj[71] = new ResolvedBinding((ValueMapper)new IndexComparer(71844), (EntryFlags)2, new int[] { 71876 });
		obj[72] = new ResolvedBinding((ValueMapper)new IndexComparer(71845), (EntryFlags)2, new int[] { 71877 });
		obj[73] = new ResolvedBinding((ValueMapper)new IndexComparer(71846), (EntryFlags)2, new int[] { 71878 });
		obj[74] = new ResolvedBinding((ValueMapper)new IndexComparer(71847), (EntryFlags)2, new int[] { 71879 });
		obj[75] = new ResolvedBinding((ValueMapper)new IndexComparer(71848), (EntryFlags)2, new int[] { 71880 });
		obj[76] = new ResolvedBinding((ValueMapper)new IndexComparer(71849), (EntryFlags)2, new int[] { 71881 });
		obj[77] = new ResolvedBinding((ValueMapper)new IndexComparer(71850), (EntryFlags)2, new int[] { 71882 });
		obj[78] = new ResolvedBinding((ValueMapper)new IndexComparer(71851), (EntryFlags)2, new int[] { 71883 });
		obj[79] = new ResolvedBinding((ValueMapper)new IndexComparer(71852), (EntryFlags)2, new int[] { 71884 });
		obj[80] = new ResolvedBinding((ValueMapper)new IndexComparer(71853), (EntryFlags)2, new int[] { 71885 });
		obj[81] = new ResolvedBinding((ValueMapper)new IndexComparer(71854), (EntryFlags)2, new int[] { 71886 });
		obj[82] = new ResolvedBinding((ValueMapper)new IndexComparer(71855), (EntryFlags)2, new int[] { 71887 });
		obj[83] = new ResolvedBinding((ValueMapper)new IndexComparer(71856), (EntryFlags)2, new int[] { 71888 });
		obj[84] = new ResolvedBinding((ValueMapper)new IndexComparer(71857), (EntryFlags)2, new int[] { 71889 });
		obj[85] = new ResolvedBinding((ValueMapper)new IndexComparer(71858), (EntryFlags)2, new int[] { 71890 });
		obj[86] = new ResolvedBinding((ValueMapper)new IndexComparer(71859), (EntryFlags)2, new int[] { 71891 });
		obj[87] = new ResolvedBinding((ValueMapper)new IndexComparer(71860), (EntryFlags)2, new int[] { 71892 });
		obj[88] = new ResolvedBinding((ValueMapper)new IndexComparer(71861), (EntryFlags)2, new int[] { 71893 });
		obj[89] = new ResolvedBinding((ValueMapper)new IndexComparer(71862), (EntryFlags)2, new int[] { 71894 });
		obj[90] = new ResolvedBinding((ValueMapper)new IndexComparer(71863), (EntryFlags)2, new int[] { 71895 });
		obj[91] = new ResolvedBinding((ValueMapper)new IndexComparer(71864), (EntryFlags)2, new int[] { 71896 });
		obj[92] = new ResolvedBinding((ValueMapper)new IndexComparer(71865), (EntryFlags)2, new int[] { 71897 });
		obj[93] = new ResolvedBinding((ValueMapper)new IndexComparer(71866), (EntryFlags)2, new int[] { 71898 });
		obj[94] = new ResolvedBinding((ValueMapper)new IndexComparer(71867), (EntryFlags)2, new int[] { 71899 });
		obj[95] = new ResolvedBinding((ValueMapper)new IndexComparer(71868), (EntryFlags)2, new int[] { 71900 });
		obj[96] = new ResolvedBinding((ValueMapper)new IndexComparer(71869), (EntryFlags)2, new int[] { 71901 });
		obj[97] = new ResolvedBinding((ValueMapper)new IndexComparer(71870), (EntryFlags)2, new int[] { 71902 });
		obj[98] = new ResolvedBinding((ValueMapper)new IndexComparer(71871), (EntryFlags)2, new int[] { 71903 });
		// The last entry, 71872 through 71913 with flag 0, includes every value held in the arrays
		// of the preceding flag-2 run, so those values also fall inside this table.
		obj[99] = new ResolvedBinding((ValueMapper)new RangeValidator(71872, 71913), (EntryFlags)0);
		array = obj;
		return array;
	}
}
