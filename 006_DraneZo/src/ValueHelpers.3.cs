/// <summary>
/// Provides static value helpers; the constructor only calls an empty Attach. AreEqual reads five
/// named members from both objects through Converter3 and compares them as an int, a double, an int
/// and two booleans. Only when all five match does it compare the identities of a sixth member,
/// cast to ScriptObject; the &amp;&amp; chain stops at the first mismatch. The three Matches
/// methods each accept the four values from 1 to 7 that have bit 0, bit 1 or bit 2 set. Values
/// outside 1 to 7 return false even when the bit is set, so 9 fails MatchesGroupOne.
/// </summary>
internal sealed class ValueHelpers : FileHelperBase
{
	public ValueHelpers()
	{
		Attach(this);
	}

	protected static void Attach(ValueHelpers helper)
	{
	}

	public static bool AreEqual(object first, object second)
	{
		if (Converter3.GetIntMember(first, StringTable2.GetString2(2122313809), 69051697, true) == Converter3.GetIntMember(second, StringTable2.GetString2(2122313809), 69051697, true) && Converter3.ToDouble(Converter3.GetMember(first, StringTable2.GetString2(2122156529), 1266519994, true)) == Converter3.ToDouble(Converter3.GetMember(second, StringTable2.GetString2(2122156529), 1266519994, true)) && Converter3.GetIntMember(first, StringTable2.GetString2(2122295784), 1280549057, true) == Converter3.GetIntMember(second, StringTable2.GetString2(2122295784), 1280549057, true) && Converter3.ToBoolean(Converter3.GetMember(first, StringTable2.GetString2(2121056032), 706732572, true)) == Converter3.ToBoolean(Converter3.GetMember(second, StringTable2.GetString2(2121056032), 706732572, true)) && Converter3.ToBoolean(Converter3.GetMember(first, StringTable2.GetString2(2121056020), 741163617, true)) == Converter3.ToBoolean(Converter3.GetMember(second, StringTable2.GetString2(2121056020), 741163617, true)))
		{
			return ((ScriptObject)Converter3.GetMember(first, StringTable2.GetString2(2122315917), 1247572323, true)).GetIdentity() == ((ScriptObject)Converter3.GetMember(second, StringTable2.GetString2(2122315917), 1247572323, true)).GetIdentity();
		}
		return false;
	}

	public static bool MatchesGroupOne(int value)
	{
		return value == 1 || value == 3 || value == 5 || value == 7;
	}

	public static bool MatchesGroupTwo(int value)
	{
		return value == 2 || value == 3 || value == 6 || value == 7;
	}

	public static bool MatchesGroupThree(int value)
	{
		return value == 4 || value == 5 || value == 6 || value == 7;
	}
}
