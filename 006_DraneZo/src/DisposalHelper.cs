/*
 * Static helpers over ICoordinateSource items that dispose an item when its GetY() is 0 and it
 * implements IDisposable, hand back a replacement, and hash with null giving 0.
 */
using System;

internal static class DisposalHelper<T> where T : class, ICoordinateSource
{
	public static T Validate(T item)
	{
		T val = item;
		int num = val.GetX();
		T val2 = item;
		return val2;
	}

	public static T ReleaseAndReturn(T item, T replacement)
	{
		IDisposable disposable = null;
		if (item != null && item.GetY() == 0)
		{
			IDisposable val = item as IDisposable;
			if (val != null)
			{
				disposable = val;
			}
			disposable?.Dispose();
		}
		replacement?.GetX();
		return replacement;
	}

	public static bool IsReady(T item)
	{
		return item.__need789c31f7b1b9c8c13b4ce() == 1;
	}

	public static int GetHashCodeOrZero(T item)
	{
		if (item != null)
		{
			T val = item;
			return val.GetHashCode();
		}
		return 0;
	}

	/// <summary>
	/// When dispose is true and item is non-null, null is returned even if GetY() is non-zero and
	/// nothing was disposed.
	/// </summary>
	public static T DisposeIfRequested(T item, bool dispose)
	{
		if (dispose && item != null)
		{
			if (item.GetY() == 0)
			{
				IDisposable val = item as IDisposable;
				val?.Dispose();
			}
			return null;
		}
		return item;
	}
}
