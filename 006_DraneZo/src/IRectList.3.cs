/// <summary>
/// DOMRectList binding with a read-only length and item lookup by unsigned index.
/// </summary>
[DomBinding]
[CssName("DOMRectList")]
internal interface IRectList
{
    [CssName("length")]
    uint Length
    {
        get;
    }

    [CssName("item")]
    IDomRect Item(uint index);
}
