/// <summary>
/// Indexed list read through a uint length and an item method that returns dai values.
/// </summary>
[ElementAttribute]
[BindingName("DOMRectList")]
internal interface DOMRectList
{
	[BindingName("length")]
	uint Length { get; }

	[BindingName("item")]
	dai Item(uint index);
}
