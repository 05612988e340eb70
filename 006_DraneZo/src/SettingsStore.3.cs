/*
 * Exposes a block of settings data: arrays of keys, values, indices, offsets and counts, plus
 * header, footer, marker and extra objects. Almost every accessor forwards to
 * `HostRuntime.GetInvoker()`, passing the resource stream, a string key and an argument array. The
 * object that comes back is cast to the declared return type, so a result of another type throws
 * InvalidCastException. TakeDecimal and GetInt64 are the only members with local logic. Each reads
 * and clears a single slot under its own lock. They rely on the constructor having set up those
 * arrays and lock objects first.
 */
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

internal sealed class SettingsStore : IDataBlock
{
	private static readonly IDataBlock defaultInstance;

	private decimal[] decimalValues;

	private Counter<long> int64Counter;

	private readonly object int64Lock;

	private readonly object decimalLock;

	private Counter<long> totalCounter;

	private readonly object totalLock;

	[DecimalConstant(0, 0, 0u, 0u, 100u)]
	private static readonly DecimalHolder hundred;

	private Counter<long> valuesCounter;

	private Counter<long> keysCounter;

	private Counter<int> indicesCounter;

	private object footer;

	private object marker;

	private Counter<long> offsetsCounter;

	private object header;

	private Counter<long> countsCounter;

	private object extra;

	/// <summary>
	/// InitializeFields must run before Initialize. It assigns the storage and lock fields, which
	/// Initialize and the lock-based readers then depend on.
	/// </summary>
	private SettingsStore()
	{
		InitializeFields(ref decimalValues, ref int64Counter, ref int64Lock, ref decimalLock, ref totalCounter, ref totalLock);
		Initialize();
	}

	/// <summary>
	/// Runs once, before the class is first used.
	/// </summary>
	static SettingsStore()
	{
		HostRuntime.GetInvoker().InvokeAction(HostRuntime.GetResourceStream(), "YaM#PR[][7", null);
	}

	public static IDataBlock CreateDefault()
	{
		return (IDataBlock)HostRuntime.GetInvoker().InvokeFunction(HostRuntime.GetResourceStream(), "lC\"05R[][7", null);
	}

	public long[] GetValues()
	{
		// Getters pass a one-element array holding the instance. Setters pass the instance and the
		// new value, and the two-argument overloads add the flag as a third element.
		return (long[])HostRuntime.GetInvoker().InvokeFunction(HostRuntime.GetResourceStream(), "AXT'ZR[][7", new object[1] { this });
	}

	private void SetValues(long[] a)
	{
		HostRuntime.GetInvoker().InvokeAction(HostRuntime.GetResourceStream(), "0:A?$R[][i", new object[2] { this, a });
	}

	public long[] GetKeys()
	{
		return (long[])HostRuntime.GetInvoker().InvokeFunction(HostRuntime.GetResourceStream(), "pmIYCR[][6", new object[1] { this });
	}

	private void SetKeys(long[] a)
	{
		HostRuntime.GetInvoker().InvokeAction(HostRuntime.GetResourceStream(), "OI;W0R[][h", new object[2] { this, a });
	}

	public int[] GetIndices()
	{
		return (int[])HostRuntime.GetInvoker().InvokeFunction(HostRuntime.GetResourceStream(), "PaS&4R[][j", new object[1] { this });
	}

	private void SetIndices(int[] a)
	{
		HostRuntime.GetInvoker().InvokeAction(HostRuntime.GetResourceStream(), "'q(S_R[][j", new object[2] { this, a });
	}

	public object GetFooter()
	{
		return HostRuntime.GetInvoker().InvokeFunction(HostRuntime.GetResourceStream(), "Q'n/5R[][m", new object[1] { this });
	}

	private void SetFooter(object a)
	{
		HostRuntime.GetInvoker().InvokeAction(HostRuntime.GetResourceStream(), "qO*kER[][l", new object[2] { this, a });
	}

	public object GetMarker()
	{
		return HostRuntime.GetInvoker().InvokeFunction(HostRuntime.GetResourceStream(), "n<of;R[][m", new object[1] { this });
	}

	private void SetMarker(object a)
	{
		HostRuntime.GetInvoker().InvokeAction(HostRuntime.GetResourceStream(), "1RXc(R[][l", new object[2] { this, a });
	}

	public long[] GetOffsets()
	{
		return (long[])HostRuntime.GetInvoker().InvokeFunction(HostRuntime.GetResourceStream(), ":RR`DR[][6", new object[1] { this });
	}

	private void SetOffsets(long[] a)
	{
		HostRuntime.GetInvoker().InvokeAction(HostRuntime.GetResourceStream(), "opM>@R[][h", new object[2] { this, a });
	}

	public object GetHeader()
	{
		return HostRuntime.GetInvoker().InvokeFunction(HostRuntime.GetResourceStream(), ":RR`DR[][m", new object[1] { this });
	}

	private void SetHeader(object a)
	{
		HostRuntime.GetInvoker().InvokeAction(HostRuntime.GetResourceStream(), "BUPB]R[][l", new object[2] { this, a });
	}

	public long[] GetCounts()
	{
		return (long[])HostRuntime.GetInvoker().InvokeFunction(HostRuntime.GetResourceStream(), "VO<sFR[][i", new object[1] { this });
	}

	private void SetCounts(long[] a)
	{
		HostRuntime.GetInvoker().InvokeAction(HostRuntime.GetResourceStream(), "<gfJKR[][h", new object[2] { this, a });
	}

	public object GetExtra()
	{
		return HostRuntime.GetInvoker().InvokeFunction(HostRuntime.GetResourceStream(), "ZC.5RR[][l", new object[1] { this });
	}

	private void SetExtra(object a)
	{
		HostRuntime.GetInvoker().InvokeAction(HostRuntime.GetResourceStream(), "WL99IR[][o", new object[2] { this, a });
	}

	private long GetTotal()
	{
		return (long)HostRuntime.GetInvoker().InvokeFunction(HostRuntime.GetResourceStream(), "316;-R[][o", new object[1] { this });
	}

	private void SetTotal(long a)
	{
		HostRuntime.GetInvoker().InvokeAction(HostRuntime.GetResourceStream(), "m[9T9R[][n", new object[2] { this, a });
	}

	public void SetDecimal(decimal a)
	{
		HostRuntime.GetInvoker().InvokeAction(HostRuntime.GetResourceStream(), "m[9T9R[][a", new object[2] { this, a });
	}

	public void SetInt64(long a)
	{
		HostRuntime.GetInvoker().InvokeAction(HostRuntime.GetResourceStream(), "[@*PUR[][a", new object[2] { this, a });
	}

	public void SetInt64(long a, bool b)
	{
		HostRuntime.GetInvoker().InvokeAction(HostRuntime.GetResourceStream(), "R[K\\:R[][`", new object[3] { this, a, b });
	}

	public void SetDecimal(decimal a, bool b)
	{
		HostRuntime.GetInvoker().InvokeAction(HostRuntime.GetResourceStream(), "a-iHgR[][b", new object[3] { this, a, b });
	}

	public decimal TakeDecimal()
	{
		// Reads the pending decimal and resets it to zero in one step under `decimalLock`. A
		// second call with no set in between therefore returns 0.
		decimal result = new decimal(0);
		object obj = decimalLock;
		bool lockTaken = false;
		try
		{
			// `lockTaken` ensures Monitor.Exit runs only if the lock was actually acquired, even
			// when Enter throws.
			Monitor.Enter(obj, ref lockTaken);
			result = decimalValues[0];
			decimalValues[0] = new decimal(0);
			return result;
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(obj);
			}
		}
	}

	public long GetInt64()
	{
		long result = 0L;
		// Same read-and-reset pattern as TakeDecimal for the 64-bit value, guarded by `int64Lock`.
		// GetArray is called separately for the read and for the reset.
		lock (int64Lock)
		{
			result = int64Counter.GetArray()[0];
			int64Counter.GetArray()[0] = 0L;
			return result;
		}
	}

	private static void InitializeFields(ref decimal[] a, ref Counter<long> b, ref object c, ref object d, ref Counter<long> e, ref object f)
	{
		// The six fields are packed into an array because the invoker can only return results by
		// filling the array's elements.
		object[] obj = new object[6] { a, b, c, d, e, f };
		Invoker invoker = HostRuntime.GetInvoker();
		Stream stream = HostRuntime.GetResourceStream();
		try
		{
			invoker.InvokeAction(stream, "p6hGAR[][3", obj);
		}
		finally
		{
			// The copy-back runs in `finally`, so the fields receive whatever the array holds even
			// if the call throws. A wrongly typed element raises InvalidCastException here.
			a = (decimal[])obj[0];
			b = (Counter<long>)obj[1];
			c = obj[2];
			d = obj[3];
			e = (Counter<long>)obj[4];
			f = obj[5];
		}
	}

	private void Initialize()
	{
		// Receives the instance after its storage and locks are assigned, so it can use them.
		HostRuntime.GetInvoker().InvokeAction(HostRuntime.GetResourceStream(), ":77WCR[][2", new object[1] { this });
	}
}
