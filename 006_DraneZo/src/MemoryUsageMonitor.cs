/*
 * Warns when memory allocated between an Update and the next Draw exceeds a threshold, reading a
 * counter found on GC by reflection. Before any Update the baseline is zero, and a threshold of
 * zero or less disables reporting.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
sealed class MemoryUsageMonitor : ShapeBase2
{
    private static readonly Func<long> allocatedBytes;

    private readonly long threshold;
    private long baseline;

    static MemoryUsageMonitor()
    {
        MethodInfo method = typeof(GC).GetMethod(StringTable5.Lookup(-843813421));
        if (method != null)
        {
            // The null target binds a static method. If the lookup fails the delegate stays null,
            // and Draw logs an info message instead.
            allocatedBytes = (Func<long>)Delegate.CreateDelegate(typeof(Func<long>), null, method);
        }
    }

    internal MemoryUsageMonitor(long threshold)
    {
        this.threshold = threshold;
    }

    public override void Draw()
    {
        if (threshold > 0)
        {
            if (allocatedBytes != null)
            {
                long allocated = allocatedBytes() - baseline;
                if (allocated > threshold)
                {
                    Diagnostics2.Warn(string.Format(StringTable5.Lookup(-843813381), allocated, threshold));
                }
            }
            else
            {
                Diagnostics2.Info(StringTable5.Lookup(-843813450));
            }
        }
    }

    public override void Update()
    {
        if (allocatedBytes != null)
        {
            baseline = allocatedBytes();
        }
    }
}
