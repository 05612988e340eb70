/// <summary>
/// Element-only DOM navigation: the first and last element child, the previous and next element
/// sibling, and the child element count. The two child getters carry SameObject.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Dom]
[JsAccess(JsExposureKind.Full)]
internal interface IElementNavigation
{
	[CssName("firstElementChild")]
	[SameObject]
	Element2 FirstElementChild2 { get; }

	[CssName("lastElementChild")]
	[SameObject]
	Element2 LastElementChild2 { get; }

	[CssName("previousElementSibling")]
	Element2 PreviousElementSibling { get; }

	[CssName("nextElementSibling")]
	Element2 NextElementSibling { get; }

	[CssName("childElementCount")]
	int ChildElementCount2 { get; }
}
