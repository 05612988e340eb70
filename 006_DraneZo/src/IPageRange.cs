/*
 * Page range that is both an enumerable of Page and its own enumerator, with first and last bounds
 * and a setter that takes a PrintRange plus from and to numbers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Printing;

internal interface IPageRange : IEnumerable<Page>, IEnumerable, IEnumerator<Page>, IEnumerator, IDisposable
{
    int GetFirst();
    int GetLast();
    void SetRange(PrintRange range, int from, int to);
}
