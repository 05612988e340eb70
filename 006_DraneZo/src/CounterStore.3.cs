/*
 * Holds decimal and long running totals plus other long, int and state values behind IValueBuffer.
 * Nearly every member forwards to ResourceHost: it gets the shared codec and resource stream, then
 * calls adwz when a result is needed and aeix when it is not. Each call passes the instance and
 * any arguments in an object array under a fixed key. Only the two read-and-reset methods work on
 * the fields directly, each under its own lock. Construction fills the fields through
 * InitializeFields before running Initialize, and the static constructor makes one codec call
 * before the type is first used.
 */
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class CounterStore : IValueBuffer
{
	private static readonly IValueBuffer defaultInstance;

	/// <summary>
	/// The attribute records the decimal 100: scale 0, positive sign, and a low word of 100.
	/// </summary>
	[DecimalConstant(0, 0, 0u, 0u, 100u)]
	private static readonly ek percentScale;

	private decimal[] decimalTotals;

	private hb<long> longTotals;

	private readonly object longLock;

	private readonly object decimalLock;

	private hb<long> pendingTotals;

	private readonly object pendingLock;

	private hb<long> longHistory;

	private hb<long> longSnapshot;

	private hb<int> intValues;

	private object firstState;

	private object secondState;

	private CounterStore()
	{
		// The fields must be filled before Initialize runs. The ref order passes longLock as
		// firstLock and decimalLock as secondLock.
		InitializeFields(ref decimalTotals, ref longTotals, ref longLock, ref decimalLock, ref pendingTotals, ref pendingLock);
		Initialize();
	}

	static CounterStore()
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "Zs-d@>$G)p", null);
	}

	public static IValueBuffer Create()
	{
		return (IValueBuffer)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "DHg@O>$G)o", null);
	}

	public long[] GetLongValues()
	{
		return (long[])ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "l!%Cu>$G)o", new object[] { this });
	}

	private void SetLongValues(long[] values)
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "rEEN4>$G)r", new object[] { this, values });
	}

	public long[] __n58b0fa126aeda124bbb85243()
	{
		return (long[])ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "Hs9i]>$G)r", new object[] { this });
	}

	private void SetSecondaryLongValues(long[] values)
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "?<^Z?>$G)q", new object[] { this, values });
	}

	public int[] GetIntValues()
	{
		return (int[])ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "'O+gJ>$G)t", new object[] { this });
	}

	private void SetIntValues(int[] values)
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "Q!7L!>$G)t", new object[] { this, values });
	}

	public object __n0badc7bc0df9fd1631004265()
	{
		return ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "'jFpK>$G)s", new object[] { this });
	}

	private void SetFirstState(object value)
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "YZk@<>$G)s", new object[] { this, value });
	}

	public object __n5b0578af5a57abeabb58a3fb()
	{
		return ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "n69.'>$G)s", new object[] { this });
	}

	private void SetSecondState(object value)
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "Bj4hJ>$G*!", new object[] { this, value });
	}

	private long GetPendingLong()
	{
		return (long)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "n69.'>$G*!", new object[] { this });
	}

	private void SetPendingLong(long value)
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "4]krp>$G*B", new object[] { this, value });
	}

	public void __nafac9b75267b2d270b9d2fca(decimal value)
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "4]krp>$G*E", new object[] { this, value });
	}

	public void SetLong(long value)
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "5Zh8s>$G*E", new object[] { this, value });
	}

	public void SetLong(long value, bool flag)
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "WE<D2>$G*E", new object[] { this, value, flag });
	}

	public void __nafac9b75267b2d270b9d2fca(decimal value, bool flag)
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "*`uZQ>$G*F", new object[] { this, value, flag });
	}

	public decimal __n80b28adbe5d3a77ae5164aec()
	{
		decimal result = 0m;
		// Reading and zeroing under one lock hands each amount to exactly one of the callers that
		// take this lock. For example, a slot holding 12.5 returns 12.5 and is left at 0.
		// decimalTotals needs at least one element.
		lock (decimalLock)
		{
			result = decimalTotals[0];
			decimalTotals[0] = 0m;
		}
		return result;
	}

	public long GetLong()
	{
		long result = 0L;
		lock (longLock)
		{
			// acvn() is called twice, so the reset reaches the slot just read only if acvn returns
			// the same backing array both times.
			result = longTotals.acvn()[0];
			longTotals.acvn()[0] = 0L;
		}
		return result;
	}

	private static void InitializeFields(ref decimal[] totals, ref hb<long> longs, ref object firstLock, ref object secondLock, ref hb<long> pending, ref object thirdLock)
	{
		// The slot order must match the parameter order, because the finally block copies slot i
		// back to the i-th ref.
		object[] args = new object[] { totals, longs, firstLock, secondLock, pending, thirdLock };
		ResourceCodec codec = ResourceHost.GetInstance();
		Stream stream = ResourceHost.GetResourceStream();
		try
		{
			codec.aeix(stream, "pfh!/>$G*&", args);
		}
		finally
		{
			totals = (decimal[])args[0];
			longs = (hb<long>)args[1];
			firstLock = args[2];
			secondLock = args[3];
			pending = (hb<long>)args[4];
			thirdLock = args[5];
		}
	}

	private void Initialize()
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "<a/g7>$G*(", new object[] { this });
	}
}
