/// <summary>
/// Maps values 0 and 1 to two string-table names; InvertedBinaryFlagNames assigns the same names
/// swapped.
/// </summary>
internal sealed class BinaryFlagNames : EnumValueInterpreter<int> {
    private static readonly System.Collections.Generic.Dictionary<int, string> names = new System.Collections.Generic.Dictionary<int, string>(){{ 0, StringTable.GetTagName(-510310719) }, { 1, StringTable.GetTagName(-510310708) }};
}
