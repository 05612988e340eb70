/*
 * Abstract base for items linked into a doubly linked chain. Advancing clones the current item and
 * back-links the clone to it. The item keeps the BoundsOptions given at construction for
 * subclasses to read. It also holds a multicast MessageHandler list that Register and Unregister
 * update without locks.
 */
using System;

abstract class ChainableItem : IRangeCursor, IHandlerRegistry, ICloneable, IDisposable
{
    private IRangeCursor next = null;
    private IRangeCursor previous = null;
    private readonly BoundsOptions options;

    private MessageHandler handlers;

    public abstract object Clone();
    public abstract void Dispose();

    protected ChainableItem(BoundsOptions tilingPattern)
    {
        next = null;
        previous = null;

        options = tilingPattern;
    }

    public IRangeCursor GetNext()
    {
        return next;
    }

    public IRangeCursor SeekLast()
    {
        return previous;
    }

    protected BoundsOptions GetOptions()
    {
        return options;
    }

    /// <summary>
    /// Returns true exactly when a next link has been set.
    /// </summary>
    public bool IsAtEnd()
    {
        return next != null;
    }

    public bool IsAtStart()
    {
        return previous != null;
    }

    public IRangeCursor MoveNext()
    {
        // Each call replaces the next link with a fresh clone, dropping any item linked before.
        // Setting the clone's previous field lets MovePrevious on the clone return this item.
        next = (ChainableItem)Clone();
        ((ChainableItem)next).previous = this;

        return GetNext();
    }

    public IRangeCursor MovePrevious()
    {
        return SeekLast();
    }

    /// <summary>
    /// Compare-and-swap loop: the combined list is stored only if the field still holds the value
    /// that was read. If another thread changed it in between, the loop retries, so concurrent
    /// registrations are not lost.
    /// </summary>
    public void Register(MessageHandler value)
    {
        MessageHandler handler = handlers;
        MessageHandler compareHandler;
        do
        {
            compareHandler = handler;
            MessageHandler newHandler = (MessageHandler)Delegate.Combine(compareHandler, value);
            handler = System.Threading.Interlocked.CompareExchange(ref handlers, newHandler, compareHandler);
        } while (handler != compareHandler);
    }

    /// <summary>
    /// Delegate.Remove drops the last matching occurrence. An absent handler leaves the list
    /// unchanged, and removing the only handler sets the field to null.
    /// </summary>
    public void Unregister(MessageHandler value)
    {
        MessageHandler handler = handlers;
        MessageHandler compareHandler;
        do
        {
            compareHandler = handler;
            MessageHandler newHandler = (MessageHandler)Delegate.Remove(compareHandler, value);
            handler = System.Threading.Interlocked.CompareExchange(ref handlers, newHandler, compareHandler);
        } while (handler != compareHandler);
    }
}
