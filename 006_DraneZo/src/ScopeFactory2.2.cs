/*
 * Starts a scope by calling the delegate TypeRegistry returns for int with the context and values.
 */
using System;
using System.Collections.Generic;

internal static class ScopeFactory2
{
    public static IDisposable StartScope(DocumentContext context, List<Tuple<string, FormValue, string>> values)
    {
        return TypeRegistry<Func<DocumentContext, List<Tuple<string, FormValue, string>>, IDisposable>>.Get<int>()(context, values);
    }
}
