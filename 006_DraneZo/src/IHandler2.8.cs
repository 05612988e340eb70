/*
 * Generic callback contract: receive each value, a failure exception, or completion.
 */
using System;

internal interface IHandler2<T>
{
    void Handle(T value);
    void Fail(Exception error);
    void Complete();
}
