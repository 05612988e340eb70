/// <summary>
/// Script-exposed DOMRectList with an unsigned length and indexed item lookup.
/// </summary>
[Exposed]
[BindingName("DOMRectList")]
internal interface IDomRectList
{
    [BindingName("length")]
    uint Length { get; }
    [BindingName("item")]
    IDomRect GetItem(uint index);
}
