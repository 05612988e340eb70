/// <summary>
/// Supplies NameCodeMap with one shared name-to-code dictionary. It is built once, when the class
/// is first initialized, and maps two decoded names to codes 1 and 2.
/// </summary>
internal sealed class CodeTable3 : NameCodeMap
{
    private static readonly global::System.Collections.Generic.Dictionary<string, ushort> codes = CreateCodes();

    /// <summary>
    /// Every call returns the same static dictionary. Any change a caller makes to it is therefore
    /// seen by all CodeTable3 instances.
    /// </summary>
    protected override global::System.Collections.Generic.Dictionary<string, ushort> __nfadff5bf2873f82e5cdd3424()
    {
        return codes;
    }

    private static global::System.Collections.Generic.Dictionary<string, ushort> CreateCodes()
    {
        global::System.Collections.Generic.Dictionary<string, ushort> map = new global::System.Collections.Generic.Dictionary<string, ushort>();
        map.Add(StringDecoder2.GetString(1580689161), 1);
        map.Add(StringDecoder2.GetString(1580457533), 2);
        return map;
    }
}
