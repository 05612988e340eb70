/*
 * Forwards a triple of an int, a flag and a flag array to ScopeFactory2.CreateScope and returns
 * its disposable result.
 */
using System;

internal static class ScopeHelpers2
{
    internal static class ScopeFactory
    {
        public static IDisposable CreateScope(Triple2<int, bool, bool[]> a)
        {
            return ScopeFactory2.CreateScope(a);
        }
    }
}
