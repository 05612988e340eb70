/*
 * Creates one instance per requested type on the first Get and reuses it afterwards. InitializeAll
 * refreshes, and Dispose disposes, every stored instance that implements the matching interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ServiceContainer2 : IDisposable
{
	private readonly IDictionary<Type, object> services = new Dictionary<Type, object>();

	public T Get<T>() where T : class, new()
	{
		if (!services.TryGetValue(typeof(T), out var value))
		{
			value = new T();
			services.Add(typeof(T), value);
		}
		return (T)value;
	}

	public void InitializeAll()
	{
		foreach (IRefreshable service in services.Values.OfType<IRefreshable>())
		{
			service.Refresh();
		}
	}

	public void Dispose()
	{
		foreach (IDisposable service in services.Values.OfType<IDisposable>())
		{
			service.Dispose();
		}
	}
}
