/*
 * Titled, linkable, enumerable sequence of xxe items that exposes LinkedListNode handles. It
 * offers first, last, next and current access, plus clear, remove-first, reverse, sort and find.
 */
using System.Collections.Generic;

internal interface INodeSequence : IHasTitle, INodeLinker, IEnumerable<xxe>, System.Collections.IEnumerable
{
    xxe GetFirst();
    xxe GetLast();
    LinkedListNode<xxe> GetFirstNode();
    xxe GetNext();
    LinkedListNode<xxe> GetLastNode();
    xxe GetCurrent();
    void Clear();
    xxe RemoveFirst();
    INodeSequence Reverse();
    void Sort();
    LinkedListNode<xxe> Find(xxe item);
}
