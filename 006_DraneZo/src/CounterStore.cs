/// <summary>
/// Holds counter state in arrays guarded by lock objects, and exposes it through read, write and
/// take members. Most members put the instance and their arguments into an object array. They hand
/// that array, a freshly opened resource stream and a string key to the shared Exporter instance:
/// hfwa when a result is cast and returned, hfrz when no result is used. The private constructor
/// fills the fields through InitializeFields and then calls Initialize, both through the same
/// dispatch. Only TakeAmount and TakeCount work on the fields directly, each under its own lock.
/// </summary>
internal sealed class CounterStore : IIntegerReader
{
	private static readonly IIntegerReader sharedInstance;

	/// <summary>
	/// TakeAmount reads and clears only element 0 under amountsLock, so after initialization this
	/// array needs at least one element.
	/// </summary>
	private decimal[] amounts;

	private dk<long> counts;

	/// <summary>
	/// Guards counts in TakeCount. Because it is readonly, it can be passed by ref to
	/// InitializeFields only from the constructor.
	/// </summary>
	private readonly object countsLock;

	private readonly object amountsLock;

	private dk<long> reserves;

	private readonly object reservesLock;

	private const decimal PercentScale = 100m;

	private dk<long> totals;

	private dk<long> samples;

	private dk<int> flags;

	private object host;

	private object label;

	private dk<long> pending;

	private object source;

	private dk<long> history;

	private object owner;

	[System.Runtime.CompilerServices.SpecialName]
	public long[] ReadCounts()
	{
		// The getters and setters below share this shape: element 0 is always the instance, each
		// member uses its own string key, and a setter adds the new value as element 1.
		object[] args = new object[1] { this };
		// The cast throws InvalidCastException if the dispatched result is not a long array; a
		// null result comes back as null.
		return (long[])Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "Fk>*je^W2!", args);
	}

	private void SetCounts(long[] value)
	{
		object[] args = new object[2] { this, value };
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "MqHM,e^W4%", args);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public long[] ReadReserves()
	{
		object[] args = new object[1] { this };
		return (long[])Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "hUg6)e^W2\"", args);
	}

	private void SetReserves(long[] value)
	{
		object[] args = new object[2] { this, value };
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "B%YS\\e^W4%", args);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int[] ReadFlags()
	{
		object[] args = new object[1] { this };
		return (int[])Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "@bB/Xe^W4#", args);
	}

	private void SetFlags(int[] value)
	{
		object[] args = new object[2] { this, value };
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "jk/&1e^W4$", args);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public object ReadHost()
	{
		object[] args = new object[1] { this };
		return Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "A_>J[e^W4$", args);
	}

	private void SetHost(object value)
	{
		object[] args = new object[2] { this, value };
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "gt:*(e^W4\"", args);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public object ReadLabel()
	{
		object[] args = new object[1] { this };
		return Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "`n8bge^W4!", args);
	}

	private void SetLabel(object value)
	{
		object[] args = new object[2] { this, value };
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "LY1)(e^W4\"", args);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public long[] ReadTotals()
	{
		object[] args = new object[1] { this };
		return (long[])Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "X4PhKe^W2\"", args);
	}

	private void SetTotals(long[] value)
	{
		object[] args = new object[2] { this, value };
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "`RrYfe^W4&", args);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public object ReadSource()
	{
		object[] args = new object[1] { this };
		return Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "X4YnLe^W4!", args);
	}

	private void SetSource(object value)
	{
		object[] args = new object[2] { this, value };
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), ":>\"%De^W4\"", args);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public long[] ReadSamples()
	{
		object[] args = new object[1] { this };
		return (long[])Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "0\\=e%e^W2\"", args);
	}

	private void SetSamples(long[] value)
	{
		object[] args = new object[2] { this, value };
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "T\\.`Ae^W4&", args);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public object ReadOwner()
	{
		object[] args = new object[1] { this };
		return Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "\"PD2Oe^W4!", args);
	}

	private void SetOwner(object value)
	{
		object[] args = new object[2] { this, value };
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "1\"at'e^W4\"", args);
	}

	private long ReadPending()
	{
		object[] args = new object[1] { this };
		// Unboxing to long needs exactly a boxed long; a null or any other boxed type throws.
		return (long)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "T%MN?e^W3t", args);
	}

	private void SetPending(long value)
	{
		object[] args = new object[2] { this, value };
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "aOntie^W3u", args);
	}

	public void WriteAmount(decimal value)
	{
		object[] args = new object[2] { this, value };
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "aOntie^W4-", args);
	}

	public void WriteCount(long value)
	{
		object[] args = new object[2] { this, value };
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "\"k_;Pe^W3u", args);
	}

	public void WriteCount(long value, bool flag)
	{
		object[] args = new object[3] { this, value, flag };
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "I+Zore^W4-", args);
	}

	public void WriteAmount(decimal value, bool flag)
	{
		object[] args = new object[3] { this, value, flag };
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "e(E-te^W4,", args);
	}

	public decimal TakeAmount()
	{
		decimal result = default(decimal);
		// Monitor.Enter with lockTaken lets the finally block call Exit only if the lock was
		// actually acquired.
		object obj = amountsLock;
		bool lockTaken = false;
		try
		{
			System.Threading.Monitor.Enter(obj, ref lockTaken);
			// Reading and resetting under one lock stops two takers from getting the same amount:
			// if amounts[0] is 12.5, the first call returns 12.5 and the next returns 0.
			result = amounts[0];
			amounts[0] = 0m;
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(obj);
			}
		}
		return result;
	}

	public long TakeCount()
	{
		lock (countsLock)
		{
			// This is the same take-and-reset as TakeAmount, on element 0 of the array that acsa
			// returns, under countsLock.
			long result = counts.acsa()[0];
			counts.acsa()[0] = 0L;
			return result;
		}
	}

	private static void InitializeFields(ref decimal[] amountValues, ref dk<long> countValues, ref object countGuard, ref object amountGuard, ref dk<long> reserveValues, ref object reserveGuard)
	{
		// The ref values are boxed into the array so the dispatched call can replace entries. The
		// finally block copies them back even if that call throws, and an entry of the wrong type
		// makes the casts throw.
		object[] args = new object[6] { amountValues, countValues, countGuard, amountGuard, reserveValues, reserveGuard };
		IDynamicInvoker invoker = Exporter.GetInstance();
		global::System.IO.Stream stream = Exporter.OpenResourceStream();
		try
		{
			invoker.hfrz(stream, "^t7&`e^W2%", args);
		}
		finally
		{
			amountValues = (decimal[])args[0];
			countValues = (dk<long>)args[1];
			countGuard = args[2];
			amountGuard = args[3];
			reserveValues = (dk<long>)args[4];
			reserveGuard = args[5];
		}
	}

	private void Initialize()
	{
		object[] args = new object[1] { this };
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "W7TMHe^W2&", args);
	}

	static CounterStore()
	{
		// Runs once, before the type is first used, and passes no arguments.
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "#1q>Pe^W2$", null);
	}

	private CounterStore()
	{
		// InitializeFields runs first so the arrays and locks are assigned before Initialize
		// passes this instance on.
		InitializeFields(ref amounts, ref counts, ref countsLock, ref amountsLock, ref reserves, ref reservesLock);
		Initialize();
	}

	public static IIntegerReader CreateHost()
	{
		// Because the constructor is private, callers get instances through this dispatched call;
		// the cast throws if the result is not an IIntegerReader.
		return (IIntegerReader)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "bh(=le^W2!", null);
	}
}
