/*
 * Enumerable collection of IStyleSheet items that supports emptiness checks, adding and removing.
 */
using System.Collections;
using System.Collections.Generic;
internal interface IMarkCollection : IStyleSheetList, System.Collections.Generic.IEnumerable<IStyleSheet>, System.Collections.IEnumerable
{
    bool IsEmpty();
    void Add(IStyleSheet sheet);
    void Remove(IStyleSheet sheet);
}
