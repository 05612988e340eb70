/*
 * Reusable, disposable source of T0 values handed out by Acquire, which carries the SpecialName
 * attribute.
 */
using System.Runtime.CompilerServices;

internal interface IValueSource<T0> : IReusable, IDisposer
{
    [SpecialName]
    T0 Acquire();
}
