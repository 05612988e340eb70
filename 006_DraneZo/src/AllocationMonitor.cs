/*
 * EndScope records a GC allocation counter found by reflection, and the next BeginScope throws
 * once that counter has grown past the limit.
 */
using System;
using System.Reflection;

internal sealed class AllocationMonitor : ScopeBase
{
	private static readonly Func<long> allocatedBytes;

	private readonly long limit;

	private long baseline;

	static AllocationMonitor()
	{
		MethodInfo method = typeof(GC).GetMethod(StringDecoder2.GetString(1579495726));
		if (method != null)
		{
			allocatedBytes = (Func<long>)Delegate.CreateDelegate(typeof(Func<long>), null, method);
		}
	}

	internal AllocationMonitor(long limit)
	{
		this.limit = limit;
	}

	public override void BeginScope()
	{
		// A limit of zero or less skips both the check and the unsupported-platform error.
		if (limit > 0)
		{
			if (allocatedBytes != null)
			{
				// Baseline starts at 0; e.g. baseline 1000, reading 5000 and limit 3000 give 4000,
				// which throws.
				long allocated = allocatedBytes() - baseline;
				if (allocated > limit)
				{
					ThrowHelper2.ThrowAas(string.Format(StringDecoder2.GetString(1579495878), allocated, limit));
				}
			}
			else
			{
				ThrowHelper2.ThrowPlatformNotSupported(StringDecoder2.GetString(1579495821));
			}
		}
	}

	public override void EndScope()
	{
		if (allocatedBytes != null)
		{
			baseline = allocatedBytes();
		}
	}
}
