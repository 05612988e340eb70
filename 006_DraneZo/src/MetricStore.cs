using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

/// <summary>
/// Numeric buffer whose reads drain it: GetDecimal and GetLong return the stored value and reset it
/// to zero under a lock, so each amount is reported once.
/// </summary>
internal sealed class MetricStore : INumericBuffer
{
	private static readonly INumericBuffer instance;

	private decimal[] decimalValues;

	private SharedArray<long> longValues;

	private readonly object longLock;

	private readonly object decimalLock;

	private SharedArray<long> longCounts;

	private readonly object countLock;

	private const decimal PercentScale = 100m;

	private SharedArray<long> pendingLongs;

	private SharedArray<long> pendingCounts;

	private SharedArray<int> intValues;

	private object boxedValue;

	private object state;

	[SpecialName]
	public long[] GetLongTotals()
	{
		return (long[])ResourceHost.GetInvoker().InvokeWithResult(ResourceHost.GetResourceStream(), "RYm)`Mi*?#", new object[1] { this });
	}

	private void SetLongTotals(long[] value)
	{
		ResourceHost.GetInvoker().Invoke(ResourceHost.GetResourceStream(), "Nf&gTMi*?$", new object[2] { this, value });
	}

	[SpecialName]
	public long[] GetLongCounts()
	{
		return (long[])ResourceHost.GetInvoker().InvokeWithResult(ResourceHost.GetResourceStream(), "%uQ@*Mi*?#", new object[1] { this });
	}

	private void SetLongCounts(long[] value)
	{
		ResourceHost.GetInvoker().Invoke(ResourceHost.GetResourceStream(), "d>EpBMi*?$", new object[2] { this, value });
	}

	[SpecialName]
	public int[] GetIntValues()
	{
		return (int[])ResourceHost.GetInvoker().InvokeWithResult(ResourceHost.GetResourceStream(), "-]3nBMi*?%", new object[1] { this });
	}

	private void SetIntValues(int[] value)
	{
		ResourceHost.GetInvoker().Invoke(ResourceHost.GetResourceStream(), "VM^@lMi*>k", new object[2] { this, value });
	}

	[SpecialName]
	public object GetBoxedValue()
	{
		return ResourceHost.GetInvoker().InvokeWithResult(ResourceHost.GetResourceStream(), "-AmeAMi*>k", new object[1] { this });
	}

	private void SetBoxedValue(object value)
	{
		ResourceHost.GetInvoker().Invoke(ResourceHost.GetResourceStream(), "_hsG4Mi*>l", new object[2] { this, value });
	}

	[SpecialName]
	public object GetState()
	{
		return ResourceHost.GetInvoker().InvokeWithResult(ResourceHost.GetResourceStream(), "K8PYIMi*>l", new object[1] { this });
	}

	private void SetState(object value)
	{
		ResourceHost.GetInvoker().Invoke(ResourceHost.GetResourceStream(), ")N'N5Mi*>l", new object[2] { this, value });
	}

	private long GetLastLong()
	{
		return (long)ResourceHost.GetInvoker().InvokeWithResult(ResourceHost.GetResourceStream(), "LPh(MMi*>m", new object[1] { this });
	}

	private void SetLastLong(long value)
	{
		ResourceHost.GetInvoker().Invoke(ResourceHost.GetResourceStream(), "KSkbJMi*>n", new object[2] { this, value });
	}

	public void SetDecimal(decimal value)
	{
		ResourceHost.GetInvoker().Invoke(ResourceHost.GetResourceStream(), "\\;H9)Mi*>p", new object[2] { this, value });
	}

	public void SetLong(long value)
	{
		ResourceHost.GetInvoker().Invoke(ResourceHost.GetResourceStream(), "(lF<3Mi*>o", new object[2] { this, value });
	}

	public void SetLongChecked(long value, bool check)
	{
		ResourceHost.GetInvoker().Invoke(ResourceHost.GetResourceStream(), "+,Z&:Mi*>q", new object[3] { this, value, check });
	}

	public void SetDecimalChecked(decimal value, bool check)
	{
		ResourceHost.GetInvoker().Invoke(ResourceHost.GetResourceStream(), "UPb%iMi*?/", new object[3] { this, value, check });
	}

	public decimal GetDecimal()
	{
		decimal num = default(decimal);
		// With the lockTaken form, Exit runs only if Enter actually acquired the lock.
		bool lockTaken = false;
		try
		{
			Monitor.Enter(decimalLock, ref lockTaken);
			num = decimalValues[0];
			// Clearing inside the same lock as the read means two concurrent callers never both
			// get the value. Example: stored 12.5, first call returns 12.5, second returns 0.
			decimalValues[0] = default(decimal);
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(decimalLock);
			}
		}
		return num;
	}

	public long GetLong()
	{
		object obj = longLock;
		// Enter sits outside the try, so if it throws, the finally never runs and Exit is not
		// called on a lock that is not held.
		Monitor.Enter(obj);
		try
		{
			// Only slot 0 is read and cleared.
			long num = longValues.GetItems()[0];
			longValues.GetItems()[0] = 0L;
			return num;
		}
		finally
		{
			Monitor.Exit(obj);
		}
	}

	/// <summary>
	/// The fields go through an object array. The finally writes the array back even when the call
	/// throws, so each field keeps whatever was stored by then.
	/// </summary>
	private static void InitializeFields(ref decimal[] decimalValues, ref SharedArray<long> longValues, ref object longLock, ref object decimalLock, ref SharedArray<long> longCounts, ref object countLock)
	{
		object[] array = new object[6] { decimalValues, longValues, longLock, decimalLock, longCounts, countLock };
		Invoker invoker = ResourceHost.GetInvoker();
		Stream stream = ResourceHost.GetResourceStream();
		try
		{
			invoker.Invoke(stream, "NJ`^SMi*>t", array);
		}
		finally
		{
			decimalValues = (decimal[])array[0];
			longValues = (SharedArray<long>)array[1];
			longLock = (object)array[2];
			decimalLock = (object)array[3];
			longCounts = (SharedArray<long>)array[4];
			countLock = (object)array[5];
		}
	}

	private void Initialize()
	{
		ResourceHost.GetInvoker().Invoke(ResourceHost.GetResourceStream(), "jbf%VMi*>u", new object[1] { this });
	}

	private MetricStore()
	{
		// Fields, including both locks, are assigned before Initialize runs.
		InitializeFields(ref decimalValues, ref longValues, ref longLock, ref decimalLock, ref longCounts, ref countLock);
		Initialize();
	}

	static MetricStore()
	{
		ResourceHost.GetInvoker().Invoke(ResourceHost.GetResourceStream(), "a,5k8Mi*?\"", null);
	}

	/// <summary>
	/// The constructor is private, so instances come only from Create.
	/// </summary>
	public static INumericBuffer Create()
	{
		return (INumericBuffer)ResourceHost.GetInvoker().InvokeWithResult(ResourceHost.GetResourceStream(), "!K)kqMi*?\"", null);
	}
}
