/*
 * Resolves any type assignable to IElementSink by taking an instance from the value provider and
 * attaching the source to it. Any other type gives false with a null result. The fallback delegate
 * is never called.
 */
using System;

internal sealed class ReflectionInstanceResolver : ITypeResolver2
{
    private readonly IValueProvider2 valueProvider;
    public ReflectionInstanceResolver(IValueProvider2 provider) { valueProvider = provider; }
    public bool TryResolve(IStyleSource source, Type type, Func<IStyleSource, Type, object> fallback, out object result)
    {
        if (typeof(IElementSink).IsAssignableFrom(type)) { IElementSink sink = (IElementSink)valueProvider.GetValue(type); sink.Attach(source); result = sink; return true; }
        result = null; return false;
    }
}
