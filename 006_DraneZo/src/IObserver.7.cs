/*
 * Receiver of T0 items pushed to it, plus an error and a completion signal.
 */
using System;

internal interface IObserver<T0>
{
    void OnNext(T0 element);

    void OnError(Exception ex);

    void OnCompleted();
}
