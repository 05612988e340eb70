/*
 * Holds a pending decimal and a pending long that callers read and then clear. Every other member
 * forwards to AssemblyStore's dispatcher object with a string key and an argument array, which
 * leads with this when the member is an instance member. The constructor is private, so callers
 * get instances only from CreateInstance. The constructor first fills the pending buffers and lock
 * objects through InitializeFields and then calls Initialize. GetDecimal and GetInt64 each read
 * and zero their slot while holding their own lock, so two concurrent callers of the same getter
 * cannot both receive one pending amount.
 */
using System.Threading;

internal sealed class CounterStore : IInt64Store
{
	private static readonly IInt64Store instance;
	/// <summary>
	/// InitializeFields assigns this array, and GetDecimal reads and resets slot 0 while holding
	/// decimalLock.
	/// </summary>
	private decimal[] pendingDecimals;
	private cg<long> pendingInt64;
	/// <summary>
	/// The long path and the decimal path use separate locks, so a read-and-clear on one never
	/// waits for the other.
	/// </summary>
	private readonly object int64Lock;
	private readonly object decimalLock;
	private cg<long> totalInt64;
	private readonly object totalLock;
	[System.Runtime.CompilerServices.DecimalConstant((byte)0, (byte)0, 0u, 0u, 100u)]
	private static readonly ba percentScale;
	private cg<long> int64Values;
	private cg<long> int64Keys;
	private cg<int> int32Values;
	private object boxedKey;
	private object boxedSource;
	private cg<long> int64Counts;
	private object boxedValue;
	private cg<long> int64Indices;
	private object boxedTarget;
	/// <summary>
	/// C# lets a method take the readonly lock fields by ref only from inside a constructor, which
	/// is why InitializeFields is called here. Initialize runs afterwards, once those fields hold
	/// whatever the dispatcher wrote back.
	/// </summary>
	private CounterStore()
	{
		InitializeFields(ref pendingDecimals, ref pendingInt64, ref int64Lock, ref decimalLock, ref totalInt64, ref totalLock);
		Initialize();
	}

	/// <summary>
	/// Runs once for the type before its first use and calls the dispatcher with a null argument
	/// array.
	/// </summary>
	static CounterStore()
	{
		AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hela(AssemblyStore.akkp(), "@p2`+=&r<t", null);
	}

	/// <summary>
	/// The dispatcher's result is cast to IInt64Store, so a non-null result of any other type
	/// throws InvalidCastException here.
	/// </summary>
	public static IInt64Store CreateInstance()
	{
		return (IInt64Store)AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hesw(AssemblyStore.akkp(), "-!F/B=&r<t", null);
	}

	/// <summary>
	/// Each public getter passes this as the only argument and casts the object the dispatcher
	/// returns. The long[] and int[] casts throw if the result has a different runtime type.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public long[] GetInt64Values()
	{
		return (long[])AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hesw(AssemblyStore.akkp(), "Y$+\\!=&r<t", new object[]
		{
			this
		});
	}

	/// <summary>
	/// The setters are private and pass this followed by the new value. The array reference is
	/// handed over as it is, with no copy made here.
	/// </summary>
	private void SetInt64Values(long[] values)
	{
		AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hela(AssemblyStore.akkp(), "i*&uS=&r=!", new object[]
		{
			this,
			values
		});
	}

	[System.Runtime.CompilerServices.SpecialName]
	public long[] GetInt64Keys()
	{
		return (long[])AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hesw(AssemblyStore.akkp(), "4'GKX=&r<u", new object[]
		{
			this
		});
	}

	private void SetInt64Keys(long[] keys)
	{
		AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hela(AssemblyStore.akkp(), "6X!>`=&r=\"", new object[]
		{
			this,
			keys
		});
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int[] GetInt32Values()
	{
		return (int[])AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hesw(AssemblyStore.akkp(), "?Wp<'=&r=,", new object[]
		{
			this
		});
	}

	private void SetInt32Values(int[] values)
	{
		AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hela(AssemblyStore.akkp(), "hHEcQ=&r=,", new object[]
		{
			this,
			values
		});
	}

	[System.Runtime.CompilerServices.SpecialName]
	public object GetBoxedKey()
	{
		return (object)AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hesw(AssemblyStore.akkp(), "?<U3&=&r=-", new object[]
		{
			this
		});
	}

	private void SetBoxedKey(object value)
	{
		AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hela(AssemblyStore.akkp(), "2-NjR=&r=.", new object[]
		{
			this,
			value
		});
	}

	[System.Runtime.CompilerServices.SpecialName]
	public object GetBoxedSource()
	{
		return (object)AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hesw(AssemblyStore.akkp(), ",?dr@=&r=-", new object[]
		{
			this
		});
	}

	private void SetBoxedSource(object value)
	{
		AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hela(AssemblyStore.akkp(), "r)uro=&r=.", new object[]
		{
			this,
			value
		});
	}

	[System.Runtime.CompilerServices.SpecialName]
	public long[] GetInt64Counts()
	{
		return (long[])AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hesw(AssemblyStore.akkp(), "J6GfH=&r<u", new object[]
		{
			this
		});
	}

	private void SetInt64Counts(long[] counts)
	{
		AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hela(AssemblyStore.akkp(), "5$Cf[=&r=\"", new object[]
		{
			this,
			counts
		});
	}

	[System.Runtime.CompilerServices.SpecialName]
	public object GetBoxedValue()
	{
		return (object)AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hesw(AssemblyStore.akkp(), "J6GfH=&r=-", new object[]
		{
			this
		});
	}

	private void SetBoxedValue(object value)
	{
		AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hela(AssemblyStore.akkp(), "X'/@s=&r=.", new object[]
		{
			this,
			value
		});
	}

	[System.Runtime.CompilerServices.SpecialName]
	public long[] GetInt64Indices()
	{
		return (long[])AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hesw(AssemblyStore.akkp(), "Bj+A1=&r=!", new object[]
		{
			this
		});
	}

	private void SetInt64Indices(long[] indices)
	{
		AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hela(AssemblyStore.akkp(), "R9EHa=&r=\"", new object[]
		{
			this,
			indices
		});
	}

	[System.Runtime.CompilerServices.SpecialName]
	public object GetBoxedTarget()
	{
		return (object)AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hesw(AssemblyStore.akkp(), "I9KKE=&r=.", new object[]
		{
			this
		});
	}

	private void SetBoxedTarget(object value)
	{
		AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hela(AssemblyStore.akkp(), "C0FJ2=&r='", new object[]
		{
			this,
			value
		});
	}

	/// <summary>
	/// Here and below, value-type arguments are boxed into the object array. ReadInt64 unboxes the
	/// result, which throws if the result is null or is not a long.
	/// </summary>
	private long ReadInt64()
	{
		return (long)AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hesw(AssemblyStore.akkp(), "qcZin=&r='", new object[]
		{
			this
		});
	}

	private void WriteInt64(long value)
	{
		AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hela(AssemblyStore.akkp(), "+^.`>=&r=(", new object[]
		{
			this,
			(object)value
		});
	}

	public void SetDecimal(decimal value)
	{
		AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hela(AssemblyStore.akkp(), "+^.`>=&r=)", new object[]
		{
			this,
			(object)value
		});
	}

	public void SetInt64(long value)
	{
		AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hela(AssemblyStore.akkp(), "ITfTF=&r=)", new object[]
		{
			this,
			(object)value
		});
	}

	/// <summary>
	/// The bool overloads add the flag as a third array element, after this and the value.
	/// </summary>
	public void SetInt64(long value, bool flag)
	{
		AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hela(AssemblyStore.akkp(), "<E`6r=&r=*", new object[]
		{
			this,
			(object)value,
			(object)flag
		});
	}

	public void SetDecimal(decimal value, bool flag)
	{
		AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hela(AssemblyStore.akkp(), "#[1)%=&r<i", new object[]
		{
			this,
			(object)value,
			(object)flag
		});
	}

	/// <summary>
	/// Returns the pending decimal and zeroes it as one locked step. A second call with nothing
	/// added in between therefore returns 0.
	/// </summary>
	public decimal GetDecimal()
	{
		decimal result = default(decimal);
		object obj = this.decimalLock;
		bool continueOnCapturedContext = false;
		try
		{
			// Monitor.Enter sets the flag only once the lock is held. The finally block therefore
			// exits the monitor only when it was actually entered, including when Enter itself
			// throws.
			Monitor.Enter(obj, ref continueOnCapturedContext);
			result = this.pendingDecimals[0];
			this.pendingDecimals[0] = default(decimal);
		}
		finally
		{
			if (continueOnCapturedContext)
			{
				Monitor.Exit(obj);
			}
		}
		return result;
	}

	public long GetInt64()
	{
		long result = 0L;
		// Does the same read-and-clear as GetDecimal, on element 0 of pendingInt64.acgh(), while
		// holding int64Lock.
		lock (this.int64Lock)
		{
			result = this.pendingInt64.acgh()[0];
			this.pendingInt64.acgh()[0] = 0L;
		}
		return result;
	}

	/// <summary>
	/// C# cannot place ref parameters in an array. The current values are copied into one, passed
	/// to the dispatcher and read back afterwards.
	/// </summary>
	private static void InitializeFields(ref decimal[] decimals, ref cg<long> int64Counter, ref object int64Sync, ref object decimalSync, ref cg<long> totalCounter, ref object totalSync)
	{
		object[] arguments = new object[]
		{
			decimals,
			int64Counter,
			int64Sync,
			decimalSync,
			totalCounter,
			totalSync
		};
		try
		{
			AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hela(AssemblyStore.akkp(), "3Ef9V=&r=#", arguments);
		}
		finally
		{
			// The copy-back sits in finally, so whatever the dispatcher put in the array reaches
			// the caller's fields even if the call throws. A cast throws if a slot holds the wrong
			// type.
			decimals = (decimal[])arguments[0];
			int64Counter = (cg<long>)arguments[1];
			int64Sync = arguments[2];
			decimalSync = arguments[3];
			totalCounter = (cg<long>)arguments[4];
			totalSync = arguments[5];
		}
	}

	private void Initialize()
	{
		AssemblyStore.dje_zTMCVZ5JBC7G8STUMC48Y8SGSE4VT8LQSSDE34RUL6CDQFH4DG3A7XBX2CUSQ_ejd().hela(AssemblyStore.akkp(), "JQboI=&r=$", new object[]
		{
			this
		});
	}
}
