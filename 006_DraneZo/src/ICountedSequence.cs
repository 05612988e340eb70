/*
 * Defines an enumerable sequence of T that also reports how many items it holds.
 */
using System;

internal interface ICountedSequence<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
{
    System.Int32 GetCount();
}
