/*
 * Invokes, on the triple, the factory that TypeRegistry7 returns for int.
 */
using System;

internal static class ScopeFactory2
{
	public static IDisposable CreateScope(Triple2<int, bool, bool[]> value)
	{
		return TypeRegistry7<Func<Triple2<int, bool, bool[]>, IDisposable>>.Get<int>()(value);
	}
}
