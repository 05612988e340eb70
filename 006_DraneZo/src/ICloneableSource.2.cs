/*
 * Adds a Clone returning T beside ICloneable's Clone returning object; since the two differ only
 * in return type, an implementer must implement at least one explicitly.
 */
using System;

internal interface ICloneableSource<T> : ICloneable
{
    T Clone();
}
