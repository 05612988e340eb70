/*
 * Observer with callbacks for each item of T, for a failure exception and for completion.
 */
using System;

internal interface IEventObserver<T>
{
    void OnItem(T item);
    void OnFailure(System.Exception exception);
    void OnCompleted();
}
