/*
 * Keeps one static list of listeners for the whole program and forwards each font notification to
 * every listener in the order they were added. The list is created on the first AddListener call
 * and is never set back to null, so HasListeners stays true even after every listener has been
 * removed.
 */
using System;
using System.Collections.Generic;

internal sealed class ListenerRegistry3
{
	internal interface IListener
	{
		void Notify(List<IGraphicsState2> fonts, string ToUnicodeResourceName, string ToTrueTypeResourceName);
	}

	private static List<IListener> listeners;

	public static void AddListener(IListener observer)
	{
		if (!HasListeners())
		{
			listeners = new List<IListener>();
		}
		listeners.Add(observer);
	}

	public static void RemoveListener(IListener observer)
	{
		if (HasListeners())
		{
			listeners.Remove(observer);
		}
	}

	public static void NotifyListeners(List<IGraphicsState2> fonts, string ToUnicodeResourceName, string ToTrueTypeResourceName)
	{
		if (!HasListeners())
		{
			return;
		}
		// This check runs only while a list exists; when no listener was ever added, a null name
		// just returns.
		if (ToUnicodeResourceName == null)
		{
			throw new NullReferenceException(StringDecoder2.GetString(1579546986));
		}
		ICursor2<IListener> enumerator = new ListCursor3<IListener>(listeners);
		while (enumerator.MoveNext())
		{
			enumerator.Next().Notify(fonts, ToUnicodeResourceName, ToTrueTypeResourceName);
		}
	}

	public static bool HasListeners()
	{
		return listeners != null;
	}
}
