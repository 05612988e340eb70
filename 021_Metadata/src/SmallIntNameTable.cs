/*
 * Maps the integer codes 0, 1 and 2 to display names from the shared string table; other codes
 * have no entry here.
 */
using System.Collections.Generic;
internal sealed class SmallIntNameTable : EnumValueInterpreter<int> {
private static readonly System.Collections.Generic.Dictionary<int, string> names = new System.Collections.Generic.Dictionary<int, string>(){{ 0, StringTable.GetTagName(-510332621) }, { 1, StringTable.GetTagName(-510332675) }, { 2, StringTable.GetTagName(-510327715) }};
}
