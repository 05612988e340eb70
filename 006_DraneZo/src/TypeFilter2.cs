/*
 * Accepts only types assignable to IEventBinder; the type is left unchanged, and a null type
 * yields false.
 */
using System;

internal sealed class TypeFilter2 : ITypeResolver3
{
    public bool TryMap(ContextualHandler2 handler, ref Type type)
    {
        return typeof(IEventBinder).IsAssignableFrom(type);
    }
}
