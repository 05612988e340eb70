/*
 * Converts byte counts to mebibytes and logs each value with the MetricsRegistry singleton. Most
 * entry points also turn the size into a chunk count through GetChunkCount and pass it, with the
 * registry, to a call made through ResourceLoader7. ReportFileSize only logs the size.
 */
using System;

internal sealed class SizeReporter
{
    internal static void ReportStreamSize(System.IO.Stream stream)
    {
        try
        {
            if (stream != null)
            {
                // Dividing by 1048576 gives mebibytes; for example, 52428800 bytes gives 50.0.
                double doubleSize = (double)stream.Length / 1048576.0;
                MetricsRegistry.GetInstance().LogValue(doubleSize);
                int num = GetChunkCount(doubleSize);
                if (num > 0)
                {
                    MetricsRegistry registry = MetricsRegistry.GetInstance();
                    ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnie(ResourceLoader7.dzdk(), "L1tC<Ci+'K", new object[] { registry, (long)num });
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure, including one from logging or the ResourceLoader7 call, is rethrown as
            // a plain Exception whose message is a decoded prefix plus the original message. Only
            // the message is carried over.
            throw new Exception(StringDecoder2.GetString(1580478251) + ex.Message);
        }
    }

    /// <summary>
    /// The argument is a size in mebibytes, whatever its name says. Below 40 the result is 1, from
    /// 40 up to 60 it is 2, and each further 20 adds one, so the result is never below 1. For
    /// example, 45 becomes 25, which divided by 20 and truncated gives 1, plus 1 gives 2.
    /// </summary>
    internal static int GetChunkCount(double numOfBytes)
    {
        numOfBytes -= 20.0;
        if (numOfBytes < 0.0)
        {
            numOfBytes = 0.0;
        }

        int num = (int)(numOfBytes / 20.0);
        num++;
        return num;
    }

    internal static void ReportFileSize(string path)
    {
        try
        {
            if (System.IO.File.Exists(path))
            {
                double doubleSize = (double)new System.IO.FileInfo(path).Length / 1048576.0;
                MetricsRegistry.GetInstance().LogValue(doubleSize);
            }
        }
        catch (Exception ex)
        {
            throw new Exception(StringDecoder2.GetString(1580478251) + ex.Message);
        }
    }

    /// <summary>
    /// There is no try/catch here, so failures propagate unchanged, unlike in the stream and file
    /// methods.
    /// </summary>
    internal static void ReportSize(long byteSize)
    {
        double num = (double)byteSize / 1048576.0;
        MetricsRegistry.GetInstance().LogValue(num);
        int num2 = GetChunkCount(num);
        MetricsRegistry registry = MetricsRegistry.GetInstance();
        ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnie(ResourceLoader7.dzdk(), "L1tC<Ci+'K", new object[] { registry, (long)num2 });
    }

    internal static void ReportSizeAtLeast(long byteSize, int addedBytes)
    {
        double num = (double)byteSize / 1048576.0;
        MetricsRegistry.GetInstance().LogValue(num);
        int num2 = GetChunkCount(num);
        // addedBytes acts as a minimum chunk count. For example, 10 MiB gives 1 chunk, so an
        // addedBytes of 3 reports 3.
        num2 = Math.Max(num2, addedBytes);
        MetricsRegistry registry = MetricsRegistry.GetInstance();
        ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnie(ResourceLoader7.dzdk(), "L1tC<Ci+'K", new object[] { registry, (long)num2 });
    }
}
