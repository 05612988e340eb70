/// <summary>
/// Labels of integer values.
/// </summary>
internal sealed class IntLabelCatalog : EnumValueInterpreter<int>
{
    /// <summary>
    /// Labels by value.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<int, string> labels = new System.Collections.Generic.Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510327140) },
        { 1, StringTable.GetTagName(-510327178) },
        { 2, StringTable.GetTagName(-510327207) }
    };
}
