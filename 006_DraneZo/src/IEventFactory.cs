/*
 * A COM-visible factory mapped to DOM createEvent that builds a DomEvent from a string.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[InteropMarker]
[Priority(PriorityLevel.High)]
internal interface IEventFactory
{
	[DomName("createEvent")]
	DomEvent CreateEvent(string p0);
}
