/*
 * Reorders right-to-left text into display order. ReorderText and ReorderSegments each classify a
 * run's characters with BidiClassifier to get embedding levels. They pass runs of characters in
 * the U+0590–U+05FF and U+0600–U+06FF blocks through BidiUtil.ainc while compacting the array in
 * place. They then call ReverseLevels to permute an index array and ApplyMirroring to swap paired
 * characters at odd levels. The levels and indices arrays are instance state shared by these
 * helpers for one run at a time. ReorderText emits one run per character, and ReorderSegments
 * emits runs split at spaces and hyphens.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class BidiAlgorithm
{
	static BidiAlgorithm()
	{
		// The table is filled once before first use. Keys and values are boxed ints, so a lookup
		// must cast the char to int, as ApplyMirroring does, because a boxed char never equals a
		// boxed int key.
		BidiAlgorithm.mirrors[40] = 41;
		BidiAlgorithm.mirrors[41] = 40;
		BidiAlgorithm.mirrors[60] = 62;
		BidiAlgorithm.mirrors[62] = 60;
		BidiAlgorithm.mirrors[91] = 93;
		BidiAlgorithm.mirrors[93] = 91;
		BidiAlgorithm.mirrors[123] = 125;
		BidiAlgorithm.mirrors[125] = 123;
		BidiAlgorithm.mirrors[171] = 187;
		BidiAlgorithm.mirrors[187] = 171;
		BidiAlgorithm.mirrors[8249] = 8250;
		BidiAlgorithm.mirrors[8250] = 8249;
		BidiAlgorithm.mirrors[8261] = 8262;
		BidiAlgorithm.mirrors[8262] = 8261;
		BidiAlgorithm.mirrors[8317] = 8318;
		BidiAlgorithm.mirrors[8318] = 8317;
		BidiAlgorithm.mirrors[8333] = 8334;
		BidiAlgorithm.mirrors[8334] = 8333;
		BidiAlgorithm.mirrors[8712] = 8715;
		BidiAlgorithm.mirrors[8713] = 8716;
		BidiAlgorithm.mirrors[8714] = 8717;
		BidiAlgorithm.mirrors[8715] = 8712;
		BidiAlgorithm.mirrors[8716] = 8713;
		BidiAlgorithm.mirrors[8717] = 8714;
		BidiAlgorithm.mirrors[8725] = 10741;
		BidiAlgorithm.mirrors[8764] = 8765;
		BidiAlgorithm.mirrors[8765] = 8764;
		BidiAlgorithm.mirrors[8771] = 8909;
		BidiAlgorithm.mirrors[8786] = 8787;
		BidiAlgorithm.mirrors[8787] = 8786;
		BidiAlgorithm.mirrors[8788] = 8789;
		BidiAlgorithm.mirrors[8789] = 8788;
		BidiAlgorithm.mirrors[8804] = 8805;
		BidiAlgorithm.mirrors[8805] = 8804;
		BidiAlgorithm.mirrors[8806] = 8807;
		BidiAlgorithm.mirrors[8807] = 8806;
		BidiAlgorithm.mirrors[8808] = 8809;
		BidiAlgorithm.mirrors[8809] = 8808;
		BidiAlgorithm.mirrors[8810] = 8811;
		BidiAlgorithm.mirrors[8811] = 8810;
		BidiAlgorithm.mirrors[8814] = 8815;
		BidiAlgorithm.mirrors[8815] = 8814;
		BidiAlgorithm.mirrors[8816] = 8817;
		BidiAlgorithm.mirrors[8817] = 8816;
		BidiAlgorithm.mirrors[8818] = 8819;
		BidiAlgorithm.mirrors[8819] = 8818;
		BidiAlgorithm.mirrors[8820] = 8821;
		BidiAlgorithm.mirrors[8821] = 8820;
		BidiAlgorithm.mirrors[8822] = 8823;
		BidiAlgorithm.mirrors[8823] = 8822;
		BidiAlgorithm.mirrors[8824] = 8825;
		BidiAlgorithm.mirrors[8825] = 8824;
		BidiAlgorithm.mirrors[8826] = 8827;
		BidiAlgorithm.mirrors[8827] = 8826;
		BidiAlgorithm.mirrors[8828] = 8829;
		BidiAlgorithm.mirrors[8829] = 8828;
		BidiAlgorithm.mirrors[8830] = 8831;
		BidiAlgorithm.mirrors[8831] = 8830;
		BidiAlgorithm.mirrors[8832] = 8833;
		BidiAlgorithm.mirrors[8833] = 8832;
		BidiAlgorithm.mirrors[8834] = 8835;
		BidiAlgorithm.mirrors[8835] = 8834;
		BidiAlgorithm.mirrors[8836] = 8837;
		BidiAlgorithm.mirrors[8837] = 8836;
		BidiAlgorithm.mirrors[8838] = 8839;
		BidiAlgorithm.mirrors[8839] = 8838;
		BidiAlgorithm.mirrors[8840] = 8841;
		BidiAlgorithm.mirrors[8841] = 8840;
		BidiAlgorithm.mirrors[8842] = 8843;
		BidiAlgorithm.mirrors[8843] = 8842;
		BidiAlgorithm.mirrors[8847] = 8848;
		BidiAlgorithm.mirrors[8848] = 8847;
		BidiAlgorithm.mirrors[8849] = 8850;
		BidiAlgorithm.mirrors[8850] = 8849;
		BidiAlgorithm.mirrors[8856] = 10680;
		BidiAlgorithm.mirrors[8866] = 8867;
		BidiAlgorithm.mirrors[8867] = 8866;
		BidiAlgorithm.mirrors[8870] = 10974;
		BidiAlgorithm.mirrors[8872] = 10980;
		BidiAlgorithm.mirrors[8873] = 10979;
		BidiAlgorithm.mirrors[8875] = 10981;
		BidiAlgorithm.mirrors[8880] = 8881;
		BidiAlgorithm.mirrors[8881] = 8880;
		BidiAlgorithm.mirrors[8882] = 8883;
		BidiAlgorithm.mirrors[8883] = 8882;
		BidiAlgorithm.mirrors[8884] = 8885;
		BidiAlgorithm.mirrors[8885] = 8884;
		BidiAlgorithm.mirrors[8886] = 8887;
		BidiAlgorithm.mirrors[8887] = 8886;
		BidiAlgorithm.mirrors[8905] = 8906;
		BidiAlgorithm.mirrors[8906] = 8905;
		BidiAlgorithm.mirrors[8907] = 8908;
		BidiAlgorithm.mirrors[8908] = 8907;
		BidiAlgorithm.mirrors[8909] = 8771;
		BidiAlgorithm.mirrors[8912] = 8913;
		BidiAlgorithm.mirrors[8913] = 8912;
		BidiAlgorithm.mirrors[8918] = 8919;
		BidiAlgorithm.mirrors[8919] = 8918;
		BidiAlgorithm.mirrors[8920] = 8921;
		BidiAlgorithm.mirrors[8921] = 8920;
		BidiAlgorithm.mirrors[8922] = 8923;
		BidiAlgorithm.mirrors[8923] = 8922;
		BidiAlgorithm.mirrors[8924] = 8925;
		BidiAlgorithm.mirrors[8925] = 8924;
		BidiAlgorithm.mirrors[8926] = 8927;
		BidiAlgorithm.mirrors[8927] = 8926;
		BidiAlgorithm.mirrors[8928] = 8929;
		BidiAlgorithm.mirrors[8929] = 8928;
		BidiAlgorithm.mirrors[8930] = 8931;
		BidiAlgorithm.mirrors[8931] = 8930;
		BidiAlgorithm.mirrors[8932] = 8933;
		BidiAlgorithm.mirrors[8933] = 8932;
		BidiAlgorithm.mirrors[8934] = 8935;
		BidiAlgorithm.mirrors[8935] = 8934;
		BidiAlgorithm.mirrors[8936] = 8937;
		BidiAlgorithm.mirrors[8937] = 8936;
		BidiAlgorithm.mirrors[8938] = 8939;
		BidiAlgorithm.mirrors[8939] = 8938;
		BidiAlgorithm.mirrors[8940] = 8941;
		BidiAlgorithm.mirrors[8941] = 8940;
		BidiAlgorithm.mirrors[8944] = 8945;
		BidiAlgorithm.mirrors[8945] = 8944;
		BidiAlgorithm.mirrors[8946] = 8954;
		BidiAlgorithm.mirrors[8947] = 8955;
		BidiAlgorithm.mirrors[8948] = 8956;
		BidiAlgorithm.mirrors[8950] = 8957;
		BidiAlgorithm.mirrors[8951] = 8958;
		BidiAlgorithm.mirrors[8954] = 8946;
		BidiAlgorithm.mirrors[8955] = 8947;
		BidiAlgorithm.mirrors[8956] = 8948;
		BidiAlgorithm.mirrors[8957] = 8950;
		BidiAlgorithm.mirrors[8958] = 8951;
		BidiAlgorithm.mirrors[8968] = 8969;
		BidiAlgorithm.mirrors[8969] = 8968;
		BidiAlgorithm.mirrors[8970] = 8971;
		BidiAlgorithm.mirrors[8971] = 8970;
		BidiAlgorithm.mirrors[9001] = 9002;
		BidiAlgorithm.mirrors[9002] = 9001;
		BidiAlgorithm.mirrors[10088] = 10089;
		BidiAlgorithm.mirrors[10089] = 10088;
		BidiAlgorithm.mirrors[10090] = 10091;
		BidiAlgorithm.mirrors[10091] = 10090;
		BidiAlgorithm.mirrors[10092] = 10093;
		BidiAlgorithm.mirrors[10093] = 10092;
		BidiAlgorithm.mirrors[10094] = 10095;
		BidiAlgorithm.mirrors[10095] = 10094;
		BidiAlgorithm.mirrors[10096] = 10097;
		BidiAlgorithm.mirrors[10097] = 10096;
		BidiAlgorithm.mirrors[10098] = 10099;
		BidiAlgorithm.mirrors[10099] = 10098;
		BidiAlgorithm.mirrors[10100] = 10101;
		BidiAlgorithm.mirrors[10101] = 10100;
		BidiAlgorithm.mirrors[10197] = 10198;
		BidiAlgorithm.mirrors[10198] = 10197;
		BidiAlgorithm.mirrors[10205] = 10206;
		BidiAlgorithm.mirrors[10206] = 10205;
		BidiAlgorithm.mirrors[10210] = 10211;
		BidiAlgorithm.mirrors[10211] = 10210;
		BidiAlgorithm.mirrors[10212] = 10213;
		BidiAlgorithm.mirrors[10213] = 10212;
		BidiAlgorithm.mirrors[10214] = 10215;
		BidiAlgorithm.mirrors[10215] = 10214;
		BidiAlgorithm.mirrors[10216] = 10217;
		BidiAlgorithm.mirrors[10217] = 10216;
		BidiAlgorithm.mirrors[10218] = 10219;
		BidiAlgorithm.mirrors[10219] = 10218;
		BidiAlgorithm.mirrors[10627] = 10628;
		BidiAlgorithm.mirrors[10628] = 10627;
		BidiAlgorithm.mirrors[10629] = 10630;
		BidiAlgorithm.mirrors[10630] = 10629;
		BidiAlgorithm.mirrors[10631] = 10632;
		BidiAlgorithm.mirrors[10632] = 10631;
		BidiAlgorithm.mirrors[10633] = 10634;
		BidiAlgorithm.mirrors[10634] = 10633;
		BidiAlgorithm.mirrors[10635] = 10636;
		BidiAlgorithm.mirrors[10636] = 10635;
		BidiAlgorithm.mirrors[10637] = 10640;
		BidiAlgorithm.mirrors[10638] = 10639;
		BidiAlgorithm.mirrors[10639] = 10638;
		BidiAlgorithm.mirrors[10640] = 10637;
		BidiAlgorithm.mirrors[10641] = 10642;
		BidiAlgorithm.mirrors[10642] = 10641;
		BidiAlgorithm.mirrors[10643] = 10644;
		BidiAlgorithm.mirrors[10644] = 10643;
		BidiAlgorithm.mirrors[10645] = 10646;
		BidiAlgorithm.mirrors[10646] = 10645;
		BidiAlgorithm.mirrors[10647] = 10648;
		BidiAlgorithm.mirrors[10648] = 10647;
		BidiAlgorithm.mirrors[10680] = 8856;
		BidiAlgorithm.mirrors[10688] = 10689;
		BidiAlgorithm.mirrors[10689] = 10688;
		BidiAlgorithm.mirrors[10692] = 10693;
		BidiAlgorithm.mirrors[10693] = 10692;
		BidiAlgorithm.mirrors[10703] = 10704;
		BidiAlgorithm.mirrors[10704] = 10703;
		BidiAlgorithm.mirrors[10705] = 10706;
		BidiAlgorithm.mirrors[10706] = 10705;
		BidiAlgorithm.mirrors[10708] = 10709;
		BidiAlgorithm.mirrors[10709] = 10708;
		BidiAlgorithm.mirrors[10712] = 10713;
		BidiAlgorithm.mirrors[10713] = 10712;
		BidiAlgorithm.mirrors[10714] = 10715;
		BidiAlgorithm.mirrors[10715] = 10714;
		BidiAlgorithm.mirrors[10741] = 8725;
		BidiAlgorithm.mirrors[10744] = 10745;
		BidiAlgorithm.mirrors[10745] = 10744;
		BidiAlgorithm.mirrors[10748] = 10749;
		BidiAlgorithm.mirrors[10749] = 10748;
		BidiAlgorithm.mirrors[10795] = 10796;
		BidiAlgorithm.mirrors[10796] = 10795;
		BidiAlgorithm.mirrors[10797] = 10798;
		BidiAlgorithm.mirrors[10798] = 10797;
		BidiAlgorithm.mirrors[10804] = 10805;
		BidiAlgorithm.mirrors[10805] = 10804;
		BidiAlgorithm.mirrors[10812] = 10813;
		BidiAlgorithm.mirrors[10813] = 10812;
		BidiAlgorithm.mirrors[10852] = 10853;
		BidiAlgorithm.mirrors[10853] = 10852;
		BidiAlgorithm.mirrors[10873] = 10874;
		BidiAlgorithm.mirrors[10874] = 10873;
		BidiAlgorithm.mirrors[10877] = 10878;
		BidiAlgorithm.mirrors[10878] = 10877;
		BidiAlgorithm.mirrors[10879] = 10880;
		BidiAlgorithm.mirrors[10880] = 10879;
		BidiAlgorithm.mirrors[10881] = 10882;
		BidiAlgorithm.mirrors[10882] = 10881;
		BidiAlgorithm.mirrors[10883] = 10884;
		BidiAlgorithm.mirrors[10884] = 10883;
		BidiAlgorithm.mirrors[10891] = 10892;
		BidiAlgorithm.mirrors[10892] = 10891;
		BidiAlgorithm.mirrors[10897] = 10898;
		BidiAlgorithm.mirrors[10898] = 10897;
		BidiAlgorithm.mirrors[10899] = 10900;
		BidiAlgorithm.mirrors[10900] = 10899;
		BidiAlgorithm.mirrors[10901] = 10902;
		BidiAlgorithm.mirrors[10902] = 10901;
		BidiAlgorithm.mirrors[10903] = 10904;
		BidiAlgorithm.mirrors[10904] = 10903;
		BidiAlgorithm.mirrors[10905] = 10906;
		BidiAlgorithm.mirrors[10906] = 10905;
		BidiAlgorithm.mirrors[10907] = 10908;
		BidiAlgorithm.mirrors[10908] = 10907;
		BidiAlgorithm.mirrors[10913] = 10914;
		BidiAlgorithm.mirrors[10914] = 10913;
		BidiAlgorithm.mirrors[10918] = 10919;
		BidiAlgorithm.mirrors[10919] = 10918;
		BidiAlgorithm.mirrors[10920] = 10921;
		BidiAlgorithm.mirrors[10921] = 10920;
		BidiAlgorithm.mirrors[10922] = 10923;
		BidiAlgorithm.mirrors[10923] = 10922;
		BidiAlgorithm.mirrors[10924] = 10925;
		BidiAlgorithm.mirrors[10925] = 10924;
		BidiAlgorithm.mirrors[10927] = 10928;
		BidiAlgorithm.mirrors[10928] = 10927;
		BidiAlgorithm.mirrors[10931] = 10932;
		BidiAlgorithm.mirrors[10932] = 10931;
		BidiAlgorithm.mirrors[10939] = 10940;
		BidiAlgorithm.mirrors[10940] = 10939;
		BidiAlgorithm.mirrors[10941] = 10942;
		BidiAlgorithm.mirrors[10942] = 10941;
		BidiAlgorithm.mirrors[10943] = 10944;
		BidiAlgorithm.mirrors[10944] = 10943;
		BidiAlgorithm.mirrors[10945] = 10946;
		BidiAlgorithm.mirrors[10946] = 10945;
		BidiAlgorithm.mirrors[10947] = 10948;
		BidiAlgorithm.mirrors[10948] = 10947;
		BidiAlgorithm.mirrors[10949] = 10950;
		BidiAlgorithm.mirrors[10950] = 10949;
		BidiAlgorithm.mirrors[10957] = 10958;
		BidiAlgorithm.mirrors[10958] = 10957;
		BidiAlgorithm.mirrors[10959] = 10960;
		BidiAlgorithm.mirrors[10960] = 10959;
		BidiAlgorithm.mirrors[10961] = 10962;
		BidiAlgorithm.mirrors[10962] = 10961;
		BidiAlgorithm.mirrors[10963] = 10964;
		BidiAlgorithm.mirrors[10964] = 10963;
		BidiAlgorithm.mirrors[10965] = 10966;
		BidiAlgorithm.mirrors[10966] = 10965;
		BidiAlgorithm.mirrors[10974] = 8870;
		BidiAlgorithm.mirrors[10979] = 8873;
		BidiAlgorithm.mirrors[10980] = 8872;
		BidiAlgorithm.mirrors[10981] = 8875;
		BidiAlgorithm.mirrors[10988] = 10989;
		BidiAlgorithm.mirrors[10989] = 10988;
		BidiAlgorithm.mirrors[10999] = 11000;
		BidiAlgorithm.mirrors[11000] = 10999;
		BidiAlgorithm.mirrors[11001] = 11002;
		BidiAlgorithm.mirrors[11002] = 11001;
		BidiAlgorithm.mirrors[12296] = 12297;
		BidiAlgorithm.mirrors[12297] = 12296;
		BidiAlgorithm.mirrors[12298] = 12299;
		BidiAlgorithm.mirrors[12299] = 12298;
		BidiAlgorithm.mirrors[12300] = 12301;
		BidiAlgorithm.mirrors[12301] = 12300;
		BidiAlgorithm.mirrors[12302] = 12303;
		BidiAlgorithm.mirrors[12303] = 12302;
		BidiAlgorithm.mirrors[12304] = 12305;
		BidiAlgorithm.mirrors[12305] = 12304;
		BidiAlgorithm.mirrors[12308] = 12309;
		BidiAlgorithm.mirrors[12309] = 12308;
		BidiAlgorithm.mirrors[12310] = 12311;
		BidiAlgorithm.mirrors[12311] = 12310;
		BidiAlgorithm.mirrors[12312] = 12313;
		BidiAlgorithm.mirrors[12313] = 12312;
		BidiAlgorithm.mirrors[12314] = 12315;
		BidiAlgorithm.mirrors[12315] = 12314;
		BidiAlgorithm.mirrors[65288] = 65289;
		BidiAlgorithm.mirrors[65289] = 65288;
		BidiAlgorithm.mirrors[65308] = 65310;
		BidiAlgorithm.mirrors[65310] = 65308;
		BidiAlgorithm.mirrors[65339] = 65341;
		BidiAlgorithm.mirrors[65341] = 65339;
		BidiAlgorithm.mirrors[65371] = 65373;
		BidiAlgorithm.mirrors[65373] = 65371;
		BidiAlgorithm.mirrors[65375] = 65376;
		BidiAlgorithm.mirrors[65376] = 65375;
		BidiAlgorithm.mirrors[65378] = 65379;
		BidiAlgorithm.mirrors[65379] = 65378;
	}

	/// <summary>
	/// Returns new single-character RichTextRun objects in visual order, each copying buxz from the
	/// source run. The base level passed to the classifier is 1 when rightToLeft is set, else 0.
	/// Trailing characters at or below U+0020 are left out, so the text "ab  " gives a count of 2
	/// and yields only two runs.
	/// </summary>
	internal ArrayList ReorderText(RichTextRun run, bool rightToLeft)
	{
		// The chars array is changed in place by compaction and mirroring, but the run's own
		// string is not.
		char[] chars = run.buxy.ToCharArray();
		BidiClassifier classifier = new BidiClassifier(chars, 0, run.buxy.Length, (sbyte)(rightToLeft ? 1 : 0));
		this.levels = new byte[run.buxy.Length];
		this.indices = new int[run.buxy.Length];
		byte[] resolved = classifier.zdo();
		// TrimTrailing returns the index of the last non-whitespace character, so adding 1 gives
		// the number of characters to keep, and all-whitespace text gives 0.
		int count = this.TrimTrailing(chars, 0, chars.Length - 1) + 1;
		// indices starts as the identity 0..count-1. ReverseLevels later permutes it, and the
		// output reads chars through it.
		for (int i = 0; i < count; i++)
		{
			this.levels[i] = resolved[i];
			this.indices[i] = i;
		}
		// The loop compacts chars and levels together. read scans the source and write is the next
		// output slot, and characters outside the two blocks are copied down from read to write.
		int read = 0;
		int write = 0;
		while (true)
		{
			while (read < count)
			{
				char ch = chars[read];
				// The scan stops at the first character in the Arabic block U+0600–U+06FF or the
				// Hebrew block U+0590–U+05FF.
				if ((ch >= '\u0600' && ch <= '\u06ff') || (ch >= '\u0590' && ch <= '\u05ff'))
				{
					break;
				}
				if (read != write)
				{
					chars[write] = chars[read];
					this.levels[write] = this.levels[read];
				}
				read++;
				write++;
			}
			if (read >= count)
			{
				// When the scan ends, count shrinks to the number of characters actually written,
				// so later steps ignore the leftover tail of the arrays.
				count = write;
				break;
			}
			// This advances read to the end of the run of block characters that begins at
			// runStart.
			int runStart = read;
			read++;
			while (read < count)
			{
				char ch2 = chars[read];
				if ((ch2 < '\u0600' || ch2 > '\u06ff') && (ch2 < '\u0590' || ch2 > '\u05ff'))
				{
					break;
				}
				read++;
			}
			int runLength = read - runStart;
			// ainc reads runLength characters from runStart and writes its output starting at
			// write. write advances by its return value rather than runLength, so the output may
			// differ in length from the input.
			int shaped = BidiUtil.ainc(chars, runStart, runLength, chars, write, runLength, 0);
			// If output has fallen behind the source, the levels are copied down one by one. When
			// the two positions match, the levels are already in place.
			if (runStart != write)
			{
				for (int k = 0; k < shaped; k++)
				{
					this.levels[write++] = this.levels[runStart++];
				}
			}
			else
			{
				write += shaped;
			}
		}
		// Indices are reordered across all kept positions, and only then are characters at odd
		// levels mirrored.
		this.ReverseLevels(0, count - 1);
		this.ApplyMirroring(chars);
		ArrayList result = new ArrayList();
		for (int j = 0; j < count; j++)
		{
			int index = this.indices[j];
			char ch3 = chars[index];
			RichTextRun part = new RichTextRun();
			part.buxz = run.buxz;
			part.buxy = (ch3.ToString() ?? string.Empty);
			result.Add(part);
		}
		return result;
	}

	/// <summary>
	/// Each run whose buyb is RightToLeft and whose text is non-empty is replaced by pieces in
	/// visual order, and other runs are kept as they are. Spaces and hyphens become one-character
	/// runs, and the text between them is gathered into one run. When reverse is set, the whole
	/// list is reversed, passed-through runs included. runs is then cleared and refilled, so the
	/// caller's list holds the result.
	/// </summary>
	internal void ReorderSegments(ArrayList runs, bool rightToLeft, bool reverse)
	{
		ArrayList result = new ArrayList();
		for (int i = 0; i < runs.Count; i++)
		{
			RichTextRun run = (RichTextRun)runs[i];
			if (run.buyb != RunKind.RightToLeft || run.buxy.Length == 0)
			{
				result.Add(run);
			}
			else
			{
				char[] chars = run.buxy.ToCharArray();
				BidiClassifier classifier = new BidiClassifier(chars, 0, run.buxy.Length, (sbyte)(rightToLeft ? 1 : 0));
				this.levels = new byte[run.buxy.Length];
				this.indices = new int[run.buxy.Length];
				byte[] resolved = classifier.zdo();
				for (int j = 0; j < chars.Length; j++)
				{
					// A slash between two ASCII digits takes the level of the character after it,
					// so in "12/5" the slash gets the level of the 5.
					if ('/' == chars[j] && j > 0 && j < chars.Length - 1 && BidiAlgorithm.IsDigit(chars[j - 1]) && BidiAlgorithm.IsDigit(chars[j + 1]))
					{
						resolved[j] = resolved[j + 1];
					}
					// An inner hyphen that does not have a digit on both sides gets the lower of
					// its neighbours' levels. For example, neighbours at levels 1 and 2 give it
					// level 1. A hyphen between two digits keeps its classified level.
					if ('-' == chars[j] && j > 0 && j < chars.Length - 1)
					{
						if (!BidiAlgorithm.IsDigit(chars[j - 1]) || !BidiAlgorithm.IsDigit(chars[j + 1]))
						{
							resolved[j] = Math.Min(resolved[j - 1], resolved[j + 1]);
						}
					}
				}
				// Unlike in ReorderText, trailing whitespace is not trimmed here, so every
				// character is kept.
				int count = chars.Length;
				for (int k = 0; k < count; k++)
				{
					this.levels[k] = resolved[k];
					this.indices[k] = k;
				}
				int read = 0;
				int write = 0;
				while (true)
				{
					while (read < count)
					{
						char ch = chars[read];
						if ((ch >= '\u0600' && ch <= '\u06ff') || (ch >= '\u0590' && ch <= '\u05ff'))
						{
							break;
						}
						if (read != write)
						{
							chars[write] = chars[read];
							this.levels[write] = this.levels[read];
						}
						read++;
						write++;
					}
					if (read >= count)
					{
						count = write;
						break;
					}
					int runStart = read;
					read++;
					while (read < count)
					{
						char ch2 = chars[read];
						if ((ch2 < '\u0600' || ch2 > '\u06ff') && (ch2 < '\u0590' || ch2 > '\u05ff'))
						{
							break;
						}
						read++;
					}
					int runLength = read - runStart;
					int shaped = BidiUtil.ainc(chars, runStart, runLength, chars, write, runLength, 0);
					if (runStart != write)
					{
						for (int n = 0; n < shaped; n++)
						{
							this.levels[write++] = this.levels[runStart++];
						}
					}
					else
					{
						write += shaped;
					}
				}
				this.ReverseLevels(0, count - 1);
				this.ApplyMirroring(chars);
				StringBuilder builder = new StringBuilder();
				for (int m = 0; m < count; m++)
				{
					int index = this.indices[m];
					char ch3 = chars[index];
					// A space or hyphen ends the current segment. The gathered text is flushed
					// first and the separator is then added as its own run, which keeps both in
					// visual order.
					if (ch3 != ' ' && ch3 != '-')
					{
						// Unicode bidi control characters, meaning the marks U+200E–U+200F,
						// embeddings U+202A–U+202E and isolates U+2066–U+2069, are dropped from
						// the text.
						if (!BidiAlgorithm.IsFormatChar(ch3))
						{
							builder.Append(ch3);
						}
					}
					else
					{
						this.FlushSegment(builder, result, run);
						RichTextRun separator = new RichTextRun();
						separator.buxy = (ch3.ToString() ?? string.Empty);
						separator.buxz = run.buxz;
						result.Add(separator);
					}
				}
				// This flushes whatever text follows the last separator.
				this.FlushSegment(builder, result, run);
			}
		}
		if (reverse)
		{
			result.Reverse();
		}
		runs.Clear();
		runs.AddRange(result);
	}

	/// <summary>
	/// Only ASCII '0' to '9' count as digits; digits from other scripts do not.
	/// </summary>
	private static bool IsDigit(char ch)
	{
		return ch >= '0' && ch <= '9';
	}

	private static bool IsFormatChar(char ch)
	{
		return (ch >= '\u200e' && ch <= '\u200f') || (ch >= '\u202a' && ch <= '\u202e') || (ch >= '\u2066' && ch <= '\u2069');
	}

	/// <summary>
	/// Adds a run with the gathered text and the source's buxz, then empties the builder. An empty
	/// builder adds nothing, so two adjacent separators do not create an empty run between them.
	/// </summary>
	private void FlushSegment(StringBuilder builder, ArrayList result, RichTextRun source)
	{
		if (builder.Length > 0)
		{
			string text = builder.ToString();
			RichTextRun segment = new RichTextRun();
			segment.buxy = text;
			segment.buxz = source.buxz;
			result.Add(segment);
			builder.Remove(0, builder.Length);
		}
	}

	/// <summary>
	/// Walks back from end while characters are whitespace. It returns the last non-whitespace
	/// index, or start - 1 when every character from start to end is whitespace.
	/// </summary>
	public int TrimTrailing(char[] chars, int start, int end)
	{
		int index = end;
		while (index >= start && BidiAlgorithm.IsWhiteSpace(chars[index]))
		{
			index--;
		}
		return index;
	}

	/// <summary>
	/// Every character at or below U+0020 counts as whitespace, control characters included, but
	/// U+00A0 and other Unicode spaces do not.
	/// </summary>
	public static bool IsWhiteSpace(char ch)
	{
		return ch <= '\u0020';
	}

	/// <summary>
	/// Runs over the whole array rather than just count. chars and levels were compacted together,
	/// so position i refers to the same character in both. Only odd levels mirror, and a character
	/// with no table entry is left unchanged.
	/// </summary>
	public void ApplyMirroring(char[] chars)
	{
		for (int i = 0; i < chars.Length; i++)
		{
			if ((this.levels[i] & 1) == 1 && BidiAlgorithm.mirrors.Contains((int)chars[i]))
			{
				int mirrored = (int)BidiAlgorithm.mirrors[(int)chars[i]];
				chars[i] = (char)mirrored;
			}
		}
	}

	/// <summary>
	/// Performs the reordering pass: from the highest level down to the lowest odd level, each
	/// maximal run at or above the current level has its indices reversed. end is inclusive here,
	/// unlike in ReverseIndices.
	/// </summary>
	internal void ReverseLevels(int start, int end)
	{
		// highest and lowest track the range of levels. allBits ANDs the levels together and
		// anyBits ORs them, so their low bits show whether every level or any level is odd.
		int highest = (int)this.levels[start];
		int lowest = highest;
		int allBits = (int)this.levels[start];
		int anyBits = (int)this.levels[start];
		for (int i = start + 1; i <= end; i++)
		{
			int level = (int)this.levels[i];
			if (level > highest)
			{
				highest = level;
			}
			else if (level < lowest)
			{
				lowest = level;
			}
			allBits &= level;
			anyBits |= level;
		}
		// If no level is odd, everything runs left to right and the order stays as it is.
		if ((anyBits & 1) == 0)
		{
			return;
		}
		// When every level is odd, the passes amount to one full reversal, so that is done
		// directly.
		if ((allBits & 1) == 1)
		{
			this.ReverseIndices(start, end + 1);
			return;
		}
		// Raising lowest to an odd value stops the passes at level 1 or above. For levels 0 and 2,
		// lowest becomes 1, so passes run at 2 and then at 1.
		lowest |= 1;
		while (highest >= lowest)
		{
			int j = start;
			while (true)
			{
				for (; j <= end; j++)
				{
					if ((int)this.levels[j] >= highest)
					{
						break;
					}
				}
				if (j > end)
				{
					break;
				}
				int k;
				for (k = j + 1; k <= end; k++)
				{
					if ((int)this.levels[k] < highest)
					{
						break;
					}
				}
				// k is exclusive, as ReverseIndices expects. j restarts at k + 1 because levels[k]
				// is already known to be below highest.
				this.ReverseIndices(j, k);
				j = k + 1;
			}
			highest--;
		}
	}

	/// <summary>
	/// start is inclusive and end exclusive, and pairs are swapped from both ends toward the
	/// middle. For start 2 and end 6, middle is 4, so 2 swaps with 5 and then 3 with 4. For start 0
	/// and end 3, only 0 and 2 swap and the middle element stays.
	/// </summary>
	internal void ReverseIndices(int start, int end)
	{
		int middle = (start + end) / 2;
		end--;
		while (start < middle)
		{
			int swap = this.indices[start];
			this.indices[start] = this.indices[end];
			this.indices[end] = swap;
			start++;
			end--;
		}
	}

	/// <summary>
	/// Holds the resolved level of each position. It is reallocated for each run processed and
	/// compacted along with chars.
	/// </summary>
	private byte[] levels;

	/// <summary>
	/// Holds the visual order as positions into chars: after ReverseLevels, indices[j] is the
	/// character shown at slot j.
	/// </summary>
	private int[] indices;

	/// <summary>
	/// Maps a character code to its mirrored partner. Entries go both ways, so each pair, such as
	/// 10797 and 10798, swaps with each other.
	/// </summary>
	protected static Hashtable mirrors = new Hashtable();
}
