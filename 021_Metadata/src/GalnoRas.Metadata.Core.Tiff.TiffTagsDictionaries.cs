/*
 * Static table mapping numeric tag ids to display names fetched from StringTable. It is built
 * once, on the type's first use, so every name is looked up at that point and not on each query.
 * The keys are 0 and 257 through 305. Ids 293, 294 and 301 are absent, and so is 256. Key 0 uses
 * the same StringTable entry as key 0 in the type-name map. Adding a tag means adding a key with
 * its table entry here; duplicate keys would make the initializer throw at type load.
 */
using System.Collections.Generic;

internal sealed class ImageTagNameMap : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> tagNames = new Dictionary<int, string>
	{
		{ 0, StringTable.GetTagName(-510310068) },
		{ 257, StringTable.GetTagName(-510321044) },
		{ 258, StringTable.GetTagName(-510321074) },
		{ 259, StringTable.GetTagName(-510321101) },
		{ 260, StringTable.GetTagName(-510321140) },
		{ 261, StringTable.GetTagName(-510321162) },
		{ 262, StringTable.GetTagName(-510321200) },
		{ 263, StringTable.GetTagName(-510321225) },
		{ 264, StringTable.GetTagName(-510321253) },
		{ 265, StringTable.GetTagName(-510321281) },
		{ 266, StringTable.GetTagName(-510321375) },
		{ 267, StringTable.GetTagName(-510321404) },
		{ 268, StringTable.GetTagName(-510321432) },
		{ 269, StringTable.GetTagName(-510321464) },
		{ 270, StringTable.GetTagName(-510321481) },
		{ 271, StringTable.GetTagName(-510321512) },
		{ 272, StringTable.GetTagName(-510321544) },
		{ 273, StringTable.GetTagName(-510321625) },
		{ 274, StringTable.GetTagName(-510321656) },
		{ 275, StringTable.GetTagName(-510327822) },
		{ 276, StringTable.GetTagName(-510327848) },
		{ 277, StringTable.GetTagName(-510327923) },
		{ 278, StringTable.GetTagName(-510327940) },
		{ 279, StringTable.GetTagName(-510328031) },
		{ 280, StringTable.GetTagName(-510328055) },
		{ 281, StringTable.GetTagName(-510328092) },
		{ 282, StringTable.GetTagName(-510328118) },
		{ 283, StringTable.GetTagName(-510328143) },
		{ 284, StringTable.GetTagName(-510328166) },
		{ 285, StringTable.GetTagName(-510328246) },
		{ 286, StringTable.GetTagName(-510328268) },
		{ 287, StringTable.GetTagName(-510328350) },
		{ 288, StringTable.GetTagName(-510328380) },
		{ 289, StringTable.GetTagName(-510328409) },
		{ 290, StringTable.GetTagName(-510328443) },
		{ 291, StringTable.GetTagName(-510328462) },
		{ 292, StringTable.GetTagName(-510328487) },
		{ 295, StringTable.GetTagName(-510328519) },
		{ 296, StringTable.GetTagName(-510328545) },
		{ 297, StringTable.GetTagName(-510328636) },
		{ 298, StringTable.GetTagName(-510328653) },
		{ 299, StringTable.GetTagName(-510328686) },
		{ 300, StringTable.GetTagName(-510328712) },
		{ 302, StringTable.GetTagName(-510328800) },
		{ 303, StringTable.GetTagName(-510328823) },
		{ 304, StringTable.GetTagName(-510326802) },
		{ 305, StringTable.GetTagName(-510326825) }
	};
}
