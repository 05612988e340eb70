/// <summary>
/// Maps 0 and 1 to the same two names as BinaryFlagNames, in swapped order.
/// </summary>
internal sealed class InvertedBinaryFlagNames : EnumValueInterpreter<int> {
    private static readonly System.Collections.Generic.Dictionary<int, string> names = new System.Collections.Generic.Dictionary<int, string>(){{ 0, StringTable.GetTagName(-510310708) }, { 1, StringTable.GetTagName(-510310719) }};
}
