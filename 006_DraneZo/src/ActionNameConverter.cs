/*
 * Converts between JumpTarget values and their names. ParseAction upper-cases the input and
 * compares it with eight looked-up strings in turn. FormatAction maps each of the eight JumpTarget
 * cases to a looked-up string. Both throw ArgumentException when nothing matches.
 */
using System;

internal sealed class ActionNameConverter : ActionConverterBase
{
	protected override Enum ParseAction(string name)
	{
		// ToUpperInvariant does not depend on the current culture.
		string text = name.ToUpperInvariant();
		// Each comparison is an exact, case-sensitive string equality against the upper-cased
		// input. A null name throws at ToUpperInvariant before any lookup.
		if (text == StringTable2.GetString2(2121424077))
		{
			return JumpTarget.NoJump;
		}
		if (text == StringTable2.GetString2(2121424698))
		{
			return JumpTarget.NextPage;
		}
		if (text == StringTable2.GetString2(2121424681))
		{
			return JumpTarget.PreviousPage;
		}
		if (text == StringTable2.GetString2(2121424668))
		{
			return JumpTarget.FirstPage;
		}
		if (text == StringTable2.GetString2(2121424652))
		{
			return JumpTarget.LastPage;
		}
		if (text == StringTable2.GetString2(2121424763))
		{
			return JumpTarget.LastSlideViewed;
		}
		if (text == StringTable2.GetString2(2121424721))
		{
			return JumpTarget.EndShow;
		}
		if (text == StringTable2.GetString2(2121424735))
		{
			return JumpTarget.PageNum;
		}
		// Reached by any name that equals none of the eight looked-up strings.
		throw new ArgumentException();
	}

	protected override string FormatAction(Enum action)
	{
		switch ((JumpTarget)action)
		{
		case JumpTarget.NoJump:
			return StringTable2.GetString2(2121424717);
		case JumpTarget.NextPage:
			return StringTable2.GetString2(2121873654);
		case JumpTarget.PreviousPage:
			return StringTable2.GetString2(2121424826);
		case JumpTarget.FirstPage:
			return StringTable2.GetString2(2121873620);
		case JumpTarget.LastPage:
			return StringTable2.GetString2(2121873604);
		case JumpTarget.LastSlideViewed:
			return StringTable2.GetString2(2121424813);
		case JumpTarget.EndShow:
			return StringTable2.GetString2(2121424771);
		case JumpTarget.PageNum:
			return StringTable2.GetString2(2121424881);
		}
		// Reached by any value outside the eight cases, for example an integer cast to JumpTarget.
		throw new ArgumentException();
	}
}
