/*
 * Extends IRangeSetter, ICloneable and IDisposable with state queries and methods that return
 * ICloneableHandle values.
 */
using DraneZo.Tagged;
using System;

internal interface ICloneableHandle : IRangeSetter, ICloneable, IDisposable
{
bool IsReadOnly();
bool IsFrozen();
ICloneableHandle Duplicate();
ICloneableHandle Normalize();
ICloneableHandle Negate();
ICloneableHandle Invert();
}
