/// <summary>
/// Script-exposed DOMRectList view: a length plus indexed item lookup by uint position.
/// </summary>
[Exposed]
[DomName("DOMRectList")]
interface IDOMRectList
{
    [DomName("length")]
    uint Length { get; }

    [DomName("item")]
    DOMRect Item(uint index);
}
