/*
 * Cloneable source whose GetValue returns a T, while Clone, inherited from ICloneable, returns
 * object.
 */
using System;

internal interface IClonableSource<T> : ICloneable
{
    T GetValue();
}
