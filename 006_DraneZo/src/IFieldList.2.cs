/*
 * Mutable style sheet list that enumerates ICssStyleSheet items and supports adding and removing
 * sheets.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IFieldList : IStyleSheetList, IEnumerable<ICssStyleSheet>, System.Collections.IEnumerable
{
    bool cachePages();

    void Add(ICssStyleSheet sheet);

    void Remove(ICssStyleSheet sheet);
}
