/*
 * Base for readers that yield values of type T, with MoveNext gated by a counter held in a
 * StateStack.
 */
using System;

internal abstract class ScopedReader<T> : IDisposable
{
	private ByteSource source;

	private LockTarget lockTarget;

	private readonly StateStack<bool, int> state;

	public abstract T ReadValue();

	protected abstract bool TryReadNext();

	protected ScopedReader(ByteSource source, LockTarget lockTarget, IGraphicsCanvas canvas)
	{
		this.state = new StateStack<bool, int>(false, -1);
		// Source and lock are stored inside a scope entered with the new state.
		using (ScopeFactory.Scopes.Enter(source, lockTarget, this.state))
		{
			this.source = source;
			this.lockTarget = lockTarget;
		}
	}

	public virtual void Dispose()
	{
	}

	public bool MoveNext()
	{
		// At 0 iteration ends without reading; a value of 2 allows two more reads.
		if (this.state.GetValue() == 0)
		{
			return false;
		}
		int remaining = this.state.GetValue();
		this.state.SetValue(remaining - 1);
		return this.TryReadNext();
	}
}
