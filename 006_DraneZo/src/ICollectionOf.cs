/*
 * Enumerable collection contract adding Push and Pop, usable through both generic and non-generic
 * enumeration.
 */
using System.Collections.Generic;

internal interface ICollectionOf<T> : IEnumerable<T>, System.Collections.IEnumerable {
    void Push(T item);
    T Pop();
}
