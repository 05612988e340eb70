/// <summary>
/// Holds one shared string, which starts as a StringTable text, and GetInstance hands out a single
/// instance. The string and the lock object are static, so every ValueHolder2 object reads and
/// writes the same value. SetValue and GetValue each take a Monitor lock on SyncRoot, and the
/// lockTaken flag makes Exit run only if Enter succeeded.
/// </summary>
internal sealed class ValueHolder2
{
	public static ValueHolder2 GetInstance()
	{
		return ValueHolder2.Instance;
	}

	public void SetValue(string value)
	{
		bool lockTaken = false;
		try
		{
			object obj;
			object obj2 = obj = ValueHolder2.SyncRoot;
			if (obj != null)
			{
				System.Threading.Monitor.Enter(obj2, ref lockTaken);
			}
			ValueHolder2.storedValue = value;
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(ValueHolder2.SyncRoot);
			}
		}
	}

	public string GetValue()
	{
		string result;
		bool lockTaken = false;
		try
		{
			object obj;
			object obj2 = obj = ValueHolder2.SyncRoot;
			if (obj != null)
			{
				System.Threading.Monitor.Enter(obj2, ref lockTaken);
			}
			result = ValueHolder2.storedValue;
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(ValueHolder2.SyncRoot);
			}
		}
		return result;
	}

	private static readonly object SyncRoot = new object();

	private static readonly ValueHolder2 Instance = new ValueHolder2();

	private static string storedValue = StringTable.GetTagName(-510263769);
}
