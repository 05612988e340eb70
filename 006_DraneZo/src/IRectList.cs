/// <summary>
/// Script-visible DOMRectList with an unsigned length and lookup of items by index.
/// </summary>
[Scriptable]
[ScriptName("DOMRectList")]
internal interface IRectList
{
    [ScriptName("length")]
    uint Length
    {
        get;
    }
    [ScriptName("item")]
    IDOMRect Item(uint index);
}
