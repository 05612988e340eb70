/*
 * Holds decimal, integer and object state, and almost every accessor delegates to a
 * ResourceInvoker from Host. Each call passes the stream from Host.bmpb(), a fixed string key and
 * an argument array that starts with this instance. Getters use hkxk and cast its result; setters
 * and initializers use hkse. Only GetDecimal and GetInt64 are written out here: each reads slot 0
 * under its own lock and resets it to zero, so a stored value is handed out once. Instances come
 * from Create, and the private constructor fills its fields through InitializeFields before
 * calling Initialize.
 */
using System.Runtime.CompilerServices;
using System.Threading;

internal sealed class SettingsProvider : IDataSnapshot
{
	private static readonly IDataSnapshot instance;

	/// <summary>
	/// Slot 0 is the pending decimal that GetDecimal reads and clears while holding decimalLock.
	/// </summary>
	private decimal[] decimalValues;

	/// <summary>
	/// adke() yields the array whose slot 0 GetInt64 reads and clears while holding int64Lock.
	/// </summary>
	private Cell2<long> int64Cell;

	/// <summary>
	/// These readonly locks can be assigned by InitializeFields only because it is called by ref
	/// from the constructor; calling it from anywhere else would not compile.
	/// </summary>
	private readonly object int64Lock;

	private readonly object decimalLock;

	private Cell2<long> secondaryCell;

	private readonly object secondaryLock;

	/// <summary>
	/// DecimalConstantAttribute with scale 0, sign 0 and low word 100 records the decimal value
	/// 100.
	/// </summary>
	[DecimalConstant(0, 0, 0u, 0u, 100u)]
	private static readonly DecimalScale scale;

	private Cell2<long> bufferCell;

	private Cell2<long> valuesCell;

	private Cell2<int> int32Cell;

	private object source;

	private object owner;

	private Cell2<long> offsetsCell;

	private object tag;

	private Cell2<long> indicesCell;

	private object state;

	/// <summary>
	/// InitializeFields must run first so the locks and value holders exist before Initialize
	/// receives this instance.
	/// </summary>
	private SettingsProvider()
	{
		InitializeFields(ref decimalValues, ref int64Cell, ref int64Lock, ref decimalLock, ref secondaryCell, ref secondaryLock);
		Initialize();
	}

	/// <summary>
	/// Runs once per type load, with no instance and no arguments, before any member is first used.
	/// </summary>
	static SettingsProvider()
	{
		ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
		System.IO.Stream input = Host.bmpb();
		object[] args = null;
		invoker.hkse(input, "J*>qPjlGUp", args);
	}

	/// <summary>
	/// The result of hkxk is cast to IDataSnapshot; a null result passes through, while an object
	/// of another type throws InvalidCastException.
	/// </summary>
	public static IDataSnapshot Create()
	{
		return (IDataSnapshot)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "\"mG\"+jlGUp", null);
	}

	/// <summary>
	/// Array getters cast the hkxk result, so null is returned as null and a wrong type throws
	/// InvalidCastException.
	/// </summary>
	[SpecialName]
	public long[] GetInt64Buffer()
	{
		return (long[])Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "MWj*[jlGV(", new object[1] { this });
	}

	/// <summary>
	/// Setters are private and send this and the new value as a two-element argument array.
	/// </summary>
	private void SetInt64Buffer(long[] value)
	{
		ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
		System.IO.Stream input = Host.bmpb();
		string literalArgs = "_!'h<jlGV&";
		object[] literalParams = new object[2] { this, value };
		invoker.hkse(input, literalArgs, literalParams);
	}

	[SpecialName]
	public long[] GetInt64Values()
	{
		return (long[])Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "2sB;]jlGV(", new object[1] { this });
	}

	private void SetInt64Values(long[] value)
	{
		ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
		System.IO.Stream input = Host.bmpb();
		string literalArgs = "TBP=pjlGV&";
		object[] literalParams = new object[2] { this, value };
		invoker.hkse(input, literalArgs, literalParams);
	}

	[SpecialName]
	public int[] GetInt32Values()
	{
		return (int[])Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "S*8nljlGV$", new object[1] { this });
	}

	private void SetInt32Values(int[] value)
	{
		ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
		System.IO.Stream input = Host.bmpb();
		string literalArgs = ")X-5@jlGV$";
		object[] literalParams = new object[2] { this, value };
		invoker.hkse(input, literalArgs, literalParams);
	}

	[SpecialName]
	public object GetSource()
	{
		return Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "RcrekjlGV%", new object[1] { this });
	}

	private void SetSource(object value)
	{
		ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
		System.IO.Stream input = Host.bmpb();
		string literalArgs = "2<a)[jlGV\"";
		object[] literalParams = new object[2] { this, value };
		invoker.hkse(input, literalArgs, literalParams);
	}

	[SpecialName]
	public object GetOwner()
	{
		return Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "5Nq.ejlGV%", new object[1] { this });
	}

	private void SetOwner(object value)
	{
		ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
		System.IO.Stream input = Host.bmpb();
		string literalArgs = "r932#jlGV#";
		object[] literalParams = new object[2] { this, value };
		invoker.hkse(input, literalArgs, literalParams);
	}

	[SpecialName]
	public long[] GetOffsets()
	{
		return (long[])Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "T]kFqjlGV)", new object[1] { this });
	}

	private void SetOffsets(long[] value)
	{
		ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
		System.IO.Stream input = Host.bmpb();
		string literalArgs = "3p>V`jlGV&";
		object[] literalParams = new object[2] { this, value };
		invoker.hkse(input, literalArgs, literalParams);
	}

	[SpecialName]
	public object GetTag()
	{
		return Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "T]kFqjlGV\"", new object[1] { this });
	}

	private void SetTag(object value)
	{
		ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
		System.IO.Stream input = Host.bmpb();
		string literalArgs = "LZmdXjlGV#";
		object[] literalParams = new object[2] { this, value };
		invoker.hkse(input, literalArgs, literalParams);
	}

	[SpecialName]
	public long[] GetIndices()
	{
		return (long[])Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "8a,3ojlGV)", new object[1] { this });
	}

	private void SetIndices(long[] value)
	{
		ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
		System.IO.Stream input = Host.bmpb();
		string literalArgs = "g$%JUjlGV'";
		object[] literalParams = new object[2] { this, value };
		invoker.hkse(input, literalArgs, literalParams);
	}

	[SpecialName]
	public object GetState()
	{
		return Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "IH]_NjlGV\"", new object[1] { this });
	}

	private void SetState(object value)
	{
		ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
		System.IO.Stream input = Host.bmpb();
		string literalArgs = "7d/mljlGV#";
		object[] literalParams = new object[2] { this, value };
		invoker.hkse(input, literalArgs, literalParams);
	}

	/// <summary>
	/// Unboxing to long throws NullReferenceException if hkxk returns null, and
	/// InvalidCastException if it returns a boxed value of another type.
	/// </summary>
	private long GetLongValue()
	{
		return (long)Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkxk(Host.bmpb(), "pZUYsjlGUE", new object[1] { this });
	}

	private void SetLongValue(long value)
	{
		ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
		System.IO.Stream input = Host.bmpb();
		string literalArgs = "!U/S'jlGUE";
		object[] literalParams = new object[2] { this, value };
		invoker.hkse(input, literalArgs, literalParams);
	}

	/// <summary>
	/// The decimal is boxed into the argument array; the overloads that take a bool add it as a
	/// third element.
	/// </summary>
	public void SetDecimal(decimal value)
	{
		ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
		System.IO.Stream input = Host.bmpb();
		string literalArgs = "!U/S'jlGUF";
		object[] literalParams = new object[2] { this, value };
		invoker.hkse(input, literalArgs, literalParams);
	}

	public void SetInt64(long value)
	{
		ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
		System.IO.Stream input = Host.bmpb();
		string literalArgs = "HKaDKjlGUF";
		object[] literalParams = new object[2] { this, value };
		invoker.hkse(input, literalArgs, literalParams);
	}

	public void SetInt64(long value1, bool value2)
	{
		ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
		System.IO.Stream input = Host.bmpb();
		string literalArgs = "Q0@8fjlGUC";
		object[] literalParams = new object[3] { this, value1, value2 };
		invoker.hkse(input, literalArgs, literalParams);
	}

	public void SetDecimal(decimal value1, bool value2)
	{
		ResourceInvoker invoker = Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd();
		System.IO.Stream input = Host.bmpb();
		string literalArgs = ".-T^NjlGUA";
		object[] literalParams = new object[3] { this, value1, value2 };
		invoker.hkse(input, literalArgs, literalParams);
	}

	/// <summary>
	/// Same pattern as a lock statement: Monitor.Exit runs only if Enter succeeded. For example, if
	/// slot 0 holds 12.5m, this returns 12.5m and leaves 0m, so an immediate second call returns
	/// 0m. A null decimalValues throws inside the try, and the lock is still released.
	/// </summary>
	public decimal GetDecimal()
	{
		decimal result = default(decimal);
		object obj = decimalLock;
		bool lockTaken = false;
		try
		{
			Monitor.Enter(obj, ref lockTaken);
			result = decimalValues[0];
			decimalValues[0] = 0m;
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(obj);
			}
		}
		return result;
	}

	/// <summary>
	/// adke() is called twice, once to read and once to clear, both inside the lock, so no other
	/// holder of int64Lock can see the value between the two steps.
	/// </summary>
	public long GetInt64()
	{
		long result = 0L;
		lock (int64Lock)
		{
			result = int64Cell.adke()[0];
			int64Cell.adke()[0] = 0L;
		}
		return result;
	}

	/// <summary>
	/// The current field values are boxed into args; the finally block copies every slot back even
	/// if hkse throws, so unchanged slots restore the original values. A slot replaced with the
	/// wrong type makes its cast throw.
	/// </summary>
	private static void InitializeFields(ref decimal[] values, ref Cell2<long> firstCell, ref object firstLock, ref object valuesLock, ref Cell2<long> otherCell, ref object otherLock)
	{
		object[] args = new object[6] { values, firstCell, firstLock, valuesLock, otherCell, otherLock };
		try
		{
			Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkse(Host.bmpb(), "2X'2\\jlGUt", args);
		}
		finally
		{
			values = (decimal[])args[0];
			firstCell = (Cell2<long>)args[1];
			firstLock = args[2];
			valuesLock = args[3];
			otherCell = (Cell2<long>)args[4];
			otherLock = args[5];
		}
	}

	/// <summary>
	/// Receives the instance only after InitializeFields has set its locks and value holders.
	/// </summary>
	private void Initialize()
	{
		Host.dje_zSSV9N9Y4PFXVW9LZ9CKPVBP5HL5WSY2JFZQZWKPQQ93CFZ7FPF9JTUPB69NA_ejd().hkse(Host.bmpb(), "U$1OrjlGUr", new object[1] { this });
	}
}
