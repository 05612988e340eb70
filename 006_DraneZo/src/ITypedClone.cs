/*
 * Adds a strongly typed clone to ICloneable, whose Clone returns object.
 */
using System;

interface ITypedClone<T> : ICloneable {
    T CloneTyped();
}
