/// <summary>
/// Script-facing list of rectangles with an unsigned length and item lookup.
/// </summary>
[Dom]
[ApiName("DOMRectList")]
internal interface IRectList
{
	[ApiName("length")]
	uint Length { get; }

	[ApiName("item")]
	IRect Item(uint index);
}
