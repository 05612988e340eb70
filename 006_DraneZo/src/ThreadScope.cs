/*
 * Tracks a nesting depth for each thread. A scope can save the depth and set it to zero, and can
 * add one to it; Dispose undoes both, so IsActive reports whether a counting scope is open on this
 * thread.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Auto)]
internal struct ThreadScope : IDisposable
{
	private readonly bool increment;

	private readonly bool isolate;

	private readonly ushort savedDepth;

	[ThreadStatic]
	private static ushort depth;

	public ThreadScope(bool A_0 = true, bool A_1 = false)
	{
		increment = A_0;
		isolate = A_1;
		if (isolate)
		{
			savedDepth = depth;
			depth = 0;
		}
		else
		{
			savedDepth = 0;
		}
		if (increment)
		{
			depth += 1;
		}
	}

	public void Dispose()
	{
		if (increment)
		{
			depth -= 1;
		}
		if (isolate)
		{
			depth = savedDepth;
		}
	}

	internal static bool IsActive()
	{
		return depth > 0;
	}
}
