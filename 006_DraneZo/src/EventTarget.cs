/*
 * Keeps event listeners in an EventBindingRegistry that starts as the shared default and is copied
 * on the first write, so targets share one registry until one of them changes it. Every add and
 * remove overload ends in a private method that first obtains a writable registry. A boolean
 * useCapture is packed into a FlagDictionary, and delegate handlers are wrapped in an
 * EventForwarder. Dispatch is handed to the event itself, and Dispose releases the registry.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("EventTarget")]
[Scope(ElementKind.Scripted)]
internal class EventTarget : ObservableModel, IEventTarget, IDisposable
{
    /// <summary>
    /// Starts on the shared default registry through DisposableHelper.Retain; GetWritableHandle
    /// copies it before any change.
    /// </summary>
    private EventBindingRegistry bindings = DisposableHelper<EventBindingRegistry>.Retain(EventBindingRegistry.DefaultRegistry);

    public EventTarget()
    {
    }

    public void AddEventListener(string type, StateChangedHandler handler, bool useCapture)
    {
        FlagDictionary options = new FlagDictionary();
        // useCapture is carried as the first flag of the options, the same way the remove
        // overloads encode it.
        options.SetFlagOne(useCapture);
        AddEventListener(type, handler, options);
    }

    public void AddEventListener(string type, IEventListener listener)
    {
        AddEventListener(type, listener, false);
    }

    public void AddEventListener(string type, IEventListener listener, bool useCapture)
    {
        FlagDictionary options = new FlagDictionary();
        options.SetFlagOne(useCapture);
        AddEventListener(type, listener, options);
    }

    internal void AddEventListener(string type, StateChangedHandler handler, FlagDictionary options)
    {
        // Delegate handlers take the same path as listener objects once they are wrapped.
        AddEventListener(type, new EventForwarder(handler), options);
    }

    private void AddEventListener(string type, IEventListener listener, FlagDictionary options)
    {
        EventBindingRegistry registry = GetWritableHandle();
        registry.AddHandler(type, listener, options);
    }

    public void RemoveEventListener(string type, StateChangedHandler handler, bool useCapture)
    {
        RemoveEventListener(type, new EventForwarder(handler), useCapture);
    }

    public void RemoveEventListener(string type, IEventListener listener)
    {
        RemoveEventListener(type, listener, false);
    }

    public void RemoveEventListener(string type, IEventListener listener, bool useCapture)
    {
        FlagDictionary options = new FlagDictionary();
        options.SetFlagOne(useCapture);
        RemoveEventListener(type, listener, options);
    }

    private void RemoveEventListener(string type, IEventListener listener, FlagDictionary options)
    {
        EventBindingRegistry registry = GetWritableHandle();
        registry.RemoveHandler(type, listener, options);
    }

    public bool DispatchEvent(DomEvent domEvent)
    {
        if (domEvent == null)
        {
            // A null event is not dispatched, and the call reports false.
            return false;
        }
        return domEvent.Dispatch(this);
    }

    public void Dispose()
    {
        Dispose25(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose25(bool disposing)
    {
        if (disposing)
        {
            // The registry is released only on an explicit Dispose, and the field takes whatever
            // the helper returns.
            bindings = DisposableHelper<EventBindingRegistry>.ReleaseIfOwned(bindings, disposing);
        }
    }

    internal EventBindingRegistry GetHandle()
    {
        return bindings;
    }

    internal EventBindingRegistry GetWritableHandle()
    {
        EventBindingRegistry registry = bindings;
        // The registry is copied when it is the shared default or has more than one reference, so
        // a change never reaches other holders; with a count of 1 it is edited in place.
        if (EventBindingRegistry.IsSharedRegistry(registry) || registry.GetReferenceCount() > 1)
        {
            registry = registry.Clone();
            bindings = DisposableHelper<EventBindingRegistry>.Replace(bindings, registry);
        }
        return registry;
    }

    internal void SetHandle(EventBindingRegistry registry)
    {
        // Swaps the registry through DisposableHelper, the same way GetWritableHandle installs its
        // copy.
        bindings = DisposableHelper<EventBindingRegistry>.Replace(bindings, registry);
    }
}
