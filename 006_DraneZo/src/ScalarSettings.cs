/*
 * Holds four ValueSetting slots, each starting at value 0, and exposes them as table entries.
 * GetTables emits one QualifiedName2 per slot whose value is non-zero, in slot order. GetGlyphs
 * always yields an empty array.
 */
using System.Collections.Generic;

internal sealed class ScalarSettings : IBlockProvider
{
	private ValueSetting first = new ValueSetting(0);

	private ValueSetting second = new ValueSetting(0);

	private ValueSetting third = new ValueSetting(0);

	private ValueSetting fourth = new ValueSetting(0);

	internal ValueSetting GetFirst()
	{
		return first;
	}

	internal void SetFirst(ValueSetting setting)
	{
		first = setting;
	}

	internal ValueSetting GetSecond()
	{
		return second;
	}

	internal void SetSecond(ValueSetting setting)
	{
		second = setting;
	}

	internal ValueSetting GetThird()
	{
		return third;
	}

	internal void SetThird(ValueSetting setting)
	{
		third = setting;
	}

	internal ValueSetting GetFourth()
	{
		return fourth;
	}

	internal void SetFourth(ValueSetting setting)
	{
		fourth = setting;
	}

	public QualifiedName2[] GetTables()
	{
		List<QualifiedName2> list = new List<QualifiedName2>();
		// Example: if only the second and fourth slots are non-zero, two entries come back, in
		// that order; if all four are zero, the result is an empty array.
		if (first.GetValue() != 0)
		{
			// Each entry carries an empty first part, a name specific to its slot, the slot's
			// label, and a final looked-up string shared by all four slots.
			list.Add(new QualifiedName2(string.Empty, StringTable5.Lookup(-844752831), first.GetLabel(), StringTable5.Lookup(-845107458)));
		}
		if (second.GetValue() != 0)
		{
			list.Add(new QualifiedName2(string.Empty, StringTable5.Lookup(-844727583), second.GetLabel(), StringTable5.Lookup(-845107458)));
		}
		if (third.GetValue() != 0)
		{
			list.Add(new QualifiedName2(string.Empty, StringTable5.Lookup(-844715329), third.GetLabel(), StringTable5.Lookup(-845107458)));
		}
		if (fourth.GetValue() != 0)
		{
			list.Add(new QualifiedName2(string.Empty, StringTable5.Lookup(-844728657), fourth.GetLabel(), StringTable5.Lookup(-845107458)));
		}
		return list.ToArray();
	}

	public ChildNode[] GetGlyphs()
	{
		return new ChildNode[0];
	}
}
