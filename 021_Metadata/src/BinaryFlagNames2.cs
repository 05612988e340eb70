/*
 * Maps the integer codes 0 and 1 to two display names read from the shared string table.
 */
using System.Collections.Generic;
internal sealed class BinaryFlagNames2 : EnumValueInterpreter<int> {
private static readonly System.Collections.Generic.Dictionary<int, string> names = new System.Collections.Generic.Dictionary<int, string>(){{ 0, StringTable.GetTagName(-510308464) }, { 1, StringTable.GetTagName(-510332541) }};
}
