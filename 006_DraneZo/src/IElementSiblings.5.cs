/// <summary>
/// Exposes the previous and the next sibling element node as read-only properties under Binding
/// names.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Legacy]
[Exposed]
[ComponentFlags(SpecLevel.Level3)]
internal interface IElementSiblings
{
	[Binding("previousElementSibling")]
	ElementNode PreviousElementSibling
	{
		get;
	}

	[Binding("nextElementSibling")]
	ElementNode NextElementSibling
	{
		get;
	}

}
