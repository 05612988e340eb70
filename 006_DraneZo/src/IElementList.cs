/*
 * Keeps a list of linked nodes with add and remove, plus a setter for an event sink.
 */
using System.Collections.Generic;

internal interface IElementList
{
    List<ILinkedNode> GetItems();
    void AddItem(ILinkedNode item);
    void RemoveItem(ILinkedNode item);
    void SetEventSink(IEventSink2 sink);
}
