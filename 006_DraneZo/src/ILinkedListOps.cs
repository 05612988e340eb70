/*
 * Slices a linked sequence between two INumericInfo values or between two LinkedListNode
 * positions.
 */
using System.Collections.Generic;
internal interface ILinkedListOps
{
ILinkedSequence Slice(INumericInfo start, INumericInfo end);
ILinkedSequence SliceNodes(System.Collections.Generic.LinkedListNode<INumericInfo> start, System.Collections.Generic.LinkedListNode<INumericInfo> end);
}
