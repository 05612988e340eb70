/*
 * Reports data sizes in megabytes to the shared PerformanceCounters instance and, in most methods,
 * a size bucket from ComputeSizeBucket.
 */
using System;

internal sealed class SizeReporter2
{
	internal static void LogStreamSize(System.IO.Stream stream)
	{
		try
		{
			if ((stream != null))
			{
				double megabytes = (((stream.Length) / (1024.0 * 1024.0)));
				PerformanceCounters.GetInstance().ReportDouble(megabytes);
				int bucket = ComputeSizeBucket(stream.Length);
				if ((bucket > 0))
				{
					PerformanceCounters.GetInstance().fyxk((bucket));
				}
			}
		}
		catch (Exception e)
		{
			// Any failure is rethrown as a plain Exception that carries only a prefix and the
			// original message.
			throw new Exception(StringDecoder2.GetString(1580478251) + e.Message);
		}
	}
	internal static int ComputeSizeBucket(double megabytes)
	{
		// Subtracts 20, clamps at 0, divides by 20 and adds 1, so the result is at least 1: 10
		// gives 1, 45 gives 2 and 60 gives 3.
		double size = megabytes;
		size -= 20.0;
		if ((size < 0.0))
		{
			size = 0.0;
		}
		int bucket = (((int)(size)) / 20);
		bucket = ((bucket + 1));
		return bucket;
	}
	internal static void LogFileSize(string path)
	{
		try
		{
			// A missing file reports nothing, and no bucket is reported here.
			if ((System.IO.File.Exists(path)))
			{
				double megabytes = (((new System.IO.FileInfo(path).Length) / (1024.0 * 1024.0)));
				PerformanceCounters.GetInstance().ReportDouble(megabytes);
			}
		}
		catch (Exception e)
		{
			throw new Exception(StringDecoder2.GetString(1580478251) + e.Message);
		}
	}
	internal static void LogSize(long length)
	{
		double megabytes = (length / 1048576.0);
		PerformanceCounters.GetInstance().ReportDouble(megabytes);
		int bucket = ComputeSizeBucket(megabytes);
		PerformanceCounters.GetInstance().fyxk((bucket));
	}
	internal static void LogSizeWithMinimum(long length, int minimum)
	{
		double megabytes = (length / 1048576.0);
		PerformanceCounters.GetInstance().ReportDouble(megabytes);
		int bucket = ComputeSizeBucket(megabytes);
		// minimum raises a smaller bucket, so bucket 1 with minimum 3 reports 3.
		PerformanceCounters.GetInstance().fyxk((System.Math.Max(bucket, minimum)));
	}
}
