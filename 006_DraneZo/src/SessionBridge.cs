using System.Collections.Generic;
using System.IO;

/// <summary>
/// Each member forwards to a routine chosen by the string key passed with it. Changing a key
/// selects a different routine.
/// </summary>
internal sealed class SessionBridge
{
	internal static SessionBridge instance;

	private SessionToken token;

	private string primaryText;

	private string secondaryText;

	private int firstCounter;

	private int secondCounter;

	private readonly List<string> entries;

	/// <summary>
	/// Runs once, before any static or instance member of this type is first used.
	/// </summary>
	static SessionBridge()
	{
		ResourceInvoker invoker = ResourceLoader3.GetInstance();
		Stream stream = ResourceLoader3.GetResourceStream();
		invoker.aeto(stream, "r.p;kMMm;K", null);
	}

	public SessionBridge()
	{
		// LoadState must come first so Initialize sees the loaded token, counters and entries. It
		// also has to stay in the constructor, because the readonly entries field can be passed by
		// ref only there.
		LoadState(ref token, ref firstCounter, ref secondCounter, ref entries);
		Initialize();
	}

	public static SessionBridge GetInstance()
	{
		// Returns null until something assigns instance.
		return instance;
	}

	private static void Attach(SessionBridge bridge)
	{
		object[] args = new object[] { bridge };
		ResourceInvoker invoker = ResourceLoader3.GetInstance();
		Stream stream = ResourceLoader3.GetResourceStream();
		invoker.aeto(stream, "^PIi.MMm;N", args);
	}

	internal bool MatchesKey(string string1, string string2)
	{
		object[] args = new object[] { this, string1, string2 };
		// The unboxing cast throws if the routine returns null or anything other than a bool.
		return (bool)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "G_h<<MMm;N", args);
	}

	internal static SessionState GetSession()
	{
		return (SessionState)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "\"Gi\"rMMm;f", null);
	}

	internal static bool IsEnabled()
	{
		return (bool)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), ")Mj?3MMm;e", null);
	}

	internal static SessionState GetSession(DocumentFormat format)
	{
		object[] args = new object[] { format };
		return (SessionState)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "EJTR5MMm;e", args);
	}

	internal static SessionState GetRoot()
	{
		return (SessionState)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "K8>JGMMm;e", null);
	}

	internal static void Flush()
	{
		ResourceInvoker invoker = ResourceLoader3.GetInstance();
		Stream stream = ResourceLoader3.GetResourceStream();
		invoker.aeto(stream, "/r5IGMMm;K", null);
	}

	internal decimal ComputeTotal()
	{
		object[] args = new object[] { this };
		// Unboxing needs an exact boxed decimal. Any other numeric type, or null, throws.
		return (decimal)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "e;0'CMMm;g", args);
	}

	internal decimal ComputeTax()
	{
		object[] args = new object[] { this };
		return (decimal)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), ")i0H4MMm;j", args);
	}

	internal void Refresh()
	{
		object[] args = new object[] { this };
		ResourceInvoker invoker = ResourceLoader3.GetInstance();
		Stream stream = ResourceLoader3.GetResourceStream();
		invoker.aeto(stream, "Z\\XR\"MMm;T", args);
	}

	private static bool IsSupported(ScriptEntity entity)
	{
		object[] args = new object[] { entity };
		return (bool)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "7>Qn^MMm;i", args);
	}

	internal string GetLabel()
	{
		object[] args = new object[] { this };
		return (string)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "GDM3;MMm;\\", args);
	}

	internal DataSource GetSource()
	{
		object[] args = new object[] { this };
		return (DataSource)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "4G\\rUMMm;^", args);
	}

	internal static void Clear()
	{
		ResourceInvoker invoker = ResourceLoader3.GetInstance();
		Stream stream = ResourceLoader3.GetResourceStream();
		invoker.aeto(stream, "G_h<<MMm;K", null);
	}

	private static void LoadState(ref SessionToken sessionToken, ref int first, ref int second, ref List<string> items)
	{
		// Values are boxed into the array so the routine can replace them. The ints come back by
		// unboxing.
		object[] args = new object[4];
		args[0] = sessionToken;
		args[1] = first;
		args[2] = second;
		args[3] = items;
		ResourceInvoker invoker = ResourceLoader3.GetInstance();
		Stream stream = ResourceLoader3.GetResourceStream();
		try
		{
			invoker.aeto(stream, "0o1dJMMm;H", args);
		}
		finally
		{
			sessionToken = (SessionToken)args[0];
			first = (int)args[1];
			second = (int)args[2];
			items = (List<string>)args[3];
		}
	}

	private void Initialize()
	{
		object[] args = new object[] { this };
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "4G\\rUMMm;I", args);
	}
}
