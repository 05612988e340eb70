/*
 * Typed cloning contract; because it extends ICloneable, implementers must supply both this
 * T-returning Clone and ICloneable's object-returning Clone.
 */
using System;

internal interface ICloneableOf<T> : ICloneable
{
    T Clone();
}
