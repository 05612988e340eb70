using System;
using System.Collections.Generic;

/// <summary>
/// Converts between SlideJumpType values and their text for an EnumMapperBase. Parsing upper-cases
/// the input and looks it up in a shared table that maps eight strings to the numbers 0 to 7, and a
/// switch then maps each number to one enum member. Formatting switches on the enum member and
/// returns a string from StringTable5. Unknown input in either direction throws ArgumentException.
/// </summary>
internal sealed class JumpTargetConverter : EnumMapperBase
{
	protected override Enum __ne7733eacfadf630037341979(string text)
	{
		// Lookup uses the upper-cased text, so table keys only match if they are upper case too;
		// null text throws here.
		string key = text.ToUpper();
		// The table is built on the first call and reused from the static field on every later
		// call.
		if (CharMapTables.aede == null)
		{
			Dictionary<string, int> dictionary = new Dictionary<string, int>(8);
			dictionary.Add(StringTable5.Lookup(-844390198), 0);
			dictionary.Add(StringTable5.Lookup(-844390179), 1);
			dictionary.Add(StringTable5.Lookup(-844390162), 2);
			dictionary.Add(StringTable5.Lookup(-844390149), 3);
			dictionary.Add(StringTable5.Lookup(-844390261), 4);
			dictionary.Add(StringTable5.Lookup(-844390244), 5);
			dictionary.Add(StringTable5.Lookup(-844390218), 6);
			dictionary.Add(StringTable5.Lookup(-844390216), 7);
			CharMapTables.aede = dictionary;
		}
		if (CharMapTables.aede.TryGetValue(key, out var value))
		{
			switch (value)
			{
			case 0:
				return SlideJumpType.NoJump;
			case 1:
				return SlideJumpType.NextPage;
			case 2:
				return SlideJumpType.PreviousPage;
			case 3:
				return SlideJumpType.FirstPage;
			case 4:
				return SlideJumpType.LastPage;
			case 5:
				return SlideJumpType.LastSlideViewed;
			case 6:
				return SlideJumpType.EndShow;
			case 7:
				return SlideJumpType.PageNum;
			}
		}
		throw new ArgumentException();
	}

	/// <summary>
	/// The lookup ids here differ from those in the parse table, so formatted text comes from its
	/// own entries.
	/// </summary>
	protected override string __nc6b3125e2f4cabef0cac2e6c(Enum value)
	{
		switch ((SlideJumpType)value)
		{
		case SlideJumpType.NoJump:
			return StringTable5.Lookup(-844390070);
		case SlideJumpType.NextPage:
			return StringTable5.Lookup(-845089630);
		case SlideJumpType.PreviousPage:
			return StringTable5.Lookup(-844390051);
		case SlideJumpType.FirstPage:
			return StringTable5.Lookup(-845089468);
		case SlideJumpType.LastPage:
			return StringTable5.Lookup(-845089452);
		case SlideJumpType.LastSlideViewed:
			return StringTable5.Lookup(-844390038);
		case SlideJumpType.EndShow:
			return StringTable5.Lookup(-844390140);
		case SlideJumpType.PageNum:
			return StringTable5.Lookup(-844390122);
		default:
			throw new ArgumentException();
		}
	}
}
