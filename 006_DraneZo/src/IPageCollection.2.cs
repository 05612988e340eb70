/*
 * Page sequence that is its own enumerator, reporting its count and current index and accepting a
 * PrintRange with from and to bounds.
 */
using System;
using System.Collections.Generic;
using System.Collections;

internal interface IPageCollection : IEnumerable<DraneZo.Page>, IEnumerable, IEnumerator<DraneZo.Page>, IEnumerator, IDisposable
{
    int     GetCount();
	int     GetCurrentIndex();
    void   SetRange(DraneZo.Printing.PrintRange range, int from, int to);
}
