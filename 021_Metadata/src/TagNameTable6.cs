/// <summary>
/// Maps codes -1, 1 to 5, 7, 130 and 131 to names from the shared string table. It reuses the
/// string that SparseCodeNameTable gives code 0 for -1, and the string BinaryFlagNames2 gives code
/// 0 for 2.
/// </summary>
internal sealed class TagNameTable6 : EnumValueInterpreter<int> {
private static readonly System.Collections.Generic.Dictionary<int, string> names = new System.Collections.Generic.Dictionary<int, string>(){{ -1, StringTable.GetTagName(-510310068) }, { 1, StringTable.GetTagName(-510322296) }, { 2, StringTable.GetTagName(-510308464) }, { 3, StringTable.GetTagName(-510322278) }, { 4, StringTable.GetTagName(-510326849) }, { 5, StringTable.GetTagName(-510322319) }, { 7, StringTable.GetTagName(-510322367) }, { 130, StringTable.GetTagName(-510322354) }, { 131, StringTable.GetTagName(-510322340) }};
}
