/*
 * Refuses a merge by returning false when y's value equals a fresh default instance of its source
 * type, and defers to the base otherwise. Types with no default instance compare against null.
 */
using System;

internal sealed class TypeActivatingRule : DelegatingProcessor
{
    private static object CreateDefault(Type type)
    {
        if (!TypeHelpers.HasDefaultInstance(type))
        {
            return null;
        }
        return Activator.CreateInstance(type);
    }

    public override bool TryMerge(ITypeDescriptor x, ITypeDescriptor y, IElementAcceptor comparer_)
    {
        if (Equals(y.GetValue(), CreateDefault(y.GetSourceType())))
        {
            return false;
        }
        return base.TryMerge(x, y, comparer_);
    }
}
