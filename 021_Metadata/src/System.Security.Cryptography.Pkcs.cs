/*
 * Builds a fixed lookup that pairs the integer codes 0 through 3 with text taken from StringTable.
 */
using System.Collections.Generic;

internal sealed class StatusMessages2 : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> Messages;

	static StatusMessages2()
	{
		Dictionary<int, string> dictionary = new Dictionary<int, string>();
		dictionary[0] = StringTable.GetTagName(-510325714);
		dictionary[1] = StringTable.GetTagName(-510325755);
		dictionary[2] = StringTable.GetTagName(-510331935);
		dictionary[3] = StringTable.GetTagName(-510331968);
		// The static field is assigned only once the table is complete.
		StatusMessages2.Messages = dictionary;
	}
}
