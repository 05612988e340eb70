/*
 * Maps the integer codes 0 and 1 to two display names from the shared string table.
 */
using System.Collections.Generic;
internal sealed class ToggleNames : EnumValueInterpreter<int> {
private static readonly System.Collections.Generic.Dictionary<int, string> names = new System.Collections.Generic.Dictionary<int, string>(){{ 0, StringTable.GetTagName(-510310054) }, { 1, StringTable.GetTagName(-510310112) }};
}
