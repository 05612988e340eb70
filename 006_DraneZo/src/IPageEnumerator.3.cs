/*
 * Walks Page objects as both the enumerable and its own enumerator, reports the current index and
 * page count, and restarts over a PrintRange from fromPage to toPage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Printing;

internal interface IPageEnumerator : IEnumerable<Page>, IEnumerable, IEnumerator<Page>, IEnumerator, IDisposable
{
    int GetCurrentIndex();

    int GetPageCount();

    void Reset(PrintRange range, int fromPage, int toPage);
}
