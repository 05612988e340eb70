/*
 * Script-visible DOM contract that extends document styles with getOverrideStyle lookups.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
[ComVisibleAttribute(true)]
[ScriptableAttribute]
[InteropMarkerAttribute]
[PriorityAttribute(PriorityLevel.High)]
internal interface IComputedStyleProvider2 : IDocumentStyles
{
/// <summary>
/// Takes an element and a pseudo-element name and returns a CSS style declaration.
/// </summary>
[DomNameAttribute("getOverrideStyle")]
ICssStyleDeclaration GetOverrideStyle(Element6 element, string pseudoElement);
}
