/*
 * Converts a giu value to a gdr value and can produce a copy of itself through Clone.
 */
using System;

internal interface IConvertible
{
    [abb(true)]
    gdr Convert(giu p0);
    IConvertible Clone();
}
