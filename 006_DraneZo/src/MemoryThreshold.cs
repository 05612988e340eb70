using System.Diagnostics;

internal sealed class MemoryThreshold
{
	private static MemoryThreshold instance;

	private int thresholdMb;

	/// <summary>
	/// A shared instance with a default threshold of 210 MB. Changing it affects every caller.
	/// </summary>
	static MemoryThreshold()
	{
		MemoryThreshold threshold = new MemoryThreshold();
		threshold.SetThresholdMb(210);
		instance = threshold;
	}

	public static MemoryThreshold GetInstance()
	{
		return instance;
	}

	internal int GetThresholdMb()
	{
		return thresholdMb;
	}

	internal void SetThresholdMb(int value)
	{
		thresholdMb = value;
	}

	internal bool IsBelowThreshold(long bytes)
	{
		// 220200960 bytes is exactly 210.0 MB, so it is not below the default threshold.
		float megabytes = bytes / 1024f / 1024f;
		return megabytes < GetThresholdMb();
	}

	private bool TryReadCounter(out float value)
	{
		value = 0f;
		// Any counter failure is swallowed and value stays 0. The counter is closed even when
		// NextValue throws.
		try
		{
			PerformanceCounter counter = new PerformanceCounter(StringTable5.Lookup(-844121820), StringTable5.Lookup(-844121801));
			try
			{
				value = counter.NextValue();
			}
			finally
			{
				counter.Close();
			}
		}
		catch
		{
		}
		return false;
	}
}
