/*
 * Factory that builds elements, wrappers and event listeners for an ElementHost.
 */
using System.Reflection.Emit;

#pragma warning disable 1591

internal interface IFactoryLookup
{
    AttributeContext CreateElement(ElementHost host, ElementInfo info);

    ElementWrapper CreateWrapper(ElementHost host, ElementInfo info);

    /// <summary>
    /// The two CreateListener overloads differ only in the second argument. One takes code as a
    /// string and the other takes a handler object.
    /// </summary>
    IEventListener3 CreateListener(EventTarget target, string code);

    IEventListener3 CreateListener(EventTarget target, object handler);
}
