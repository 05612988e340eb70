/*
 * Links nodes into a chain by cloning: MoveNext stores a clone of this node as next, points the
 * clone's previous back here and returns it, while Duplicate and Copy hand back next and previous.
 * Change handlers are kept in one multicast delegate that is updated without locks.
 */
using System;
using System.Threading;

internal abstract class ChainedNode : ICursor, IListenerHost, ICloneable, IDisposable
{
	private ICursor next;

	private ICursor previous;

	private readonly ChainContext context;

	private MessageHandler changeHandler;

	public abstract object Clone();

	public abstract void Dispose();

	protected ChainedNode(ChainContext context)
	{
		next = null;
		previous = null;
		this.context = context;
	}

	public ICursor Duplicate()
	{
		return next;
	}

	public ICursor Copy()
	{
		return previous;
	}

	protected ChainContext GetContext()
	{
		return context;
	}

	public bool IsBegin()
	{
		return next != null;
	}

	public bool IsEnd()
	{
		return previous != null;
	}

	public ICursor MoveNext()
	{
		// Each call replaces next with a fresh clone, so Clone must return a ChainedNode or the
		// cast throws.
		next = (ChainedNode)Clone();
		((ChainedNode)next).previous = this;
		return Duplicate();
	}

	public ICursor MovePrevious()
	{
		return Copy();
	}

	public void AddChangeHandler(MessageHandler handler)
	{
		MessageHandler current = changeHandler;
		MessageHandler observed;
		do
		{
			observed = current;
			MessageHandler combined = (MessageHandler)Delegate.Combine(observed, handler);
			// If another thread changed the field since it was read, CompareExchange returns that
			// newer value and the loop retries with it.
			current = Interlocked.CompareExchange(ref changeHandler, combined, observed);
		}
		while (!ReferenceEquals(current, observed));
	}

	public void RemoveChangeHandler(MessageHandler handler)
	{
		MessageHandler current = changeHandler;
		MessageHandler observed;
		do
		{
			observed = current;
			MessageHandler reduced = (MessageHandler)Delegate.Remove(observed, handler);
			current = Interlocked.CompareExchange(ref changeHandler, reduced, observed);
		}
		while (!ReferenceEquals(current, observed));
	}
}
