/*
 * Pushes the context's event count, this process's private memory size and a limit. The limit is
 * the fixed constant unless usage has reached it.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class MemoryLimitCheck : MediumRuleSet
{
	private bool initialized = false;

	public MemoryLimitCheck()
	{
		if (!initialized)
		{
			initialized = true;
		}
	}

	public MemoryLimitCheck(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581232610);
	}

	public override bool Process(ExecutionContext context)
	{
		System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess();
		long maxMem = 3078000000L;
		LongValue limit = new LongValue(maxMem);
		long memAft = process.PrivateMemorySize64;
		LongValue used = new LongValue(memAft);
		context.Push(new IntegerValue6(context.GetEventCount()));
		context.Push(used);
		// For example, usage of 3,100,000,000 makes the pushed limit 6,178,000,000, so the limit
		// stays above current usage.
		if (memAft >= maxMem)
		{
			limit = new LongValue(memAft + 3078000000L);
		}
		context.Push(limit);
		return true;
	}
}
