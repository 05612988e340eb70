/*
 * Page sequence that is both enumerable and its own enumerator, with start and end pages and a
 * setter that takes a print range plus start and end pages.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal interface IPageSequence : IEnumerable<DraneZo.Page>, IEnumerable, IEnumerator<DraneZo.Page>, IEnumerator, IDisposable
{
    int GetStartPage();
    int GetEndPage();
    void SetPrintRange(DraneZo.Printing.PrintRange range, int startPage, int endPage);
}
