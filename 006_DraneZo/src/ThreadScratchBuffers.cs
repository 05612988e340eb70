using System.Collections.Generic;
using System.Threading;

internal sealed class ThreadScratchBuffers
{
	/// <summary>
	/// Each thread gets its own instance, so the buffers are never shared across threads.
	/// </summary>
	private static readonly ThreadLocal<ThreadScratchBuffers> current = new ThreadLocal<ThreadScratchBuffers>(() => new ThreadScratchBuffers());

	private List<string> stringList;

	private string[] stringArray;
	
	internal List<string> GetStringList()
	{
		if (stringList == null)
		{
			stringList = new List<string>();
		}
		return stringList;
	}

	internal string[] GetStringArray()
	{
		if (stringArray == null)
		{
			// The array holds one slot and is reused on later calls.
			stringArray = new string[1];
		}
		return stringArray;
	}

	internal static ThreadScratchBuffers GetCurrent()
	{
		return current.Value;
	}
}
