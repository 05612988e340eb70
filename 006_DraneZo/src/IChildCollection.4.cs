/*
 * Holds a list of linked-list child nodes, allows children to be added and assigns an owning
 * content sink.
 */
using System.Collections.Generic;

internal interface IChildCollection {
List<ILinkedListNode> GetChildren();
void AddChild(ILinkedListNode child);
void SetOwner(IContentSink owner);
}
