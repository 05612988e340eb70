/// <summary>
/// DOMRectList script binding: a uint length and item lookup by uint index.
/// </summary>
[TSType]
[TSName("DOMRectList")]
internal interface IDomRectList
{
	[TSName("length")]
	uint Length { get; }

	[TSName("item")]
	IDomRect Item(uint index);
}
