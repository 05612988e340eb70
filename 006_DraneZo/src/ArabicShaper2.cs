/*
 * Assigns each character of an Arabic string a positional joining form using a table-driven state
 * machine, then turns the forms into per-element feature bits. Create classifies each character
 * with GetJoiningType and maps the class to a column with GetColumn. It then looks up joiningTable
 * by current state and column; each entry can rewrite the previous joining character's form, sets
 * the current one, and picks the next state. The forms become bit flags through GetFeatureFlag and
 * are stored with each ElementState3 in an AnnotationCollection2. Validate gates GSUB features by
 * testing an element's identifier against the bit that GetFeatureMask assigns to the feature tag.
 */
using System;
using System.Collections.Generic;

internal sealed class ArabicShaper2 : IRequestBuilder
{
	private readonly LayoutItem5 layoutItem;

	private FeatureSet features;

	private string name;

	/// <summary>
	/// Indexed [state, column]: the row is the current state (0 to 6) and the column comes from
	/// GetColumn (0 to 5). It is built once by the static constructor.
	/// </summary>
	private static readonly JoiningEntry[,] joiningTable;

	public ArabicShaper2(LayoutItem5 layoutItem, string name, FeatureSet features)
	{
		this.layoutItem = layoutItem;
		this.name = name;
		this.features = features;
	}

	static ArabicShaper2()
	{
		JoiningEntry[,] table = new JoiningEntry[7, 6];
		// In every row, column 0 (non-joining) sets no forms and returns to state 0, so a
		// non-joining character breaks the joining chain.
		table[0, 0] = new JoiningEntry(JoiningForm.None, JoiningForm.None, 0);
		table[0, 1] = new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 2);
		table[0, 2] = new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 1);
		table[0, 3] = new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 2);
		table[0, 4] = new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 1);
		table[0, 5] = new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 6);
		table[1, 0] = new JoiningEntry(JoiningForm.None, JoiningForm.None, 0);
		table[1, 1] = new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 2);
		table[1, 2] = new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 1);
		table[1, 3] = new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 2);
		table[1, 4] = new JoiningEntry(JoiningForm.None, JoiningForm.Final2, 5);
		table[1, 5] = new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 6);
		table[2, 0] = new JoiningEntry(JoiningForm.None, JoiningForm.None, 0);
		table[2, 1] = new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 2);
		// From state 2, a right- or dual-joining character turns the previous character Initial
		// and takes Final itself.
		table[2, 2] = new JoiningEntry(JoiningForm.Initial, JoiningForm.Final, 1);
		table[2, 3] = new JoiningEntry(JoiningForm.Initial, JoiningForm.Final, 3);
		table[2, 4] = new JoiningEntry(JoiningForm.Initial, JoiningForm.Final, 4);
		table[2, 5] = new JoiningEntry(JoiningForm.Initial, JoiningForm.Final, 6);
		table[3, 0] = new JoiningEntry(JoiningForm.None, JoiningForm.None, 0);
		table[3, 1] = new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 2);
		// In state 3 the previous character was already set Final, so it is upgraded to Medial.
		table[3, 2] = new JoiningEntry(JoiningForm.Medial, JoiningForm.Final, 1);
		table[3, 3] = new JoiningEntry(JoiningForm.Medial, JoiningForm.Final, 3);
		table[3, 4] = new JoiningEntry(JoiningForm.Medial, JoiningForm.Final, 4);
		table[3, 5] = new JoiningEntry(JoiningForm.Medial, JoiningForm.Final, 6);
		table[4, 0] = new JoiningEntry(JoiningForm.None, JoiningForm.None, 0);
		table[4, 1] = new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 2);
		table[4, 2] = new JoiningEntry(JoiningForm.Medial2, JoiningForm.Isolated, 1);
		table[4, 3] = new JoiningEntry(JoiningForm.Medial2, JoiningForm.Isolated, 2);
		table[4, 4] = new JoiningEntry(JoiningForm.Medial2, JoiningForm.Final2, 5);
		table[4, 5] = new JoiningEntry(JoiningForm.Medial2, JoiningForm.Isolated, 6);
		table[5, 0] = new JoiningEntry(JoiningForm.None, JoiningForm.None, 0);
		table[5, 1] = new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 2);
		table[5, 2] = new JoiningEntry(JoiningForm.Isolated, JoiningForm.Isolated, 1);
		table[5, 3] = new JoiningEntry(JoiningForm.Isolated, JoiningForm.Isolated, 2);
		table[5, 4] = new JoiningEntry(JoiningForm.Isolated, JoiningForm.Final2, 5);
		table[5, 5] = new JoiningEntry(JoiningForm.Isolated, JoiningForm.Isolated, 6);
		table[6, 0] = new JoiningEntry(JoiningForm.None, JoiningForm.None, 0);
		table[6, 1] = new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 2);
		table[6, 2] = new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 1);
		table[6, 3] = new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 2);
		table[6, 4] = new JoiningEntry(JoiningForm.None, JoiningForm.Final3, 5);
		table[6, 5] = new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 6);
		joiningTable = table;
	}

	public AnnotationCollection2 Create(string text, LayoutSlot slot)
	{
		int num = text.Length;
		// Every slot starts as None, which GetFeatureFlag turns into 0, so characters that get no
		// form carry no bit.
		JoiningForm[] array = new JoiningForm[num];
		for (int i = 0; i < num; i++)
		{
			array[i] = JoiningForm.None;
		}
		// num2 is the current table row and starts at 0. num5 is the index of the last
		// non-transparent character, or -1 before there is one.
		int num2 = 0;
		int num5 = -1;
		for (int i = 0; i < num; i++)
		{
			char c = GetChar(text, i);
			JoiningType joiningType = GetJoiningType(c);
			// Transparent marks keep None and leave the state and num5 unchanged, so the
			// characters on either side still join across them.
			if (joiningType == JoiningType.Transparent)
			{
				array[i] = JoiningForm.None;
				continue;
			}
			int num3 = GetColumn(joiningType);
			// For dual, dual, right-joining letters: state 0, column 3 gives (None, Isolated, 2).
			// State 2, column 3 sets index 0 Initial and index 1 Final, with state 3. State 3,
			// column 2 sets index 1 Medial and index 2 Final, with state 1. The result is Initial,
			// Medial, Final.
			JoiningEntry entry = joiningTable[num2, num3];
			// A PrevAction of None leaves the earlier form as it is, and the num5 check skips the
			// rewrite when there is no earlier character.
			if (entry.PrevAction != JoiningForm.None && num5 != -1)
			{
				array[num5] = entry.PrevAction;
			}
			array[i] = entry.CurrAction;
			num5 = i;
			num2 = entry.NextState;
		}
		// One element is added per character, transparent ones included, so element j corresponds
		// to character j of the text.
		List<ElementState3> list = new List<ElementState3>();
		for (int j = 0; j < num; j++)
		{
			char input = GetChar(text, j);
			uint num4 = GetFeatureFlag(array[j]);
			list.Add(new ElementState3(layoutItem.GetSource().__n8803f007793c2c5c03932591().__n6c56795844fed1100412af61(input), (ulong)num4));
		}
		return new AnnotationCollection2(list, slot, name, features, this);
	}

	/// <summary>
	/// Any table other than GSUB passes, and so does any tag GetFeatureMask does not know (mask 0).
	/// Otherwise the element at index passes only if its identifier shares the tag's bit. The mask
	/// bits are the values GetFeatureFlag writes in Create; for example, a tag mapped to 4 matches
	/// elements stored with Final2.
	/// </summary>
	public bool Validate(int index, string featureTag, FontTableKind tableKind)
	{
		if (tableKind != FontTableKind.GSUB)
		{
			return true;
		}
		uint num = GetFeatureMask(featureTag);
		if (num == 0)
		{
			return true;
		}
		return (layoutItem.GetCurrentItem()[index].GetIdentifier() & num) != 0;
	}

	private char GetChar(string text, int index)
	{
		return text[index];
	}

	/// <summary>
	/// Transparent has no column, so it must be filtered out before this call, as Create does, or
	/// the call throws.
	/// </summary>
	private static int GetColumn(JoiningType joiningType)
	{
		switch (joiningType)
		{
		case JoiningType.NonJoining:
			return 0;
		case JoiningType.LeftJoining:
			return 1;
		case JoiningType.RightJoining:
			return 2;
		case JoiningType.DualJoining:
			return 3;
		case JoiningType.Alaph:
			return 4;
		case JoiningType.DalathRish:
			return 5;
		default:
			throw new InvalidOperationException(StringDecoder2.GetString(1580482178));
		}
	}

	/// <summary>
	/// Classification uses explicit lists: the Arabic vowel marks U+064B to U+0652 and U+0670 are
	/// transparent, and the letters that join only on one side are right-joining. The other listed
	/// letters are dual-joining, and anything else, including spaces and Latin text, is
	/// non-joining.
	/// </summary>
	private JoiningType GetJoiningType(char c)
	{
		switch (c)
		{
		case '\u064B':
		case '\u064C':
		case '\u064D':
		case '\u064E':
		case '\u064F':
		case '\u0650':
		case '\u0651':
		case '\u0652':
		case '\u0670':
			return JoiningType.Transparent;
		case '\u0622':
		case '\u0623':
		case '\u0624':
		case '\u0625':
		case '\u0627':
		case '\u0629':
		case '\u062F':
		case '\u0630':
		case '\u0631':
		case '\u0632':
		case '\u0648':
			return JoiningType.RightJoining;
		case '\u0626':
		case '\u0628':
		case '\u062A':
		case '\u062B':
		case '\u062C':
		case '\u062D':
		case '\u062E':
		case '\u0633':
		case '\u0634':
		case '\u0635':
		case '\u0636':
		case '\u0637':
		case '\u0638':
		case '\u0639':
		case '\u063A':
		case '\u0641':
		case '\u0642':
		case '\u0643':
		case '\u0644':
		case '\u0645':
		case '\u0646':
		case '\u0647':
		case '\u0649':
		case '\u064A':
			return JoiningType.DualJoining;
		default:
			return JoiningType.NonJoining;
		}
	}

	/// <summary>
	/// Each form gets its own bit, from 1 to 64, so forms can be tested with masks; None maps to 0.
	/// </summary>
	private static uint GetFeatureFlag(JoiningForm form)
	{
		switch (form)
		{
		case JoiningForm.Isolated:
			return 1u;
		case JoiningForm.Final:
			return 2u;
		case JoiningForm.Final2:
			return 4u;
		case JoiningForm.Final3:
			return 8u;
		case JoiningForm.Medial:
			return 16u;
		case JoiningForm.Medial2:
			return 32u;
		case JoiningForm.Initial:
			return 64u;
		default:
			return 0u;
		}
	}

	/// <summary>
	/// Tags not exactly four characters long give 0. The switch on the last character only narrows
	/// which full-tag comparison is tried, and a result of 0 makes Validate accept the feature.
	/// </summary>
	private static uint GetFeatureMask(string featureTag)
	{
		if (featureTag == null || featureTag.Length != 4)
		{
			return 0u;
		}
		switch (featureTag[3])
		{
		case 'l':
			return featureTag == StringDecoder2.GetString(1580479840) ? 1u : 0u;
		case 'a':
			return featureTag == StringDecoder2.GetString(1580479861) ? 2u : 0u;
		// Two tags ending in '2' share this branch and map to different bits, 4 and 32.
		case '2':
			if (featureTag == StringDecoder2.GetString(1580482226))
			{
				return 4u;
			}
			if (featureTag == StringDecoder2.GetString(1580480839))
			{
				return 32u;
			}
			return 0u;
		case '3':
			return featureTag == StringDecoder2.GetString(1580480856) ? 8u : 0u;
		case 'i':
			return featureTag == StringDecoder2.GetString(1580479758) ? 16u : 0u;
		case 't':
			return featureTag == StringDecoder2.GetString(1580479747) ? 64u : 0u;
		default:
			return 0u;
		}
	}

	/// <summary>
	/// None is the unset value in Create's array. These numeric values are not the flag bits, which
	/// come from GetFeatureFlag.
	/// </summary>
	private enum JoiningForm
	{
		Isolated = 0,
		Final = 1,
		Final2 = 2,
		Final3 = 3,
		Medial = 4,
		Medial2 = 5,
		Initial = 6,
		None = 7
	}

	private enum JoiningType
	{
		NonJoining = 0,
		LeftJoining = 1,
		RightJoining = 2,
		DualJoining = 3,
		Alaph = 4,
		DalathRish = 5,
		Transparent = 7
	}

	/// <summary>
	/// One cell of joiningTable. PrevAction rewrites the last non-transparent character's form
	/// unless it is None, CurrAction is the current character's form, and NextState is the row used
	/// for the next character.
	/// </summary>
	private struct JoiningEntry
	{
		public JoiningForm PrevAction;

		public JoiningForm CurrAction;

		public int NextState;

		public JoiningEntry(JoiningForm prevAction, JoiningForm currAction, int nextState)
		{
			PrevAction = prevAction;
			CurrAction = currAction;
			NextState = nextState;
		}
	}
}
