/*
 * Enumerable sequence that also reports its element count through a Count method.
 */
using Cui = System.Collections;
using Cuj = System.Collections.Generic;

internal interface ICountable2<T> : Cuj::IEnumerable<T>, Cui::IEnumerable
{
    int Count();
}
