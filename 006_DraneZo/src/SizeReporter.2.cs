/*
 * Converts byte sizes to megabytes and reports them through Profiler.cisl().ciso. Most paths also
 * report a chunk count through hkty. In the stream and path methods, failures are rethrown as a
 * plain Exception whose message is a resource string followed by the original message.
 */
using System;
using System.IO;

internal sealed class SizeReporter
{
    internal static void ReportStreamSize(Stream file)
    {
        try
        {
            if (file != null)
            {
                double num = file.Length / (1024.0 * 1024.0);
                Profiler.cisl().ciso(num);
                int num2 = ComputeChunkCount(num);
                if (num2 > 0)
                {
                    Profiler.cisl().hkty((long)num2);
                }
            }
        }
        catch (System.Exception ex)
        {
            throw new System.Exception(ResourceStrings.gjzz(1336680514) + ex.Message);
        }
    }

    internal static int ComputeChunkCount(double fileSizeMb)
    {
        // Sizes up to 20 MB clamp to 0 here. The first 40 MB give one chunk and each further full
        // 20 MB adds one: 65 MB gives (45/20 = 2) + 1 = 3.
        double num = fileSizeMb - 20.0;
        if (num < 0.0)
        {
            num = 0.0;
        }
        int num2 = (int)(num / 20.0);
        int result = num2 + 1;

        return result;
    }

    internal static void ReportFileSize(string pdfFilePath)
    {
        try
        {
            // A missing file reports nothing, and this path reports no chunk count.
            if (System.IO.File.Exists(pdfFilePath))
            {
                double num = new FileInfo(pdfFilePath).Length / (1024.0 * 1024.0);
                Profiler.cisl().ciso(num);
            }
        }
        catch (System.Exception ex)
        {
            throw new System.Exception(ResourceStrings.gjzz(1336680514) + ex.Message);
        }
    }

    internal static void ReportSize(long a)
    {
        double num = a / (1024.0 * 1024.0);
        Profiler.cisl().ciso(num);
        int num2 = ComputeChunkCount(num);
        Profiler.cisl().hkty((long)num2);
    }

    internal static void ReportSize(long fileSize, int data)
    {
        double num = fileSize / (1024.0 * 1024.0);
        Profiler.cisl().ciso(num);
        int num2 = ComputeChunkCount(num);
        // The larger of the computed count and data is reported: 65 MB with data 5 reports 5.
        Profiler.cisl().hkty((long)System.Math.Max(num2, data));
    }
}
