/*
 * Cursor over a linked list of INumericInfo values: advance, peek either way, take the next value,
 * and split or skip balanced runs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal interface ILinkedSequence : IStringProvider, ILinkedListOps, System.Collections.Generic.IEnumerable<INumericInfo>, System.Collections.IEnumerable
{
INumericInfo MoveNext();
INumericInfo CurrentValue();
/// <summary>
/// Node accessors expose the LinkedListNode, so callers can pass positions to the inherited
/// SliceNodes.
/// </summary>
System.Collections.Generic.LinkedListNode<INumericInfo> CurrentNode();
INumericInfo PeekPrevious();
System.Collections.Generic.LinkedListNode<INumericInfo> PreviousNode();
INumericInfo PeekNext();
void Release();
INumericInfo TakeNext();
ILinkedSequence SplitBalanced();
void SkipBalanced();
System.Collections.Generic.LinkedListNode<INumericInfo> FindNode(INumericInfo value);
}
