using System;

internal interface ITypeMapper
{
    /// <summary>
    /// type is passed by ref, not out, so callers must assign it before the call.
    /// </summary>
    bool TryGetType(art key, ref Type type);
}
