/*
 * Maps codes 0, 248, 250, 252 and 255 to display names from the shared string table; the codes
 * between them have no names.
 */
using System.Collections.Generic;
internal sealed class SparseCodeNameTable : EnumValueInterpreter<int> {
private static readonly System.Collections.Generic.Dictionary<int, string> names = new System.Collections.Generic.Dictionary<int, string>(){{ 0, StringTable.GetTagName(-510310068) }, { 248, StringTable.GetTagName(-510348479) }, { 250, StringTable.GetTagName(-510348458) }, { 252, StringTable.GetTagName(-510348512) }, { 255, StringTable.GetTagName(-510348492) }};
}
