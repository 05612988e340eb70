/*
 * Maps VisioSectionType or VisioStreamRecord keys to MethodInvoker arrays and invokes one chosen
 * entry on request; keys records registrations in order for enumeration. Register uses
 * Hashtable.Add, so registering a key twice throws ArgumentException.
 */
using System;
using System.Collections;
using System.Diagnostics;

internal sealed class EventRegistry : IEnumerable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Hashtable handlers = new Hashtable();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ArrayList keys = new ArrayList();

	public void Register(VisioSectionType key, MethodInvoker[] invokers)
	{
		handlers.Add(key, invokers);
		keys.Add(key);
	}

	[ConditionalWrite(true)]
	public void Raise(VisioSectionType key, uint index, object[] args)
	{
		if (!handlers.ContainsKey(key))
		{
			return;
		}
		try
		{
			MethodInvoker[] array = (MethodInvoker[])handlers[key];
			// An unknown key, a null array or an index at or beyond the array length does nothing;
			// otherwise the indexed invoker's method runs on its own target with args.
			if (array != null && index < array.LongLength)
			{
				array[index].GetMethod2().Invoke(array[index].GetTarget(), args);
			}
		}
		catch (Exception ex)
		{
			throw ex;
		}
	}

	public void Register(VisioStreamRecord key, MethodInvoker[] invokers)
	{
		handlers.Add(key, invokers);
		keys.Add(key);
	}

	[ConditionalWrite(true)]
	public void Raise(VisioStreamRecord name, uint index, object[] args)
	{
		if (!handlers.ContainsKey(name))
		{
			return;
		}
		try
		{
			MethodInvoker[] array = (MethodInvoker[])handlers[name];
			if (array != null && index < array.LongLength)
			{
				array[index].GetMethod2().Invoke(array[index].GetTarget(), args);
			}
		}
		catch (Exception ex)
		{
			// This overload rethrows the caught exception's InnerException, while the section
			// overload rethrows the caught exception itself.
			throw ex.InnerException;
		}
	}

	public bool IsRegistered(VisioStreamRecord key)
	{
		return handlers.ContainsKey(key);
	}

	public IEnumerator GetEnumerator()
	{
		return keys.GetEnumerator();
	}
}
