/*
 * Adds a strongly typed clone to ICloneable, so callers need not cast the object from Clone.
 */
using System;

internal interface ICloneableOf<T> : System.ICloneable
{
    T CloneTyped();
}
