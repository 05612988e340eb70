/*
 * Enumerable sequence that reports its size through a Count method rather than a property.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

internal interface ICountedCollection<T> : IEnumerable<T>, IEnumerable
{
    int Count();
}
