/*
 * A COM-visible delegate that takes a sender object and a DomEvent and returns nothing.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Priority(PriorityLevel.High)]
internal delegate void ElementEventHandler(object p0, DomEvent p1);
