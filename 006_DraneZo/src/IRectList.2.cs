/// <summary>
/// Script-facing DOMRectList with a uint length and indexed IDomRect access through item.
/// </summary>
[DomInterface]
[JsName("DOMRectList")]
internal interface IRectList
{
	[JsName("length")]
	uint Length { get; }

	[JsName("item")]
	IDomRect GetItem(uint index);
}
