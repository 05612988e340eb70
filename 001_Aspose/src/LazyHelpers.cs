/*
 * Helpers for hashing that accepts null and for lazy initialization of a shared field that
 * tolerates races between threads.
 */
using System;
using System.Threading;

internal static class LazyHelpers
{
public static int HashOrZero(object value)
{
if (value != null)
{
return value.GetHashCode();
}

return 0;
}

internal static TValue GetOrInitialize<TValue, TArg>(ref TValue target, TArg argument, Func<TArg, TValue> factory) where TValue : class
{
TValue current = Volatile.Read(ref target);
if (current != null)
{
return current;
}
TValue created = factory(argument);
// A thread that loses the race discards its own object and returns the one already published, so
// factory may run more than once.
TValue result = Interlocked.CompareExchange(ref target, created, null);
if (result == null)
{
result = created;
}
return result;
}
}
