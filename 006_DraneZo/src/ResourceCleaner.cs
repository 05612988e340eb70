/*
 * Static helpers that report figures to the script engine together with the PerformanceCounters
 * instance. They only invoke the engine when the host mode is non-zero.
 */
using System;

internal sealed class ResourceCleaner
{
    internal static void ReportMegabytes(long bytes)
    {
        // A zero byte count returns at once, with no conversion and no engine call.
        if (bytes == 0L)
            return;

        try
        {
            // Divides by 2^20, so 1048576 bytes gives 1.0; the result is passed to the engine as a
            // decimal.
            double megabytes = bytes / 1048576.0;
            PerformanceCounters counters = PerformanceCounters.GetInstance();
            if (HostInfo.GetMode() != 0)
            {
                object[] args = new object[3];
                args[0] = counters;
                args[1] = (decimal)megabytes;
                args[2] = true;
                ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "PJb;T`PfgT", args);
            }
        }
        catch (Exception ex)
        {
            // Any failure is rethrown as a plain Exception made of a fixed prefix and the original
            // message; the original exception is not attached.
            throw new Exception(string.Concat(StringTable5.Lookup(-844791402), ex.Message));
        }
    }

    internal static int GetLevel(double value)
    {
        // Values up to 40 give level 1 (values below 20 are clamped to 0), and each further 20
        // adds one: 50 gives rest 30, so 1 + 1 = 2.
        double rest = value - 20d;
        if (rest < 0d)
            rest = 0d;
        int level = (int)(rest / 20d);
        return level + 1;
    }

    /// <summary>
    /// Reports a count of 1; unlike ReportMegabytes, failures from the engine call are not wrapped.
    /// </summary>
    internal static void ReportDefault()
    {
        PerformanceCounters counters = PerformanceCounters.GetInstance();
        if (HostInfo.GetMode() != 0)
        {
            object[] args = new object[3];
            args[0] = counters;
            args[1] = 1L;
            args[2] = true;
            ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "JA]:A`PfgV", args);
        }
    }
}
