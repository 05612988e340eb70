/// <summary>
/// Maps the integer values 0 and 1 to display names, each read from StringTable with its own fixed
/// numeric key.
/// </summary>
internal sealed class IntegerStringTable : EnumValueInterpreter<int>
{
    private static readonly System.Collections.Generic.Dictionary<int, string> names = new System.Collections.Generic.Dictionary<int, string>()
    {
        [0] = StringTable.GetTagName(-510310054), [1] = StringTable.GetTagName(-510310112),
    };
}
