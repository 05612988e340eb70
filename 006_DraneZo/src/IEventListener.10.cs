/*
 * COM-visible callback contract whose one method carries the BindingName handleEvent, inside an
 * interface bound as EventListener.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[ComVisible(true), Exposed, BindingName("EventListener"), Attribute2(IAttributeValue2.BarSpaced)]
internal interface IEventListener
{
    [BindingName("handleEvent")]
    void handleEvent( EventHandle handle );
}
