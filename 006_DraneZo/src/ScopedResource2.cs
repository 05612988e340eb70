/*
 * Locks a wrapped element on construction. Dispose passes the element to its own Dispose only when
 * its second id is zero, then clears the reference so that a second call does nothing.
 */
using System;

internal class ScopedResource2<T0> : IDisposable where T0 : class, IIdentifiers
{
	private T0 filledConfigElement;
	public ScopedResource2(T0 element)
	{
		SetWrapped(element);
		GetWrapped().Lock();
	}

	internal T0 GetWrapped() => filledConfigElement;
	protected void SetWrapped(T0 t)
	{
		filledConfigElement = t;
	}

	protected virtual void ReleaseResources(bool disposing)
	{
		if (disposing && GetWrapped() != null)
		{
			if (GetWrapped().GetSecondId() == 0)
			{
				IDisposable unlocked = GetWrapped() as IDisposable;
				if (unlocked != null)
				{
					unlocked.Dispose();
				}
			}

			SetWrapped(default(T0));
		}
	}

	public void Dispose()
	{
		ReleaseResources(true);
		GC.SuppressFinalize(this);
	}
}
