/// <summary>
/// Single shared instance that holds a memory limit in megabytes, set to 210 at startup.
/// IsBelowLimit converts a byte count to megabytes and compares it with the limit.
/// </summary>
internal sealed class MemoryMonitor
{
	private static MemoryMonitor instance;

	private int memoryLimit;

	static MemoryMonitor()
	{
		MemoryMonitor memoryMonitor = new MemoryMonitor();
		memoryMonitor.SetMemoryLimit(210);
		instance = memoryMonitor;
	}

	public static MemoryMonitor Instance()
	{
		return instance;
	}

	internal int GetMemoryLimit()
	{
		return memoryLimit;
	}

	internal void SetMemoryLimit(int value)
	{
		memoryLimit = value;
	}

	internal bool IsBelowLimit(long desiredSize)
	{
		long num = desiredSize;
		// The test is strict: 220,200,960 bytes is exactly 210 MB and returns false.
		float num2 = (float)num / 1024f / 1024f;
		if (num2 < (float)GetMemoryLimit())
		{
			return true;
		}

		return false;
	}
}
