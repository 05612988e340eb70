using System;

internal interface IServiceResolver
{
    /// <summary>
    /// Resolve returns object, so callers must cast it, and null is a legal return.
    /// </summary>
    object Resolve(Type type);
}
