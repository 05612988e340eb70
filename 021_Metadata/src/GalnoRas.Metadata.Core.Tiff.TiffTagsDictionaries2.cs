/*
 * Static table mapping raw tag type codes to display names, built once when the type is first
 * used. The keys are 0 through 33 in sequence plus 32766; there are no other gaps. Key 0 shares
 * its StringTable entry with key 0 in the tag-name map. A duplicate key added here would make the
 * dictionary initializer throw during type initialization, and the class would then be unusable.
 */
using System.Collections.Generic;

internal sealed class RawTagTypeNameMap : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> typeNames = new Dictionary<int, string>
	{
		{ 0, StringTable.GetTagName(-510310068) },
		{ 1, StringTable.GetTagName(-510348918) },
		{ 2, StringTable.GetTagName(-510348900) },
		{ 3, StringTable.GetTagName(-510348941) },
		{ 4, StringTable.GetTagName(-510348987) },
		{ 5, StringTable.GetTagName(-510348976) },
		{ 6, StringTable.GetTagName(-510349023) },
		{ 7, StringTable.GetTagName(-510349011) },
		{ 8, StringTable.GetTagName(-510348995) },
		{ 9, StringTable.GetTagName(-510349041) },
		{ 10, StringTable.GetTagName(-510349030) },
		{ 11, StringTable.GetTagName(-510349082) },
		{ 12, StringTable.GetTagName(-510349066) },
		{ 13, StringTable.GetTagName(-510349118) },
		{ 14, StringTable.GetTagName(-510349108) },
		{ 15, StringTable.GetTagName(-510349096) },
		{ 16, StringTable.GetTagName(-510349148) },
		{ 17, StringTable.GetTagName(-510349129) },
		{ 18, StringTable.GetTagName(-510349182) },
		{ 19, StringTable.GetTagName(-510349170) },
		{ 20, StringTable.GetTagName(-510349158) },
		{ 21, StringTable.GetTagName(-510349211) },
		{ 22, StringTable.GetTagName(-510349200) },
		{ 23, StringTable.GetTagName(-510349234) },
		{ 24, StringTable.GetTagName(-510349218) },
		{ 25, StringTable.GetTagName(-510349261) },
		{ 26, StringTable.GetTagName(-510349252) },
		{ 27, StringTable.GetTagName(-510349298) },
		{ 28, StringTable.GetTagName(-510349281) },
		{ 29, StringTable.GetTagName(-510347287) },
		{ 30, StringTable.GetTagName(-510347276) },
		{ 31, StringTable.GetTagName(-510347318) },
		{ 32, StringTable.GetTagName(-510347302) },
		{ 33, StringTable.GetTagName(-510347349) },
		{ 32766, StringTable.GetTagName(-510347337) }
	};
}
