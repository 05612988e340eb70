/*
 * Wraps another handle and forwards queries to it. Duplicate and Normalize replace the wrapped
 * handle, call the OnMoved hook and return this wrapper. Negate and Invert return the inner
 * handle's result without wrapping it. Dispose disposes the inner handle.
 */
using System;
using System.Threading;

internal abstract class WrapperCursor : ICloneableHandle, IRangeSetter, ICloneable, IDisposable {
	private ICloneableHandle inner;
	private StringHandler changed;

	public abstract object Clone();

	public WrapperCursor(ICloneableHandle inner) {
		if (inner == null)
			throw new ArgumentNullException(StringDecoder2.GetString(1581119196));
		this.inner = inner;
	}

	/// <summary>
	/// Retries the compare-exchange until no other thread has changed the handler list between the
	/// read and the write, so concurrent subscriptions are not lost.
	/// </summary>
	public void SetStart(StringHandler handler) {
		StringHandler current = changed;
		StringHandler previous;
		do {
			previous = current;
			StringHandler combined = (StringHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref changed, combined, previous);
		} while (current != previous);
	}

	/// <summary>
	/// Uses the same retry loop as SetStart, removing the handler instead of adding it.
	/// </summary>
	public void SetEnd(StringHandler handler) {
		StringHandler current = changed;
		StringHandler previous;
		do {
			previous = current;
			StringHandler reduced = (StringHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref changed, reduced, previous);
		} while (current != previous);
	}

	public bool IsReadOnly() {
		if (inner == null)
			return false;
		return inner.IsReadOnly();
	}

	public bool IsFrozen() {
		if (inner == null)
			return false;
		return inner.IsFrozen();
	}

	public ICloneableHandle Duplicate() {
		inner = inner.Duplicate();
		OnMoved();
		return this;
	}

	public ICloneableHandle Normalize() {
		// Leaves the wrapper unchanged and returns null when the inner handle is not frozen.
		if (!inner.IsFrozen())
			return null;
		inner = inner.Normalize();
		OnMoved();
		return this;
	}

	public ICloneableHandle Negate() {
		return inner.Negate();
	}

	public ICloneableHandle Invert() {
		return inner.Invert();
	}

	internal ICloneableHandle GetInner() {
		return inner;
	}

	/// <summary>
	/// Subclasses override this to react after the wrapped handle has been replaced.
	/// </summary>
	internal virtual void OnMoved() {
	}

	/// <summary>
	/// Reads the field once into a local copy first, so the invoke uses the handlers seen at
	/// that moment.
	/// </summary>
	protected void RaiseChanged(string name) {
		StringHandler handler = changed;
		if (handler != null)
			handler.Invoke(name);
	}

	public void Dispose() {
		if (GetInner() != null)
			GetInner().Dispose();
	}
}
