/*
 * Turns stream, file or raw sizes into megabytes and logs each one to the shared
 * DecimalCounterState instance. Except for files, it then passes that state and a block count to a
 * script run by ScriptHost3's engine. Failures in the stream and file paths are rethrown as plain
 * Exceptions carrying a table message, so the original exception type is lost.
 */
using System;
using System.IO;

internal sealed class UsageReporter2
{
	internal static void TrackStream(Stream stream)
	{
		try
		{
			if (stream != null)
			{
				double num = (double)stream.Length / 1048576.0;
				DecimalCounterState.GetInstance().LogDouble(num);
				int blocks = CountBlocks(num);
				if (blocks > 0)
				{
					DecimalCounterState state = DecimalCounterState.GetInstance();
					long count = blocks;
					object[] args = new object[2];
					args[0] = state;
					args[1] = count;
					ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "EPTK/`PfeK", args);
				}
			}
		}
		catch (Exception ex)
		{
			throw new Exception(StringTable5.Lookup(-844791402) + ex.Message);
		}
	}

	internal static int CountBlocks(double sizeInMegabytes)
	{
		// The first 20 MB counts as one block and each further full 20 MB adds one. So 45 MB gives
		// 25/20 = 1 plus 1, which is 2, and any size up to 20 MB gives 1.
		double value = sizeInMegabytes;
		value -= 20.0;
		if (value < 0.0)
		{
			value = 0.0;
		}
		return (int)(value / 20.0) + 1;
	}

	internal static void TrackFile(string path)
	{
		try
		{
			if (File.Exists(path))
			{
				double num = (double)new FileInfo(path).Length / 1048576.0;
				DecimalCounterState.GetInstance().LogDouble(num);
			}
		}
		catch (Exception ex)
		{
			throw new Exception(StringTable5.Lookup(-844791402) + ex.Message);
		}
	}

	internal static void ReportSize(long size)
	{
		double num = (double)size / 1048576.0;
		DecimalCounterState.GetInstance().LogDouble(num);
		int blocks = CountBlocks(num);
		DecimalCounterState state = DecimalCounterState.GetInstance();
		long count = blocks;
		object[] args = new object[2];
		args[0] = state;
		args[1] = count;
		ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "EPTK/`PfeK", args);
	}

	internal static void ReportSizeWithMinimum(long size, int minimum)
	{
		double num = (double)size / 1048576.0;
		DecimalCounterState.GetInstance().LogDouble(num);
		int blocks = CountBlocks(num);
		DecimalCounterState state = DecimalCounterState.GetInstance();
		// The minimum raises the count: one block with a minimum of 3 reports 3.
		long count = Math.Max(blocks, minimum);
		object[] args = new object[2];
		args[0] = state;
		args[1] = count;
		ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "EPTK/`PfeK", args);
	}
}
