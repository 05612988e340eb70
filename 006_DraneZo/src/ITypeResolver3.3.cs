using System;

internal interface ITypeResolver3
{
    /// <summary>
    /// Try pattern; the fallback takes the same source and type as this call.
    /// </summary>
    bool TryResolve(IResultSource2 source, Type type, Func<IResultSource2, Type, object> fallback, out object result);
}
