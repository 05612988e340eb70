/*
 * Reports the size of an input stream or file to the shared MemoryMonitor in megabytes, and for
 * streams also a chunk count derived from that size. Any exception is caught and passed to
 * CommonHelpers.IgnoreMessage, so reporting never interrupts the caller.
 */
using System.IO;

internal sealed class MemoryUsageTracker
{
    internal static void LogStreamMemory(Stream inputStream)
    {
        try
        {
            if (inputStream != null)
            {
                var sizeInMegabytes = (decimal)inputStream.Length / 1048576m;
                MemoryMonitor.GetInstance().SetDecimal(sizeInMegabytes);

                var chunkCount = ComputeChunkCount(inputStream.Length);
                if (chunkCount > 0)
                {
                    MemoryMonitor.GetInstance().SetLong(chunkCount);
                }
            }
        }
        catch (System.Exception ex)
        {
            CommonHelpers.IgnoreMessage("DEB0021: " + ex.Message);
        }
    }

    internal static int ComputeChunkCount(long MaxSize)
    {
        // Converts to whole megabytes by integer division, subtracts 20, clamps at zero, then
        // divides by 20 and floors. For example, 105 MB gives 85 and then 4, while anything up to
        // 39 MB gives 0.
        var maxSize1 = MaxSize / 1024L / 1024L;
        maxSize1 -= 20;
        if (maxSize1 < 0) maxSize1 = 0;

        maxSize1 = (int)System.Math.Floor(maxSize1 / 20.0);
        return (int)maxSize1;
    }

    internal static void LogFileMemory(string inputFilePath)
    {
        try
        {
            if (File.Exists(inputFilePath))
            {
                var sizeInMegabytes = (decimal)new FileInfo(inputFilePath).Length / 1048576m;
                MemoryMonitor.GetInstance().SetDecimal(sizeInMegabytes);
            }
        }
        catch (System.Exception ex)
        {
            var s = "DEB0021: " + ex.Message;
            CommonHelpers.IgnoreMessage(s);
        }
    }
}
