/*
 * Process-wide singleton of usage counters. Each counter lives in a one-element array with its own
 * lock object, and the Take methods read a total and reset it to zero in one locked step.
 * StartSampling launches a thread running UsageTracker's ReportUsage and records the start time in
 * ticks.
 */
using System;
using System.Threading;

internal sealed class UsageMonitor
{
	internal decimal[] DecimalTotal = new decimal[1];
	internal long[] LongTotal = new long[1];
	internal readonly object LongTotalLock = new object();
	internal readonly object DecimalTotalLock = new object();
	private long[] m_lastTicks = new long[1];
	private readonly object m_lastTicksLock = new object();
	internal long[] MinLatency = new long[1];
	internal int[] SampleCount = new int[1];
	internal readonly object SampleLock = new object();
	internal long[] MaxLatency = new long[1];
	internal readonly object LatencyLock = new object();

	private UsageMonitor()
	{
		MinLatency[0] = -1L;
		SampleCount[0] = 0;
		MaxLatency[0] = -1L;
	}

	private static readonly UsageMonitor m_instance = new UsageMonitor();

	private const decimal PercentFactor = 100m;

	public static UsageMonitor GetInstance()
	{
		return m_instance;
	}

	internal long GetLastTicks()
	{
		long ticks = 0L;
		lock (m_lastTicksLock)
		{
			ticks = m_lastTicks[0];
		}
		return ticks;
	}

	internal void SetLastTicks(long ticks)
	{
		lock (m_lastTicksLock)
		{
			m_lastTicks[0] = ticks;
		}
	}

	internal void StartSampling()
	{
		Thread thread = new Thread(new ThreadStart(UsageTracker.GetInstance().ReportUsage));
		thread.Start();
		DateTime now = DateTime.Now;
		// The tick stamp is stored after the thread starts, so the thread may already be running
		// before it is set.
		SetLastTicks(now.Ticks);
	}

	internal decimal TakeDecimalTotal()
	{
		decimal total = default(decimal);
		lock (DecimalTotalLock)
		{
			total = DecimalTotal[0];
			DecimalTotal[0] = default(decimal);
		}
		return total;
	}

	internal long TakeLongTotal()
	{
		long total = 0L;
		lock (LongTotalLock)
		{
			total = LongTotal[0];
			LongTotal[0] = 0L;
		}
		return total;
	}
}
