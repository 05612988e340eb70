using System;

internal interface IValueResolver
{
    /// <summary>
    /// CanResolve reports whether Resolve and Write handle a given type.
    /// </summary>
    bool CanResolve(Type type);
    object Resolve(IResultSource2 source, Type type);
    void Write(IEventSink sink, object value, Type type);
}
