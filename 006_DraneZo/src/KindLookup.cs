/*
 * Maps the NodeKind8 values Option0 through Option25 to names and back. GetKindName is a direct
 * switch from kind to a decoded string. The two parsers reverse it: they first narrow the input to
 * at most one candidate using its length and one character, then confirm with a full equality test
 * against that candidate. TryParseKind is case-sensitive, while TryParseKindIgnoreCase lowercases
 * the input and compares it against its own decoded strings. Both parsers report failure by
 * returning false with kind set to Option0, which is also a valid parsed result, so callers must
 * check the return value.
 */
using System;

internal static class KindLookup
{
	/// <summary>
	/// Each kind from Option0 to Option25 has its own decoded name; any other value, such as an
	/// unnamed number cast to NodeKind8, falls to the default arm and throws ArgumentException.
	/// </summary>
	public static string GetKindName(NodeKind8 kind)
	{
		return kind switch
		{
			NodeKind8.Option0 => StringDecoder2.GetString(1580287559), 
			NodeKind8.Option1 => StringDecoder2.GetString(1580287577), 
			NodeKind8.Option2 => StringDecoder2.GetString(1580287598), 
			NodeKind8.Option3 => StringDecoder2.GetString(1580287606), 
			NodeKind8.Option4 => StringDecoder2.GetString(1580287519), 
			NodeKind8.Option5 => StringDecoder2.GetString(1580287533), 
			NodeKind8.Option6 => StringDecoder2.GetString(1580287546), 
			NodeKind8.Option7 => StringDecoder2.GetString(1580287681), 
			NodeKind8.Option8 => StringDecoder2.GetString(1580287697), 
			NodeKind8.Option9 => StringDecoder2.GetString(1580287741), 
			NodeKind8.Option10 => StringDecoder2.GetString(1580287621), 
			NodeKind8.Option11 => StringDecoder2.GetString(1580287632), 
			NodeKind8.Option12 => StringDecoder2.GetString(1580287654), 
			NodeKind8.Option13 => StringDecoder2.GetString(1580287670), 
			NodeKind8.Option14 => StringDecoder2.GetString(1580286276), 
			NodeKind8.Option15 => StringDecoder2.GetString(1580286292), 
			NodeKind8.Option16 => StringDecoder2.GetString(1580286309), 
			NodeKind8.Option17 => StringDecoder2.GetString(1580286323), 
			NodeKind8.Option18 => StringDecoder2.GetString(1580286236), 
			NodeKind8.Option19 => StringDecoder2.GetString(1580286251), 
			NodeKind8.Option20 => StringDecoder2.GetString(1580286413), 
			NodeKind8.Option21 => StringDecoder2.GetString(1580286431), 
			NodeKind8.Option22 => StringDecoder2.GetString(1580286436), 
			NodeKind8.Option23 => StringDecoder2.GetString(1580286458), 
			NodeKind8.Option24 => StringDecoder2.GetString(1580286344), 
			NodeKind8.Option25 => StringDecoder2.GetString(1580286353), 
			_ => throw new ArgumentException(StringDecoder2.GetString(1580446610)), 
		};
	}

	/// <summary>
	/// The length-then-character dispatch means at most one candidate string is decoded and
	/// compared per call; a null input skips straight to the failure result.
	/// </summary>
	public static bool TryParseKind(string value, out NodeKind8 kind)
	{
		if (value != null)
		{
			string expected = null;
			NodeKind8 match = NodeKind8.Option0;
			// Lengths 3, 11, 12, 15 and 19 have a single candidate and set it directly. Other
			// listed lengths split on the first character, except 13 and 14, which split on the
			// seventh character (index 6). Any length not listed leaves expected null.
			switch (value.Length)
			{
			case 3:
				expected = StringDecoder2.GetString(1580287559);
				match = NodeKind8.Option0;
				break;
			// Example: a seven-character input starting with 'L' selects Option11's string; one
			// starting with 'X' matches no inner case, leaves expected null and fails.
			case 7:
				switch (value[0])
				{
				case 'F':
					expected = StringDecoder2.GetString(1580287519);
					match = NodeKind8.Option4;
					break;
				case 'G':
					expected = StringDecoder2.GetString(1580286458);
					match = NodeKind8.Option23;
					break;
				case 'L':
					expected = StringDecoder2.GetString(1580287632);
					match = NodeKind8.Option11;
					break;
				case 'P':
					expected = StringDecoder2.GetString(1580287670);
					match = NodeKind8.Option13;
					break;
				case 'T':
					expected = StringDecoder2.GetString(1580286436);
					match = NodeKind8.Option22;
					break;
				}
				break;
			case 8:
				switch (value[0])
				{
				case 'B':
					expected = StringDecoder2.GetString(1580287577);
					match = NodeKind8.Option1;
					break;
				case 'T':
					expected = StringDecoder2.GetString(1580286292);
					match = NodeKind8.Option15;
					break;
				}
				break;
			case 9:
				switch (value[0])
				{
				case 'I':
					expected = StringDecoder2.GetString(1580287681);
					match = NodeKind8.Option7;
					break;
				case 'M':
					expected = StringDecoder2.GetString(1580287654);
					match = NodeKind8.Option12;
					break;
				case 'P':
					expected = StringDecoder2.GetString(1580286276);
					match = NodeKind8.Option14;
					break;
				}
				break;
			case 11:
				expected = StringDecoder2.GetString(1580286413);
				match = NodeKind8.Option20;
				break;
			case 12:
				expected = StringDecoder2.GetString(1580286323);
				match = NodeKind8.Option17;
				break;
			case 13:
				switch (value[6])
				{
				case 'F':
					expected = StringDecoder2.GetString(1580287697);
					match = NodeKind8.Option8;
					break;
				case 'G':
					expected = StringDecoder2.GetString(1580286353);
					match = NodeKind8.Option25;
					break;
				}
				break;
			case 14:
				switch (value[6])
				{
				case 'B':
					expected = StringDecoder2.GetString(1580287546);
					match = NodeKind8.Option6;
					break;
				case 'T':
					expected = StringDecoder2.GetString(1580287621);
					match = NodeKind8.Option10;
					break;
				case 'o':
					expected = StringDecoder2.GetString(1580286236);
					match = NodeKind8.Option18;
					break;
				}
				break;
			case 15:
				expected = StringDecoder2.GetString(1580286309);
				match = NodeKind8.Option16;
				break;
			case 16:
				switch (value[0])
				{
				case 'B':
					expected = StringDecoder2.GetString(1580287606);
					match = NodeKind8.Option3;
					break;
				case 'F':
					expected = StringDecoder2.GetString(1580287533);
					match = NodeKind8.Option5;
					break;
				case 'G':
					expected = StringDecoder2.GetString(1580286344);
					match = NodeKind8.Option24;
					break;
				case 'T':
					expected = StringDecoder2.GetString(1580286431);
					match = NodeKind8.Option21;
					break;
				}
				break;
			case 17:
				switch (value[0])
				{
				case 'B':
					expected = StringDecoder2.GetString(1580287598);
					match = NodeKind8.Option2;
					break;
				case 'I':
					expected = StringDecoder2.GetString(1580287741);
					match = NodeKind8.Option9;
					break;
				}
				break;
			case 19:
				expected = StringDecoder2.GetString(1580286251);
				match = NodeKind8.Option19;
				break;
			}
			// The dispatch only chooses a candidate; this ordinal equality decides the result, so
			// an input with the right length and leading character but different text still fails.
			if (expected != null && value == expected)
			{
				kind = match;
				return true;
			}
		}
		// Example: null, an empty string or a five-character input all end here with kind Option0
		// and a false result.
		kind = NodeKind8.Option0;
		return false;
	}

	/// <summary>
	/// Uses the same dispatch as TryParseKind on a lowercased copy, so the character cases test
	/// lowercase letters and each candidate comes from a separate decoded string.
	/// </summary>
	public static bool TryParseKindIgnoreCase(string value, out NodeKind8 kind)
	{
		// ToLowerInvariant makes the lowering independent of the current culture; a null value
		// leaves text null and goes straight to failure.
		string text = value?.ToLowerInvariant();
		if (text != null)
		{
			string expected = null;
			NodeKind8 match = NodeKind8.Option0;
			switch (text.Length)
			{
			case 3:
				expected = StringDecoder2.GetString(1580411663);
				match = NodeKind8.Option0;
				break;
			case 7:
				switch (text[0])
				{
				case 'f':
					expected = StringDecoder2.GetString(1580286167);
					match = NodeKind8.Option4;
					break;
				case 'g':
					expected = StringDecoder2.GetString(1580286089);
					match = NodeKind8.Option23;
					break;
				case 'l':
					expected = StringDecoder2.GetString(1580286181);
					match = NodeKind8.Option11;
					break;
				case 'p':
					expected = StringDecoder2.GetString(1580286203);
					match = NodeKind8.Option13;
					break;
				case 't':
					expected = StringDecoder2.GetString(1580689181);
					match = NodeKind8.Option22;
					break;
				}
				break;
			case 8:
				switch (text[0])
				{
				case 'b':
					expected = StringDecoder2.GetString(1580286397);
					match = NodeKind8.Option1;
					break;
				case 't':
					expected = StringDecoder2.GetString(1580286386);
					match = NodeKind8.Option15;
					break;
				}
				break;
			case 9:
				switch (text[0])
				{
				case 'i':
					expected = StringDecoder2.GetString(1580286812);
					match = NodeKind8.Option7;
					break;
				case 'm':
					expected = StringDecoder2.GetString(1580286828);
					match = NodeKind8.Option12;
					break;
				case 'p':
					expected = StringDecoder2.GetString(1580286844);
					match = NodeKind8.Option14;
					break;
				}
				break;
			case 11:
				expected = StringDecoder2.GetString(1580286945);
				match = NodeKind8.Option20;
				break;
			case 12:
				expected = StringDecoder2.GetString(1580286770);
				match = NodeKind8.Option17;
				break;
			case 13:
				switch (text[6])
				{
				case 'f':
					expected = StringDecoder2.GetString(1580286732);
					match = NodeKind8.Option8;
					break;
				case 'g':
					expected = StringDecoder2.GetString(1580286744);
					match = NodeKind8.Option25;
					break;
				}
				break;
			case 14:
				// The cases here are listed as 'b', 'o', 't', but each character maps to the same
				// kind as in TryParseKind, and case order in a switch has no effect.
				switch (text[6])
				{
				case 'b':
					expected = StringDecoder2.GetString(1580286111);
					match = NodeKind8.Option6;
					break;
				case 'o':
					expected = StringDecoder2.GetString(1580286129);
					match = NodeKind8.Option18;
					break;
				case 't':
					expected = StringDecoder2.GetString(1580286122);
					match = NodeKind8.Option10;
					break;
				}
				break;
			case 15:
				expected = StringDecoder2.GetString(1580286756);
				match = NodeKind8.Option16;
				break;
			case 16:
				switch (text[0])
				{
				case 'b':
					expected = StringDecoder2.GetString(1580286067);
					match = NodeKind8.Option3;
					break;
				case 'f':
					expected = StringDecoder2.GetString(1580285976);
					match = NodeKind8.Option5;
					break;
				case 'g':
					expected = StringDecoder2.GetString(1580286158);
					match = NodeKind8.Option24;
					break;
				case 't':
					expected = StringDecoder2.GetString(1580285985);
					match = NodeKind8.Option21;
					break;
				}
				break;
			case 17:
				switch (text[0])
				{
				case 'b':
					expected = StringDecoder2.GetString(1580286019);
					match = NodeKind8.Option2;
					break;
				case 'i':
					expected = StringDecoder2.GetString(1580286059);
					match = NodeKind8.Option9;
					break;
				}
				break;
			case 19:
				expected = StringDecoder2.GetString(1580286943);
				match = NodeKind8.Option19;
				break;
			}
			// The lowercased text is compared, not value, so the caller's original casing never
			// reaches the comparison.
			if (expected != null && text == expected)
			{
				kind = match;
				return true;
			}
		}
		kind = NodeKind8.Option0;
		return false;
	}
}
