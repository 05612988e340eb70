/*
 * Cursor with MoveNext, a Current method in place of a property, and Reset.
 */
using System;

internal interface IEnumerator2<T>
{
    Boolean MoveNext();

    T Current();

    void Reset();
}
