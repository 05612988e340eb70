/*
 * Holds a one-entry static table that maps the code -1 to a name from StringTable.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

internal sealed class UnknownNameTable : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> names = new Dictionary<int, string>
	{
		{
			-1,
			StringTable.GetTagName(-510310054)
		}
	};
}
