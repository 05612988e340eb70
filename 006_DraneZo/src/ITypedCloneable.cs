/*
 * Adds a typed copy method to ICloneable, avoiding a cast from object.
 */
using System;

internal interface ITypedCloneable<T> : ICloneable
{
    T CopyValue();
}
