/// <summary>
/// Exposes an element's previous and next element siblings to script as read-only properties, under
/// their bound lowercase-first names.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Scriptable]
[ElementType(ElementKind.Interface)]
internal interface IElementSiblings
{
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
}
