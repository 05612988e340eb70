/*
 * Ordered txw points with current, next, previous and last access, plus IsEmpty.
 */
using System.Collections.Generic;

internal interface IPointSequence : IOrderedCollection<txw>, IEnumerable<txw>, System.Collections.IEnumerable
{
    new txw GetCurrent();

    txw GetLast();

    txw GetNext();

    txw GetPrevious();

    bool IsEmpty();
}
