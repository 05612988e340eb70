/*
 * Converter that also offers collection operations and parameter reads, producing an object for a
 * type argument and an optional default.
 */
using System;

internal interface IObjectConverter : ICollectionOps, IParameterReader
{
    object Convert<T>();
    bool HasDefault();
    object GetDefault();
}
