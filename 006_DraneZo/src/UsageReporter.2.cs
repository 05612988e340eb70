using System;

internal sealed class UsageReporter
{
    internal static void ReportStreamUsage(global::System.IO.Stream stream)
    {
        try
        {
            if (stream != null)
            {
                // Length throws on streams that cannot seek, which ends in the catch below.
                double megabytes = stream.Length / 1048576.0;
                MetricsCollector.GetInstance().LogDouble(megabytes);
                int chunks = CountChunks(megabytes);
                if (chunks > 0)
                {
                    MetricsCollector collector = MetricsCollector.GetInstance();
                    long count = chunks;
                    global::System.Object[] args = new object[] { collector, count };
                    ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), "4MeqP`Pff^", args);
                }
            }
        }
        catch (global::System.Exception ex)
        {
            // Only the caught exception's message is carried over.
            throw new global::System.Exception(StringTable5.Lookup(-844791402) + ex.Message);
        }
    }

    /// <summary>
    /// One unit covers the first 20 MB or less, and each further full 20 MB adds one, so the result
    /// is never below 1. For 45 MB, 25/20 truncates to 1, plus 1 gives 2.
    /// </summary>
    internal static int CountChunks(double megabytes)
    {
        double remaining = megabytes;
        remaining -= 20d;
        if (remaining < 0d)
            remaining = 0d;
        return (int)(remaining / 20d) + 1;
    }

    internal static void ReportFileUsage(global::System.String path)
    {
        try
        {
            // A missing file records nothing, and this path never counts units.
            if (global::System.IO.File.Exists(path))
            {
                double megabytes = new global::System.IO.FileInfo(path).Length / 1048576.0;
                MetricsCollector.GetInstance().LogDouble(megabytes);
            }
        }
        catch (global::System.Exception ex)
        {
            throw new global::System.Exception(StringTable5.Lookup(-844791402) + ex.Message);
        }
    }

    internal static void ReportSize(long size)
    {
        double megabytes = size / 1048576.0;
        MetricsCollector.GetInstance().LogDouble(megabytes);
        int chunks = CountChunks(megabytes);
        MetricsCollector collector = MetricsCollector.GetInstance();
        long count = chunks;
        global::System.Object[] args = new object[] { collector, count };
        ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), "4MeqP`Pff^", args);
    }

    internal static void ReportSizeWithMinimum(long size, int minimum)
    {
        double megabytes = size / 1048576.0;
        MetricsCollector.GetInstance().LogDouble(megabytes);
        int chunks = CountChunks(megabytes);
        MetricsCollector collector = MetricsCollector.GetInstance();
        // A minimum can only raise the count: 10 MB with minimum 3 reports 3.
        long count = global::System.Math.Max(chunks, minimum);
        global::System.Object[] args = new object[] { collector, count };
        ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), "4MeqP`Pff^", args);
    }
}
