/*
 * Keeps the event listeners of a script-visible event target in a ListenerList held through
 * AtomicRef. The public add and remove overloads turn a capture flag into EventOptions and wrap a
 * ChangeEventHandler in an EventHandlerWrapper. Each of them ends in a private overload that edits
 * the list from GetMutableListeners. That method copies the list before any change whenever it is
 * shared or has more than one reference, so other holders of the old list never see the edit.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("EventTarget")]
[ApiVersion(ApiVersionKind.Level3)]
internal class ScriptEventTarget : CssBaseObject, IEventTarget, IDisposable
{
	private ListenerList listeners = AtomicRef<ListenerList>.Create(ListenerList.Empty);

	public void AddEventListener(string type, ChangeEventHandler callback, bool useCapture)
	{
		EventOptions options = new EventOptions();
		options.SetCapture(useCapture);
		AddEventListener(type, callback, options);
	}

	/// <summary>
	/// Listeners added without a flag use bubbling, with capture off.
	/// </summary>
	public void AddEventListener(string type, IEventListener listener)
	{
		AddEventListener(type, listener, false);
	}

	public void AddEventListener(string type, IEventListener listener, bool useCapture)
	{
		EventOptions options = new EventOptions();
		options.SetCapture(useCapture);
		AddEventListener(type, listener, options);
	}

	internal void AddEventListener(string type, ChangeEventHandler callback, EventOptions options)
	{
		AddEventListener(type, new EventHandlerWrapper(callback), options);
	}

	private void AddEventListener(string type, IEventListener listener, EventOptions options)
	{
		GetMutableListeners().Add(type, listener, options);
	}

	public void RemoveEventListener(string type, ChangeEventHandler callback, bool useCapture)
	{
		RemoveEventListener(type, new EventHandlerWrapper(callback), useCapture);
	}

	public void RemoveEventListener(string type, IEventListener listener)
	{
		RemoveEventListener(type, listener, false);
	}

	public void RemoveEventListener(string type, IEventListener listener, bool useCapture)
	{
		EventOptions options = new EventOptions();
		options.SetCapture(useCapture);
		RemoveEventListener(type, listener, options);
	}

	private void RemoveEventListener(string type, IEventListener listener, EventOptions options)
	{
		GetMutableListeners().Remove(type, listener, options);
	}

	public bool DispatchEvent(ChangeEventArgs e)
	{
		// A null event dispatches nothing and returns false.
		if (e == null)
		{
			return false;
		}
		return e.DispatchTo(this);
	}

	public void Dispose()
	{
		Dispose2(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void Dispose2(bool disposing)
	{
		if (disposing)
		{
			// The reference is released only on explicit disposal, and the field takes whatever
			// Release returns.
			listeners = AtomicRef<ListenerList>.Release(listeners, disposing);
		}
	}

	internal ListenerList GetListeners()
	{
		return listeners;
	}

	internal ListenerList GetMutableListeners()
	{
		ListenerList list = listeners;
		// The copy is made when the list is marked shared or has more than one reference, and it
		// replaces the field through AtomicRef.
		if (ListenerList.IsShared(list) || list.GetReferenceCount() > 1)
		{
			list = list.Copy();
			listeners = AtomicRef<ListenerList>.Replace(listeners, list);
		}
		return list;
	}

	internal void SetListeners(ListenerList listener)
	{
		// A list set here is still copied before its next edit if it is shared at that point.
		listeners = AtomicRef<ListenerList>.Replace(listeners, listener);
	}
}
