/*
 * Converts a byte length to megabytes and passes it to Telemetry.gwdv().gwdy. All entry points but
 * ReportFileSize also derive a block count and hand it, with the telemetry object, to
 * ResourceHost.brxg().acbz under a fixed key. The stream and file variants wrap failures in a new
 * Exception whose text is a table string followed by the original message only.
 */
using System;
using System.IO;

internal sealed class MemoryReporter
{
    internal static void ReportStreamSize(Stream stream)
    {
        try
        {
            if (stream != null)
            {
                double sizeInMegabytes = stream.Length / (1024.0 * 1024.0);
                Telemetry.gwdv().gwdy(sizeInMegabytes);

                int blockCount = ComputeBlockCount(sizeInMegabytes);

                if (blockCount > 0)
                {
                    Telemetry telemetry = Telemetry.gwdv();
                    long count = blockCount;

                    ResourceHost.brxg().acbz(ResourceHost.brxe(), "29*VR_ns4o", new object[] { telemetry, count });
                }
            }
        }
        catch (Exception ex)
        {
            throw new Exception(StringTable2.GetString2(2122079316) + ex.Message);
        }
    }

    /// <summary>
    /// The first block covers up to 40 MB and each further block 20 MB: 10 MB gives 1, 39.9 gives
    /// 1, 40 gives 2 and 65 gives 3. Sizes under 20 clamp to 0 before the division, so the result
    /// is at least 1.
    /// </summary>
    internal static int ComputeBlockCount(double sizeInMegabytes)
    {
        double size = sizeInMegabytes;
        size -= 20;

        if (size < 0)
        {
            size = 0;
        }

        return ((int)(size / 20.0) + 1);
    }

    /// <summary>
    /// Records only the size; a missing path is skipped and no block count is sent.
    /// </summary>
    internal static void ReportFileSize(string path)
    {
        try
        {
            if (File.Exists(path))
            {
                double sizeInMegabytes = new FileInfo(path).Length / (1024.0 * 1024.0);
                Telemetry.gwdv().gwdy(sizeInMegabytes);
            }
        }
        catch (Exception ex)
        {
            throw new Exception(StringTable2.GetString2(2122079316) + ex.Message);
        }
    }

    /// <summary>
    /// No exception wrapping here; a negative length still yields 1 block through the clamp.
    /// </summary>
    internal static void ReportSize(long length)
    {
        double sizeInMegabytes = (length / (1024.0 * 1024.0));
        Telemetry.gwdv().gwdy(sizeInMegabytes);
        int blockCount = ComputeBlockCount(sizeInMegabytes);
        Telemetry telemetry = Telemetry.gwdv();

        long count = blockCount;

        ResourceHost.brxg().acbz(ResourceHost.brxe(), "29*VR_ns4o", new object[] { telemetry, count });
    }

    internal static void ReportSize(long length, int minimumBlocks)
    {
        double sizeInMegabytes = (length / (1024.0 * 1024.0));
        Telemetry.gwdv().gwdy(sizeInMegabytes);
        int blockCount = ComputeBlockCount(sizeInMegabytes);
        Telemetry telemetry = Telemetry.gwdv();
        // minimumBlocks raises the count, e.g. 10 MB with a minimum of 3 sends 3.
        long count = Math.Max(blockCount, minimumBlocks);

        ResourceHost.brxg().acbz(ResourceHost.brxe(), "29*VR_ns4o", new object[] { telemetry, count });
    }
}
