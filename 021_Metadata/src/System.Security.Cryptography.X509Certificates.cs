/*
 * Builds a fixed lookup that pairs the integer codes 0, 1 and 2 with text taken from StringTable.
 */
using System.Collections.Generic;

internal sealed class PartialCodeMessages : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> Messages;

	static PartialCodeMessages()
	{
		Dictionary<int, string> dictionary = new Dictionary<int, string>();
		// Codes 0 to 2 use the same StringTable keys as ErrorCodeMessages.
		dictionary[0] = StringTable.GetTagName(-510310054);
		dictionary[1] = StringTable.GetTagName(-510311088);
		dictionary[2] = StringTable.GetTagName(-510310112);
		PartialCodeMessages.Messages = dictionary;
	}
}
