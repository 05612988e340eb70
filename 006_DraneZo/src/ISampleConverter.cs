/*
 * Converts an xbe<T> value to a double and exposes its Sequence2<T> source.
 */
using System;

internal interface ISampleConverter<T>
{
    Sequence2<T> GetSource();

    double Convert(xbe<T> value);
}
