/*
 * Script-visible element navigation under DOM binding names: first and last element child,
 * previous and next sibling, and child element count. Only the first and last child getters are
 * marked JsNullable; the sibling getters are not.
 */
using System.Runtime.InteropServices;

[ComPolicy(CompatibilityMode.Full)]
[Element]
[Dispatch]
[ComVisible(true)]
internal interface IElementNavigation
{
	[BindingName("firstElementChild")]
	[JsNullable]
	DomElement FirstElementChild2
	{
		get;
	}

	[BindingName("lastElementChild")]
	[JsNullable]
	DomElement LastElementChild2
	{
		get;
	}

	[BindingName("previousElementSibling")]
	DomElement PreviousElementSibling
	{
		get;
	}

	[BindingName("nextElementSibling")]
	DomElement NextElementSibling
	{
		get;
	}

	[BindingName("childElementCount")]
	int ChildElementCount2
	{
		get;
	}
}
