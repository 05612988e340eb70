/*
 * Page sequence that is both enumerable and its own enumerator, with a page count, a current index
 * and printing over a page range.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal interface IPageEnumerator : IEnumerable<DraneZo.Page>, IEnumerable, IEnumerator<DraneZo.Page>, IEnumerator, IDisposable
{
    int GetPageCount();
    int GetCurrentIndex();
    void PrintPages(DraneZo.Printing.PrintRange range, int fromPage, int toPage);
}
