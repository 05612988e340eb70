using System;

/// <summary>
/// Adds a typed Copy method alongside the untyped Clone that it inherits from ICloneable.
/// </summary>
internal interface ICloneableSource<T> : ICloneable
{
    T Copy();
}
