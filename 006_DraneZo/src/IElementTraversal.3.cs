/// <summary>
/// Element traversal members exposed to script under the DOM names given in BindingName: the first
/// and last child elements, the previous and next sibling elements, and the count of child
/// elements. Every member is read-only.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[ComVisibleWrapper]
[Attribute2((IAttributeValue2)3)]
internal interface IElementTraversal
{
	[BindingName("firstElementChild")]
	[DomMethod]
	ElementNode FirstElementChild2
	{
		get;
	}

	[BindingName("lastElementChild")]
	[DomMethod]
	ElementNode LastElementChild2
	{
		get;
	}

	[BindingName("previousElementSibling")]
	ElementNode PreviousElementSibling
	{
		get;
	}

	[BindingName("nextElementSibling")]
	ElementNode NextElementSibling
	{
		get;
	}

	[BindingName("childElementCount")]
	int ChildElementCount2
	{
		get;
	}
}
