/*
 * Enumerable style sheet list adding Add, Insert, and an argument-less Remove that returns a bool.
 */
using System.Collections.Generic;

internal interface IStyleSheetList : IStyleSheetList2, IEnumerable<ICssStyleSheet>, System.Collections.IEnumerable
{
    bool Remove();

    void Add(ICssStyleSheet sheet);

    void Insert(ICssStyleSheet sheet);
}
