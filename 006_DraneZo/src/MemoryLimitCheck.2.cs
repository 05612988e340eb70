using System;
using System.Diagnostics;
using System.Linq;

[Serializable]
internal sealed class MemoryLimitCheck : CodecSet
{
    private bool initialized;

    public MemoryLimitCheck()
    {
        if (!initialized)
        {
            initialized = true;
        }
    }

    public override string GetLabel()
    {
        return StringTable5.Lookup(-844231820);
    }

    /// <summary>
    /// Pushes the entry count, the current private memory size and a limit of
    /// 3.078 GB onto the stack; the limit is raised above the memory size when that is reached.
    /// </summary>
    public override bool ThrowUnsupported(EvalStack stack)
    {
        long limit = 3078000000L;
        var limitValue = new ComparableFlagB(limit);
        var process = Process.GetCurrentProcess();
        var memorySize = process.PrivateMemorySize64;
        var memoryValue = new ComparableFlagB(memorySize);
        // The entry count is read before any push, so it does not include the three values pushed
        // here.
        stack.Push(new IntegerValue(stack.GetEntryCount()));
        stack.Push(memoryValue);
        // At or above the limit, the pushed limit becomes memory plus 3078000000, so it always
        // exceeds the pushed memory. For example, 3500000000 gives 6578000000.
        if (memorySize >= limit)
        {
            limitValue = new ComparableFlagB(memorySize + 3078000000L);
        }
        stack.Push(limitValue);
        return true;
    }
}
