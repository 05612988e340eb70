/*
 * Refines ICloneable with a Duplicate method that returns T0 instead of object, so callers avoid a
 * cast.
 */
using System;

interface IDuplicable<T0> : ICloneable
{
    
    T0 Duplicate();
}
