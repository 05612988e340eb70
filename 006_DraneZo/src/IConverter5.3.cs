/*
 * Converts a TSource into a Tolerance<TResult> and also inherits aaei, IMapContainer and wuk.
 */
using System;

internal interface IConverter5<TSource, TResult> : aaei, IMapContainer, wuk
{
    Tolerance<TResult> Convert(TSource value);
}
