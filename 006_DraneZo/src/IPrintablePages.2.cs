/*
 * Page set that is both an enumerable and its own enumerator, with a page count, current index,
 * and a range set from a print range and from and to pages.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal interface IPrintablePages : IEnumerable<DraneZo.Page>, IEnumerable, IEnumerator<DraneZo.Page>, IDisposable, IEnumerator
{
	int GetPageCount();

	int GetCurrentIndex();

	void SetRange(DraneZo.Printing.PrintRange range, int fromPage, int toPage);
}
