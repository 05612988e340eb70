using System;

/// <summary>
/// Accepts a type exactly when IDrawingSurface is assignable from it. The entry is ignored and the
/// type is not changed.
/// </summary>
internal sealed class TypeAssignableFilter : ITypeResolver
{
    public bool __ncaf49d441d68a3cf15833184(
            FontEntry2 entry,
            ref Type type)
    {
        return typeof(IDrawingSurface).IsAssignableFrom(type);
    }
}
