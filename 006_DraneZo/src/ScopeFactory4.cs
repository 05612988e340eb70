/*
 * Fetches a delegate through TypeRegistry7 Get<short>() and returns the IDisposable it builds from
 * the given instance and service provider.
 */
using System;

internal static class ScopeFactory4
{
	public static IDisposable CreateScope(object instance, IServiceProvider serviceProvider)
	{
		Func<object, IServiceProvider, IDisposable> factoryDelegate = TypeRegistry7<Func<object, IServiceProvider, IDisposable>>.Get<short>();
		object arg = instance;
		IServiceProvider arg2 = serviceProvider;
		return factoryDelegate(arg, arg2);
	}
}
