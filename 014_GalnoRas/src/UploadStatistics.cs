/*
 * Keeps process-wide usage totals in a single shared instance: a byte count as a long and a credit
 * count as a decimal, each guarded by its own lock. Both recording methods do nothing when
 * LicenseValidator.CreateGuardState() is 0. Otherwise they add to their total and, when
 * uploadUnits is true, may start LicenseValidator.Refresh on a new thread and stamp the time. The
 * Take methods read a total and reset it to zero under the same lock, and those resets are the
 * only place totals fall.
 */
using System;
using System.Threading;


#nullable enable
internal sealed class UploadStatistics
{
	/// <summary>
	/// Measured in DateTime ticks of 100 ns, so 50,000,000 ticks is 5 seconds.
	/// </summary>
	private const long MIN_UPLOAD_TIME_INTERVAL = 50000000L;

	/// <summary>
	/// 432,000,000,000 ticks is 43,200 seconds, which is 12 hours.
	/// </summary>
	private const long MAX_UPLOAD_TIME_INTERNAL = 432000000000L;

	private const int THRESHHOLD_CREDIT = 30;

	private const decimal THRESHHOLD_COUNT = 100m;

	/// <summary>
	/// 864,000,000,000 ticks is 86,400 seconds, which is 24 hours.
	/// </summary>
	internal const long MAX_UPLOAD_FAIL_RESET_TIME_INTERVAL = 864000000000L;

	internal const int MAX_UPLOAD_FAIL_RESET_NUMBER = 10;

	internal const long MAX_SERVER_INTERNAL_ERROR_TIME_INTERVAL = 864000000000L;

	/// <summary>
	/// Each counter is a one-element array so that it can be updated in place under its lock.
	/// </summary>
	private decimal[] mTotalUnitNo = new decimal[1];

	private long[] mTotalUnitCredit = new long[1];

	private readonly object totalUnitCreditLock = new object();

	private readonly object totalUnitNoLock = new object();

	/// <summary>
	/// This starts at 0, so the first call that checks the time sees a gap far above 12 hours and
	/// always starts a refresh.
	/// </summary>
	private long[] lastUploadTime = new long[1];

	private readonly object lastUploadTimeLock = new object();

	internal long[] lastUploadTicksHolder = new long[1] { -1L };

	internal int[] failCount = new int[1];

	internal readonly object failLock = new object();

	internal long[] lastServerErrorTicks = new long[1] { -1L };

	internal readonly object serverErrorLock = new object();

	private UploadStatistics()
	{
	}

	private static readonly UploadStatistics instance = new UploadStatistics();

	public static UploadStatistics GetInstance()
	{
		return instance;
	}

	private long GetLastUploadTime()
	{
		long result = 0L;

		lock (lastUploadTimeLock)
		{
			result = lastUploadTime[0];
		}

		return result;
	}

	private void SetLastUploadTime(long time)
	{
		lock (lastUploadTimeLock)
		{
			lastUploadTime[0] = time;
		}
	}

	internal void AddCredits(double credit)
	{
		// A NaN, infinite or out-of-range double makes the decimal conversion throw
		// OverflowException.
		this.RecordCredits((decimal)credit, true);
	}

	internal void AddBytes(long credit)
	{
		this.RecordUpload(credit, true);
	}

	internal void RecordUpload(long credit, bool uploadUnits)
	{
		if ((int)LicenseValidator.CreateGuardState() == 0)
		{
			return;
		}

		long num = 0L;
		lock (totalUnitCreditLock)
		{
			mTotalUnitCredit[0] += credit;
			// The total is captured inside the lock so the threshold test below uses the value
			// that includes this call's bytes.
			num = mTotalUnitCredit[0];
		}

		if (!uploadUnits)
		{
			return;
		}

		bool flag = false;
		long num2 = DateTime.Now.Ticks - GetLastUploadTime();
		// For example, 10 seconds after the last refresh a total of 31 triggers a refresh while 30
		// does not. After 13 hours any total triggers one.
		if (num2 > 432000000000L || (num2 > 50000000 && num > 30))
		{
			flag = true;
		}

		if (flag)
		{
			new Thread(LicenseValidator.GetInstance().Refresh).Start();
			// Refreshing does not reset the total, so after 5 seconds a total still above 30
			// triggers again until TakeBytes clears it.
			this.SetLastUploadTime(DateTime.Now.Ticks);
		}
	}

	internal void RecordCredits(decimal unit, bool uploadUnits)
	{
		if ((int)LicenseValidator.CreateGuardState() == 0)
		{
			return;
		}

		decimal num = default(decimal);
		lock (totalUnitNoLock)
		{
			mTotalUnitNo[0] += unit;
			num = mTotalUnitNo[0];
		}

		if (!uploadUnits)
		{
			return;
		}

		bool flag = false;
		long num2 = DateTime.Now.Ticks - GetLastUploadTime();
		// This follows the same rule as the byte path but with a decimal threshold above 100. It
		// shares the same last-refresh time, so a refresh from either path delays the other.
		if (num2 > 432000000000L || (num2 > 50000000 && num > 100m))
		{
			flag = true;
		}

		if (flag)
		{
			new Thread(LicenseValidator.GetInstance().Refresh).Start();
			this.SetLastUploadTime(DateTime.Now.Ticks);
		}
	}

	internal decimal TakeCredits()
	{
		decimal result = default(decimal);
		lock (totalUnitNoLock)
		{
			result = mTotalUnitNo[0];
			// The read and the reset share one lock, so credits added concurrently land either in
			// this result or in the next total, never in both.
			mTotalUnitNo[0] = default(decimal);
		}

		return result;
	}

	internal long TakeBytes()
	{
		long result = 0L;
		lock (totalUnitCreditLock)
		{
			result = mTotalUnitCredit[0];
			mTotalUnitCredit[0] = 0L;
		}

		return result;
	}
}
