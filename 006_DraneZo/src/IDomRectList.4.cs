/// <summary>
/// A list exposed as DOMRectList, with a uint length and uint-indexed IDomRect items.
/// </summary>
[Exposed]
[DomName("DOMRectList")]
internal interface IDomRectList {
    [DomName("length")]
    uint Length {
        get;
    }
    [DomName("item")]
    IDomRect Item(uint index);
}
