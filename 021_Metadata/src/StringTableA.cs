/*
 * Maps the int values 0 through 4 to names fetched from StringTable.GetTagName, for use by an
 * EnumValueInterpreter.
 */
using System.Collections.Generic;

internal sealed class StringTableA : EnumValueInterpreter<int>
{
	/// <summary>
	/// The keys run from 0 to 4, and any other value has no entry.
	/// </summary>
	private static readonly Dictionary<int, string> Names = new Dictionary<int, string>
	{
		{ 0, StringTable.GetTagName(-510310727) },
		{ 1, StringTable.GetTagName(-510310761) },
		{ 2, StringTable.GetTagName(-510310806) },
		{ 3, StringTable.GetTagName(-510310839) },
		{ 4, StringTable.GetTagName(-510310880) }
	};
}
