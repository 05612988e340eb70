using System;
using System.Threading;

/// <summary>
/// Collects usage totals and starts a usage report when enough was collected
/// </summary>
internal sealed class UsageTracker
{
	/// <summary>
	/// decimal total above which a report is started
	/// </summary>
	private const decimal DecimalThreshold = 100m;

	/// <summary>
	/// Single shared instance; every total and timestamp is process-wide.
	/// </summary>
	private static readonly UsageTracker instance = new UsageTracker();
	
	/// <summary>
	/// total decimal usage
	/// </summary>
	private decimal[] decimalTotals = new decimal[1];

	/// <summary>
	/// total long usage
	/// </summary>
	private long[] longTotals = new long[1];

	/// <summary>
	/// synchronizes the long total
	/// </summary>
	private readonly object longLock = new object();
	
	/// <summary>
	/// synchronizes the decimal total
	/// </summary>
	private readonly object decimalLock = new object();

	/// <summary>
	/// time of the last started report
	/// </summary>
	private long[] lastReportTicks = new long[1];
	
	/// <summary>
	/// synchronizes the last report time
	/// </summary>
	private readonly object lastReportLock = new object();

	/// <summary>
	/// These one-element arrays are shared state read by other classes under slotLock and nextLock.
	/// The value -1 means not yet set.
	/// </summary>
	internal long[] lastSentTicks = new long[1];

	internal int[] countSlots = new int[1];

	/// <summary>
	/// synchronized
	/// </summary>
	internal readonly object slotLock = new object();

	internal long[] nextCheckTicks = new long[1];

	/// <summary>
	/// synchronized
	/// </summary>
	internal readonly object nextLock = new object();


	/// <summary>
	/// Initializes a new instance of the <see cref="UsageTracker"/> class 
	/// </summary>
	private UsageTracker()
	{
		this.lastSentTicks[0] = -1;
		this.countSlots[0] = 0;
		this.nextCheckTicks[0] = -1;
	}

	/// <summary>
	/// get the shared instance
	/// </summary>
	public static UsageTracker Instance()
	{
		return UsageTracker.instance;
	}

	/// <summary>
	/// get the time of the last report
	/// </summary>
	private long GetLastReportTicks()
	{
		long lastGetTime = 0;
		bool locked = false;
		try
		{
			Monitor.Enter(this.lastReportLock, ref locked);
			lastGetTime = this.lastReportTicks[0];
		}
		finally
		{
			if (locked)
			{
				Monitor.Exit(this.lastReportLock);
			}
		}

		return lastGetTime;
	}

	/// <summary>
	/// store the time of the last report
	/// </summary>
	/// <param name="m"></param>
	private void SetLastReportTicks(long m)
	{
		bool locked = false;
		try
		{
			Monitor.Enter(this.lastReportLock, ref locked);
			this.lastReportTicks[0] = m;
		}
		finally
		{
			if (locked)
			{
				Monitor.Exit(this.lastReportLock);
			}
		}
	}

	/// <summary>
	/// add to the decimal total
	/// </summary>
	/// <param name="count">amount to add</param>
	internal void AddDoubleTotal(double count)
	{
		this.TrackDecimalUsage((decimal)count, true);
	}

	/// <summary>
	/// add to the long total
	/// </summary>
	internal void AddLongTotal(long count)
	{
		this.TrackLongUsage(count, true);
	}

	/// <summary>
	/// add to the long total and start a report when due
	/// </summary>
	/// <param name="count">usage count, could be 0 or negative</param>
	internal void TrackLongUsage(long count, bool updateTime)
	{
		// Totals are ignored entirely until activation, not buffered for later.
		if (!BalanceSync.IsActivated())
		{
			return;
		}

		long validateCount = 0;
		bool locked = false;
		try
		{
			Monitor.Enter(this.longLock, ref locked);
			this.longTotals[0] += count;
			validateCount = this.longTotals[0];
		}
		finally
		{
			if (locked)
			{
				Monitor.Exit(this.longLock);
			}
		}

		if (updateTime)
		{
			bool report = false;

			DateTime now = DateTime.Now;
			long passTime = now.Ticks - this.GetLastReportTicks();        // passed time

			// A report starts when more than 12 hours have passed, or when more than 5 seconds
			// have passed and the total is above 30. Because the last report time starts at 0, the
			// first tracked call always reports.
			if (passTime > TimeSpan.TicksPerHour * 12 ||
					(passTime > TimeSpan.TicksPerSecond * 5 && validateCount > 30))
			{
				report = true;
			}

			if (report)
			{
				// report the usage on a separate thread
				Thread reportThread = new Thread(new ThreadStart(BalanceSync.GetInstance().ReportUsage));
				reportThread.Start();

				// store the report time
				this.SetLastReportTicks(DateTime.Now.Ticks);
			}
		}
	}

	/// <summary>
	/// add to the decimal total and start a report when due
	/// </summary>
	/// <param name="count">amount to add</param>
	internal void TrackDecimalUsage(decimal count, bool updateTime)
	{
		if (!BalanceSync.IsActivated())
		{
			return;
		}

		// Same rules as the long total, with 100 as the threshold. A double that is out of the
		// decimal range throws in AddDoubleTotal.
		decimal validateCount = new decimal(0);
		bool locked = false;
		try
		{
			Monitor.Enter(this.decimalLock, ref locked);
			this.decimalTotals[0] += count;
			validateCount = this.decimalTotals[0];
		}
		finally
		{
			if (locked)
			{
				Monitor.Exit(this.decimalLock);
			}
		}

		if (updateTime)
		{
			bool report = false;

			DateTime now = DateTime.Now;
			long passTime = now.Ticks - this.GetLastReportTicks();        // passed time

			if (passTime > TimeSpan.TicksPerHour * 12 ||
					(passTime > TimeSpan.TicksPerSecond * 5 && validateCount > UsageTracker.DecimalThreshold))
			{
				report = true;
			}

			if (report)
			{
				// report the usage on a separate thread
				Thread reportThread = new Thread(new ThreadStart(BalanceSync.GetInstance().ReportUsage));
				reportThread.Start();

				// store the report time
				this.SetLastReportTicks(DateTime.Now.Ticks);
			}
		}
	}

	/// <summary>
	/// returns the decimal total and resets it
	/// </summary>
	internal decimal TakeDecimalTotal()
	{
		decimal result = new decimal(0);
		bool locked = false;
		try
		{
			Monitor.Enter(this.decimalLock, ref locked);
			result = this.decimalTotals[0];
			this.decimalTotals[0] = new decimal(0);
		}
		finally
		{
			if (locked)
			{
				Monitor.Exit(this.decimalLock);
			}
		}
		return result;
	}

	/// <summary>
	/// returns the long total and resets it
	/// </summary>
	/// <returns>the long total</returns>
	internal long TakeLongTotal()
	{
		long result = 0;
		bool locked = false;
		try
		{
			Monitor.Enter(this.longLock, ref locked);
			result = this.longTotals[0];
			this.longTotals[0] = 0;
		}
		finally
		{
			if (locked)
			{
				Monitor.Exit(this.longLock);
			}
		}
		return result;
	}
}
