/*
 * Builds a fixed lookup that pairs integer error codes, -1 through 6 plus 16, with text taken from
 * StringTable, filled once by the static constructor.
 */
using System.Collections.Generic;

internal sealed class ErrorCodeMessages : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> Messages;

	static ErrorCodeMessages()
	{
		Dictionary<int, string> dictionary = new Dictionary<int, string>();
		dictionary[-1] = StringTable.GetTagName(-510310068);
		dictionary[0] = StringTable.GetTagName(-510310054);
		dictionary[1] = StringTable.GetTagName(-510311088);
		dictionary[2] = StringTable.GetTagName(-510310112);
		dictionary[3] = StringTable.GetTagName(-510310097);
		dictionary[4] = StringTable.GetTagName(-510310137);
		dictionary[5] = StringTable.GetTagName(-510310121);
		dictionary[6] = StringTable.GetTagName(-510310160);
		// Codes 7 to 15 have no entry, so 16 is the only key above 6.
		dictionary[16] = StringTable.GetTagName(-510310189);
		ErrorCodeMessages.Messages = dictionary;
	}
}
