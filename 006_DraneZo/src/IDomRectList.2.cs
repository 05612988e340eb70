/// <summary>
/// Exposes to the DOM a list of rectangles, read through a length and an item lookup by unsigned
/// index.
/// </summary>
[DomInterface]
[DomName("DOMRectList")]
internal interface IDomRectList
{
    [DomName("length")]
    uint Length { get; }

    [DomName("item")]
    IDOMRect Item(uint index);
}
