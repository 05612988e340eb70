/*
 * Maps fixed integer codes to names taken once from StringTable at type initialization.
 */
using System.Collections.Generic;

internal sealed class CodeLabels : EnumValueInterpreter<int>
{
	/// <summary>
	/// Keys must stay distinct: a duplicate makes the initializer's Add throw, failing type
	/// initialization.
	/// </summary>
	private static readonly Dictionary<int, string> labels = new Dictionary<int, string>
	{
		{ 8197, StringTable.GetTagName(-510309737) },
		{ 12288, StringTable.GetTagName(-510309769) },
		{ 12289, StringTable.GetTagName(-510309817) },
		{ 12290, StringTable.GetTagName(-510292796) },
		{ 12291, StringTable.GetTagName(-510309855) },
		{ 12292, StringTable.GetTagName(-510292756) },
		{ 16385, StringTable.GetTagName(-510309844) },
		{ 16390, StringTable.GetTagName(-510309876) }
	};
}
