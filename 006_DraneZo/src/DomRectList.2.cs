/// <summary>
/// List of rectangles, named DOMRectList, read through a uint index and a length.
/// </summary>
[Exclude]
[SerialName("DOMRectList")]
internal interface DomRectList
{
	[SerialName("length")]
	uint Length { get; }

	[SerialName("item")]
	IDomRect Item(uint index);
}
