using System;
using System.Collections.Generic;
using System.Xml.Serialization;

internal static class DisposableFactory6
{
    public static IDisposable Create(List<ValueHolder15> cache, Document8 doc, Tuple<int, string> p)
    {
        // The delegate comes from a registry keyed on the delegate type and int, so each call
        // looks it up again and whatever is registered there decides the result.
        return TypeRegistry7<Func<List<ValueHolder15>, Document8, Tuple<int, string>, IDisposable>>.Get<int>().Invoke(cache, doc, p);
    }
}
