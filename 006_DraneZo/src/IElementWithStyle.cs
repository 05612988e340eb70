/// <summary>
/// Script-exposed contract that gives an element a read-only style declaration bound as style.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Scriptable]
[ElementType(ElementKind.Exposed)]
internal interface IElementWithStyle
{
	[BindingName("style")]
	ICSSStyleDeclaration Style { get; }
}
