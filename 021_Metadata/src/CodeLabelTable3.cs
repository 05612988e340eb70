/// <summary>
/// Maps the integer codes 0 and 1 to display names looked up in StringTable by fixed numeric keys.
/// </summary>
internal sealed class CodeLabelTable3 : EnumValueInterpreter<int>
{
    private static readonly System.Collections.Generic.Dictionary<int, string> names = new System.Collections.Generic.Dictionary<int, string>()
    {
        [0] = StringTable.GetTagName(-510330845), [1] = StringTable.GetTagName(-510330878),
    };
}
