/*
 * Carries a graphics context, a settable wbw state and a stack of styled elements for one scope,
 * and reports itself complete at all times. Disposing drops the context and clears the stack, then
 * nulls it, so GetStack returns null afterwards.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class DisposableContext : IResourceScope, IDisposable
{
	private IGraphicsContext context;

	private wbw state;

	private Stack<IStyledElement> elements = new Stack<IStyledElement>();

	public DisposableContext(IGraphicsContext graphics)
	{
		SetContext(graphics);
	}

	[SpecialName]
	public IGraphicsContext GetContext()
	{
		return context;
	}

	private void SetContext(IGraphicsContext value)
	{
		context = value;
	}

	[SpecialName]
	public wbw GetState()
	{
		return state;
	}

	[SpecialName]
	public void SetState(wbw value)
	{
		state = value;
	}

	[SpecialName]
	public bool IsComplete()
	{
		return true;
	}

	[SpecialName]
	public Stack<IStyledElement> GetStack()
	{
		return elements;
	}

	public void Dispose()
	{
		Release(disposing: true);
		GC.SuppressFinalize(this);
	}

	protected void Release(bool disposing)
	{
		if (GetContext() != null)
		{
			SetContext(null);
		}
		// The null check lets Dispose run twice without throwing.
		if (elements != null)
		{
			elements.Clear();
			elements = null;
		}
	}
}
