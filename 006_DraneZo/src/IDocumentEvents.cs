/*
 * Declares a COM-visible DOM member, createEvent, that returns ChangeEventArgs for an event type
 * name.
 */
using System.Dynamic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Dom]
[ElementKind(ApiLevel.Level3)]
internal interface IDocumentEvents
{
    [SvgElement("createEvent")]

    ChangeEventArgs CreateEvent(string eventType);
}
