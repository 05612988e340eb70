/*
 * Compares two ITextSpan2 values, given either directly or as linked-list nodes, and returns an
 * IRecordSequence.
 */
using System.Collections.Generic;

interface IRangeComparer
{
    IRecordSequence Compare(ITextSpan2 first, ITextSpan2 second);
    IRecordSequence Compare(System.Collections.Generic.LinkedListNode<ITextSpan2> first, System.Collections.Generic.LinkedListNode<ITextSpan2> second);
}
