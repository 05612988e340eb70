/*
 * Hosts DOM-style event listeners in a copy-on-write collection. Delegate listeners are wrapped in
 * EventListenerWrapper and, together with a capture flag carried in EventOptions, reach the
 * collection's Add and Remove. Before each write, GetWritableState clones the collection if it has
 * been released or is shared, so other holders never see the edit. Dispatching is handed to the
 * event itself, and disposal releases the collection through CollectionFactory.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("EventTarget")]
[Priority(PriorityLevel.Public)]
internal class EventListenerHost : BrushBase4, IEventDispatcher, IDisposable
{
  /// <summary>
  /// Starts as the empty collection from CollectionFactory; every edit goes through
  /// GetWritableState.
  /// </summary>
  private EventListenerCollection xmlEventListeners = CollectionFactory<EventListenerCollection>.Create(EventListenerCollection.Empty);

  public void AddListener(string type, ElementEventHandler listener, bool useCapture)
  {
    string type1 = type;
    ElementEventHandler listener1 = listener;
    EventOptions options = new EventOptions();
    options.SetCapture(useCapture);
    this.AddListenerCore(type1, listener1, options);
  }

  /// <summary>
  /// Defaults useCapture to false.
  /// </summary>
  public void AddListener(string type, FontHandle2 listener)
  {
    this.AddListener(type, listener, false);
  }

  public void AddListener(string type, FontHandle2 listener, bool useCapture)
  {
    string type1 = type;
    FontHandle2 listener1 = listener;
    EventOptions options = new EventOptions();
    options.SetCapture(useCapture);
    this.AddListener(type1, listener1, options);
  }

  /// <summary>
  /// Wraps the delegate so it is stored the same way as FontHandle2 listeners.
  /// </summary>
  internal void AddListenerCore(string type, ElementEventHandler listener, EventOptions options)
  {
    this.AddListener(type, (FontHandle2) new EventListenerWrapper(listener), options);
  }

  private void AddListener(string type, FontHandle2 listener, EventOptions options)
  {
    this.GetWritableState().Add(type, listener, options);
  }

  public void RemoveListener(string type, ElementEventHandler listener, bool useCapture)
  {
    // A new wrapper is built for removal, so whether it matches a stored listener depends on how
    // the collection compares wrappers.
    this.RemoveListener(type, (FontHandle2) new EventListenerWrapper(listener), useCapture);
  }

  public void RemoveListener(string type, FontHandle2 listener)
  {
    this.RemoveListener(type, listener, false);
  }

  public void RemoveListener(string type, FontHandle2 listener, bool useCapture)
  {
    string type1 = type;
    FontHandle2 listener1 = listener;
    EventOptions options = new EventOptions();
    options.SetCapture(useCapture);
    this.RemoveListener(type1, listener1, options);
  }

  private void RemoveListener(string type, FontHandle2 listener, EventOptions options)
  {
    this.GetWritableState().Remove(type, listener, options);
  }

  public bool DispatchEvent(DomEvent evt)
  {
    // A null event returns false without dispatching.
    return evt == null ? false : evt.Dispatch(this);
  }

  public void Dispose()
  {
    this.ReleaseManagedState(true);
    GC.SuppressFinalize((object) this);
  }

  /// <summary>
  /// Only the disposing path releases the collection; an override that skips this base call leaves
  /// it unreleased.
  /// </summary>
  protected virtual void ReleaseManagedState(bool disposing)
  {
    if (!disposing)
      return;
    this.xmlEventListeners = CollectionFactory<EventListenerCollection>.ReleaseCollection(this.xmlEventListeners, disposing);
  }

  /// <summary>
  /// Returns the collection as it is, possibly shared with other holders, so callers must not
  /// modify it.
  /// </summary>
  internal EventListenerCollection GetCurrentState()
  {
    return this.xmlEventListeners;
  }

  /// <summary>
  /// When the collection is released or its share count exceeds 1, a clone replaces this host's
  /// reference before it is returned. With a share count of 1 the current collection is edited in
  /// place.
  /// </summary>
  internal EventListenerCollection GetWritableState()
  {
    EventListenerCollection eventListeners = this.xmlEventListeners;
    if (EventListenerCollection.IsReleased(eventListeners) || eventListeners.GetShareCount() > 1)
    {
      eventListeners = eventListeners.Clone();
      this.xmlEventListeners = CollectionFactory<EventListenerCollection>.Replace(this.xmlEventListeners, eventListeners);
    }
    return eventListeners;
  }

  /// <summary>
  /// Adopts the given collection through Replace; if it ends up shared, the next write through
  /// GetWritableState clones it first.
  /// </summary>
  internal void SetState(EventListenerCollection collection)
  {
    this.xmlEventListeners = CollectionFactory<EventListenerCollection>.Replace(this.xmlEventListeners, collection);
  }
}
