/*
 * Declares converting a T0 value into an sva of T1, on top of three inherited store interfaces.
 */
using System;

internal interface IConverter<T0, T1> : IVariableStore, IMutableDataStore, vts
{
    sva<T1> Convert(T0 value);
}
