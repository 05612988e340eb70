using System.IO;

/// <summary>
/// Most state is read and written by code run through the invoker. Only GetDecimal and GetLong
/// touch fields directly here.
/// </summary>
internal sealed class ResourceStore : IPrimitiveSet
{
	private static readonly IPrimitiveSet instance;
	private decimal[] decimalValues;
	private SharedBuffer<long> longCounter;
	private readonly object longLock;
	private readonly object decimalLock;
	private SharedBuffer<long> pendingLongs;
	private readonly object pendingLock;
	private const decimal Hundred = 100m;
	private SharedBuffer<long> longValues;
	private SharedBuffer<long> longIndices;
	private SharedBuffer<int> intValues;
	private object data;
	private object rawValue;

	private ResourceStore()
	{
		// The fields are filled before Initialize runs, so Initialize sees the buffers and lock
		// objects already set.
		InitializeFields(ref decimalValues, ref longCounter, ref longLock, ref decimalLock, ref pendingLongs, ref pendingLock);
		Initialize();
	}

	/// <summary>
	/// The type initializer runs the invoker once, before any instance is created or any static
	/// member is used.
	/// </summary>
	static ResourceStore()
	{
		ResourceInvoker invoker = Host2.GetInvoker();
		Stream code = Host2.GetCodeStream();
		invoker.Invoke(code, "hjL+.R@'JM", null);
	}

	public static IPrimitiveSet LoadProvider()
	{
		return (IPrimitiveSet)Host2.GetInvoker().Evaluate(Host2.GetCodeStream(), "'q(\\cR@'JM", null);
	}

	/// <summary>
	/// Each getter passes this as the only argument. Each setter adds the value as a second
	/// argument.
	/// </summary>
	public long[] GetLongs()
	{
		object[] args = new object[1];
		args[0] = this;
		return (long[])Host2.GetInvoker().Evaluate(Host2.GetCodeStream(), "P*qr6R@'JJ", args);
	}

	private void SetLongs(long[] values)
	{
		object[] args = new object[2];
		args[0] = this;
		args[1] = values;
		Host2.GetInvoker().Invoke(Host2.GetCodeStream(), "Aso9_R@'JJ", args);
	}

	public long[] GetLongIndices()
	{
		object[] args = new object[1];
		args[0] = this;
		return (long[])Host2.GetInvoker().Evaluate(Host2.GetCodeStream(), "kF%s6R@'JJ", args);
	}

	private void SetLongIndices(long[] values)
	{
		object[] args = new object[2];
		args[0] = this;
		args[1] = values;
		Host2.GetInvoker().Invoke(Host2.GetCodeStream(), "`L3?iR@'JK", args);
	}

	public int[] GetInts()
	{
		object[] args = new object[1];
		args[0] = this;
		return (int[])Host2.GetInvoker().Evaluate(Host2.GetCodeStream(), "3LQM2R@'JP", args);
	}

	private void SetInts(int[] values)
	{
		object[] args = new object[2];
		args[0] = this;
		args[1] = values;
		Host2.GetInvoker().Invoke(Host2.GetCodeStream(), "\\=&t\\R@'JQ", args);
	}

	public object GetData()
	{
		object[] args = new object[1];
		args[0] = this;
		return Host2.GetInvoker().Evaluate(Host2.GetCodeStream(), "316D1R@'JQ", args);
	}

	private void SetData(object value)
	{
		object[] args = new object[2];
		args[0] = this;
		args[1] = value;
		Host2.GetInvoker().Invoke(Host2.GetCodeStream(), "eX<&$R@'JN", args);
	}

	public object GetRawValue()
	{
		object[] args = new object[1];
		args[0] = this;
		return Host2.GetInvoker().Evaluate(Host2.GetCodeStream(), "Q'n89R@'JN", args);
	}

	private void SetRawValue(object value)
	{
		object[] args = new object[2];
		args[0] = this;
		args[1] = value;
		Host2.GetInvoker().Invoke(Host2.GetCodeStream(), "%%3`ZR@'JN", args);
	}

	private long ReadCounter()
	{
		object[] args = new object[1];
		args[0] = this;
		return (long)Host2.GetInvoker().Evaluate(Host2.GetCodeStream(), "31?J2R@'I?", args);
	}

	private void WriteCounter(long value)
	{
		object[] args = new object[2];
		args[0] = this;
		args[1] = value;
		Host2.GetInvoker().Invoke(Host2.GetCodeStream(), "nsZ2BR@'I@", args);
	}

	public void SetDecimal(decimal value)
	{
		object[] args = new object[2];
		args[0] = this;
		args[1] = value;
		Host2.GetInvoker().Invoke(Host2.GetCodeStream(), "nsZ2BR@'IE", args);
	}

	public void SetLong(long value)
	{
		object[] args = new object[2];
		args[0] = this;
		args[1] = value;
		Host2.GetInvoker().Invoke(Host2.GetCodeStream(), "\\!iq\\R@'IE", args);
	}

	public void SetLong(long value, bool flag)
	{
		object[] args = new object[3];
		args[0] = this;
		args[1] = value;
		args[2] = flag;
		Host2.GetInvoker().Invoke(Host2.GetCodeStream(), "C7:cdR@'IE", args);
	}

	public void SetDecimal(decimal value, bool flag)
	{
		object[] args = new object[3];
		args[0] = this;
		args[1] = value;
		args[2] = flag;
		Host2.GetInvoker().Invoke(Host2.GetCodeStream(), "V4+$JR@'ID", args);
	}

	/// <summary>
	/// Read-and-clear: returns the first slot and resets it to zero. A second call with no new
	/// value in between returns 0.
	/// </summary>
	public decimal GetDecimal()
	{
		decimal value = default(decimal);
		lock (decimalLock)
		{
			value = decimalValues[0];
			decimalValues[0] = default(decimal);
		}
		return value;
	}

	public long GetLong()
	{
		long value = 0L;
		// Holding longLock makes the read and the reset one step, so a value written between them
		// cannot be lost.
		lock (longLock)
		{
			value = longCounter.GetItems()[0];
			longCounter.GetItems()[0] = 0L;
		}
		return value;
	}

	/// <summary>
	/// The args are copied back in finally, so whatever the invoked code assigned reaches the ref
	/// parameters even when it throws.
	/// </summary>
	private static void InitializeFields(ref decimal[] decimals, ref SharedBuffer<long> counter, ref object counterLock, ref object decimalsLock, ref SharedBuffer<long> pending, ref object pendingSync)
	{
		object[] args = new object[6];
		args[0] = decimals;
		args[1] = counter;
		args[2] = counterLock;
		args[3] = decimalsLock;
		args[4] = pending;
		args[5] = pendingSync;
		ResourceInvoker invoker = Host2.GetInvoker();
		Stream code = Host2.GetCodeStream();
		try
		{
			invoker.Invoke(code, "B:5B`R@'JY", args);
		}
		finally
		{
			decimals = (decimal[])args[0];
			counter = (SharedBuffer<long>)args[1];
			counterLock = args[2];
			decimalsLock = args[3];
			pending = (SharedBuffer<long>)args[4];
			pendingSync = args[5];
		}
	}

	private void Initialize()
	{
		object[] args = new object[1];
		args[0] = this;
		Host2.GetInvoker().Invoke(Host2.GetCodeStream(), "s-]LNR@'JW", args);
	}
}
