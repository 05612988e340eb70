/*
 * A COM-visible, scriptable interface that exposes a read-only style declaration under the DOM
 * name style.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[InteropMarker]
[Priority(PriorityLevel.High)]
internal interface IStyledElement
{
	[DomName("style")]
	ICssStyleDeclaration Style2 { get; }
}
