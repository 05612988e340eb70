/*
 * Combines the enumerable and the enumerator of pages in one object, and adds a current index, a
 * count and a print range bounded by from and to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo.Printing;

internal interface IPageEnumerator : IEnumerable<DraneZo.Page>, IEnumerable, IEnumerator<DraneZo.Page>, IDisposable,
    IEnumerator
{
    int GetCurrentIndex();
    
    int GetCount();
    
    void SetRange(PrintRange range, int from, int to);
}
