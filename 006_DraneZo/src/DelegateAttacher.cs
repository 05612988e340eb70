/*
 * Forwards an attach request to a handler that TypeRegistry looks up by its delegate type, keyed
 * with int, and returns the disposable that handler produces.
 */
using System;
using System.Collections.Generic;

internal static class DelegateAttacher
{
    public static System.IDisposable Attach(System.Collections.Generic.List<Run> runs, Context4 context, System.Tuple<int, string> key)
    {
        System.Func<System.Collections.Generic.List<Run>, Context4, System.Tuple<int, string>, System.IDisposable> handler = TypeRegistry<System.Func<System.Collections.Generic.List<Run>, Context4, System.Tuple<int, string>, System.IDisposable>>.Get<int>();
        return handler(runs, context, key);
    }
}
