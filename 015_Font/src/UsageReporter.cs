/*
 * Reports usage amounts through an Invoke call on ResourceLoader2's context, and maps a megabyte
 * figure to a tier 20 megabytes wide.
 */
using System;

internal sealed class UsageReporter
{
    internal static void
    ReportMegabytes(
        long bytes
    )
    {
        double megabytes;
        UsageMonitor monitor;
        // Zero bytes report nothing. Otherwise bytes are divided by 1048576, so 5242880 bytes
        // report 5.0, and the report is sent only when UsageTracker.CheckState returns non-zero.
        // Any failure is rethrown as a plain Exception that carries only the original message
        // after a fixed prefix.
        if (bytes == 0)
            return;
        try {
            megabytes = bytes / 1048576.0d;
            monitor = UsageMonitor.GetInstance();
            decimal amount = (decimal)megabytes;
            if (UsageTracker.CheckState() != 0) {
                object[] invokeParams = new object[] { monitor, amount, true };
                ResourceLoader2.GetContext().Invoke(
                    ResourceLoader2.GetResourceStream(),
                    "",
                    invokeParams);
            }
        } catch (Exception error) {
            throw new Exception(
                StringDecoder.GetString(
                    1905138405)
                    +
                    error.Message);
        }
    }

    internal static int
    CalculateTier(
        double megabytes
    )
    {
        double
        remaining = megabytes;

        // Up to the first 20 megabytes give tier 1, and each further full 20 adds one: 45 gives
        // (45 − 20) / 20 = 1.25, truncated to 1, plus 1 for tier 2.
        remaining -= 20.0d;
        if (remaining < 0.0d)
            remaining = 0.0d;

        return (int)(remaining / 20.0d) + 1;
    }

    internal static void
    ReportDefault(
    )
    {
        UsageMonitor monitor = UsageMonitor.GetInstance();
        // Reports a count of one the same way, without wrapping exceptions.
        long count = 1;
        if (UsageTracker.CheckState() != 0) {
            object[] invokeParams = new object[] { monitor, count, true };
            ResourceLoader2.GetContext().Invoke(ResourceLoader2.GetResourceStream(), "", invokeParams);
        }
    }

}
