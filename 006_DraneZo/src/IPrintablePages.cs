/*
 * Page sequence that is its own enumerator, giving first and last page and printing by range,
 * copies and numbering start.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Printing;

internal interface IPrintablePages : IEnumerable<Page>, System.Collections.IEnumerable, IEnumerator<Page>, System.IDisposable, System.Collections.IEnumerator
{
	int GetFirstPage();

	int GetLastPage();

	void Print(PrintRange rangeOfPages, int numberOfCopies, int startPageForNumbering);
}
