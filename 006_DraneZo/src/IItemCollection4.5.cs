/*
 * Enumerable list of PDF elements that also gives its annotation record and owner.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IItemCollection4 : IValueList, IPdfElement, IEnumerable<IPdfElement>, IEnumerable, IDrawableNode
{
    IAnnotationRecord GetRecord();
    ItemOwner GetOwner();
}
