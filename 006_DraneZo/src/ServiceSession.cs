/*
 * Each member forwards to the invoker from ResourceHost, passing the host's stream, a fixed string
 * key and an argument array, then casts any returned object to its own result type. Instance
 * members put the session first in that array so the invoked code can act on it. Construction runs
 * InitializeFields and then Start, after the static constructor's entry has run for the type.
 */
using System.IO;

internal sealed class ServiceSession
{
	/// <summary>
	/// GetInstance returns this field as it stands, which is null if it was never set.
	/// </summary>
	internal static ServiceSession Instance;

	private StateBlock state;

	private string primaryText;

	private string secondaryText;

	private int counter;

	private byte[] data;

	private int flags;

	public ServiceSession()
	{
		// Fields are filled before Start is invoked, so Start sees the initialized state.
		InitializeFields(ref state, ref counter, ref flags);
		Start();
	}

	static ServiceSession()
	{
		// Runs once, before the type is first used, with no arguments.
		ResourceHost.GetInvoker().Run(ResourceHost.GetStream(), "0&u-WiS``b", null);
	}

	public static ServiceSession GetInstance()
	{
		return Instance;
	}

	private static void Register(ServiceSession session)
	{
		object[] args = new object[1]
		{
			session
		};
		ResourceHost.GetInvoker().Run(ResourceHost.GetStream(), "h;d\\\\iS``g", args);
	}

	internal bool TryMatch(string first, string second)
	{
		object[] args = new object[3]
		{
			this,
			first,
			second
		};
		// The result is unboxed, so a null or non-bool result throws.
		return (bool)ResourceHost.GetInvoker().Call(ResourceHost.GetStream(), "-0+1NiS``g", args);
	}

	internal static ConfigRecord LoadConfig()
	{
		return (ConfigRecord)ResourceHost.GetInvoker().Call(ResourceHost.GetStream(), "dGsEPiS``j", null);
	}

	internal static ConfigRecord LoadOptions()
	{
		return (ConfigRecord)ResourceHost.GetInvoker().Call(ResourceHost.GetStream(), ";WHs&iS``j", null);
	}

	internal static void Reset()
	{
		ResourceHost.GetInvoker().Run(ResourceHost.GetStream(), "*965EiS``b", null);
	}

	internal decimal ComputeScore()
	{
		object[] args = new object[1]
		{
			this
		};
		// The cast to decimal unboxes, so the invoked entry must return a boxed decimal.
		return (decimal)ResourceHost.GetInvoker().Call(ResourceHost.GetStream(), "_rKqBiS``p", args);
	}

	internal decimal GetLimit()
	{
		object[] args = new object[1]
		{
			this
		};
		return (decimal)ResourceHost.GetInvoker().Call(ResourceHost.GetStream(), "]]82;iS``m", args);
	}

	internal void Refresh()
	{
		object[] args = new object[1]
		{
			this
		};
		ResourceHost.GetInvoker().Run(ResourceHost.GetStream(), "F5uHGiS`aD", args);
	}

	private static bool CheckFrame(FrameInfo frame)
	{
		object[] args = new object[1]
		{
			frame
		};
		return (bool)ResourceHost.GetInvoker().Call(ResourceHost.GetStream(), "C?+L>iS``n", args);
	}

	internal string GetName()
	{
		object[] args = new object[1]
		{
			this
		};
		return (string)ResourceHost.GetInvoker().Call(ResourceHost.GetStream(), "`oH7EiS``s", args);
	}

	private string FormatFrame(FrameInfo frame)
	{
		object[] args = new object[2]
		{
			this,
			frame
		};
		return (string)ResourceHost.GetInvoker().Call(ResourceHost.GetStream(), ")WU#CiS``t", args);
	}

	internal Profile GetProfile()
	{
		object[] args = new object[1]
		{
			this
		};
		return (Profile)ResourceHost.GetInvoker().Call(ResourceHost.GetStream(), "GN7lKiS``r", args);
	}

	/// <summary>
	/// The values travel boxed in the array, so the invoked code's changes reach the caller only
	/// through the copy-back below.
	/// </summary>
	private static void InitializeFields(ref StateBlock stateBlock, ref int counterValue, ref int flagValue)
	{
		object[] args = new object[3]
		{
			stateBlock,
			counterValue,
			flagValue
		};
		ResourceInvoker invoker = ResourceHost.GetInvoker();
		Stream stream = ResourceHost.GetStream();
		try
		{
			invoker.Run(stream, "B]J:<iS`a8", args);
		}
		finally
		{
			// This copy-back sits in finally, so the three fields take whatever the array holds
			// even when Run throws; the exception still propagates.
			stateBlock = (StateBlock)args[0];
			counterValue = (int)args[1];
			flagValue = (int)args[2];
		}
	}

	private void Start()
	{
		object[] args = new object[1]
		{
			this
		};
		ResourceHost.GetInvoker().Run(ResourceHost.GetStream(), "ro<2(iS`a?", args);
	}
}
