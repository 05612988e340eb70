/*
 * Routes every configuration operation through the invoker returned by ResourceHost2.GetInvoker.
 * Each method packs its inputs, usually the instance itself, into an object array and passes it
 * with ResourceHost2.GetResourceStream() and a fixed string key, using Execute for void calls and
 * Evaluate when a result is cast back. The static constructor makes one such call before any
 * instance or static member is used. An instance fills its fields through LoadDefaults and only
 * then runs Initialize.
 */
using System.Security.Cryptography;
using System.IO;
using System.Drawing.Drawing2D;


internal sealed class ConfigStore
{
	/// <summary>
	/// Read by GetInstance; nothing in this class assigns it.
	/// </summary>
	internal static ConfigStore instance;

	private SettingsBlock settings;

	private string key;

	private string culture;

	private string label;

	private bool loaded;

	private int threshold;

	private int limit;

	public ConfigStore()
	{
		// Must run before Initialize so the four fields are already filled when Initialize
		// receives this instance.
		LoadDefaults(ref settings, ref label, ref threshold, ref limit);
		Initialize();
	}

	static ConfigStore()
	{
		// Runs once per type, before the first instance is created or any static member is used.
		ResourceHost2.GetInvoker().Execute(ResourceHost2.GetResourceStream(), "4=;[3.Ounr", null);
	}

	public static ConfigStore GetInstance()
	{
		return instance;
	}

	private static void Register(ConfigStore store)
	{
		// The store is the only argument; Register is private and is not called elsewhere in this
		// class.
		object[] args = new object[1] { store };
		ResourceHost2.GetInvoker().Execute(ResourceHost2.GetResourceStream(), "a!WDi.Ounr", args);
	}

	internal bool Matches(string value, string pattern)
	{
		object[] args = new object[3] { this, value, pattern };
		// The invoker must return a boxed bool, or the cast throws InvalidCastException.
		return (bool)ResourceHost2.GetInvoker().Evaluate(ResourceHost2.GetResourceStream(), "9d_JD.Ount", args);
	}

	internal void Refresh()
	{
		object[] args = new object[1] { this };
		ResourceHost2.GetInvoker().Execute(ResourceHost2.GetResourceStream(), "BdbMa.Oupd", args);
	}

	internal static ConfigSection LoadConfig()
	{
		return (ConfigSection)ResourceHost2.GetInvoker().Evaluate(ResourceHost2.GetResourceStream(), "E$m1g.Ounl", null);
	}

	internal DocumentContext CreateContext()
	{
		object[] args = new object[1] { this };
		return (DocumentContext)ResourceHost2.GetInvoker().Evaluate(ResourceHost2.GetResourceStream(), "X!]GM.Ounk", args);
	}

	internal static ConfigSection LoadPolicy()
	{
		return (ConfigSection)ResourceHost2.GetInvoker().Evaluate(ResourceHost2.GetResourceStream(), "cR17q.Ounl", null);
	}

	internal static void Reset()
	{
		ResourceHost2.GetInvoker().Execute(ResourceHost2.GetResourceStream(), "X=#PN.Ounr", null);
	}

	internal decimal GetThreshold()
	{
		object[] args = new object[1] { this };
		// The decimal casts here and in GetLimit need an exact boxed decimal, so a boxed int or
		// double would throw.
		return (decimal)ResourceHost2.GetInvoker().Evaluate(ResourceHost2.GetResourceStream(), "K-r3%.Ounn", args);
	}

	internal decimal GetLimit()
	{
		object[] args = new object[1] { this };
		return (decimal)ResourceHost2.GetInvoker().Evaluate(ResourceHost2.GetResourceStream(), "c6k.p.Ounm", args);
	}

	internal void Flush()
	{
		object[] args = new object[1] { this };
		ResourceHost2.GetInvoker().Execute(ResourceHost2.GetResourceStream(), "?RRHW.Ouq'", args);
	}

	private static bool Accepts(EntityRef entity)
	{
		object[] args = new object[1] { entity };
		return (bool)ResourceHost2.GetInvoker().Evaluate(ResourceHost2.GetResourceStream(), "3%$7/.Ouno", args);
	}

	internal string GetLabel()
	{
		object[] args = new object[1] { this };
		return (string)ResourceHost2.GetInvoker().Evaluate(ResourceHost2.GetResourceStream(), "9IDAC.Ouno", args);
	}

	internal ProfileInfo GetProfile()
	{
		object[] args = new object[1] { this };
		return (ProfileInfo)ResourceHost2.GetInvoker().Evaluate(ResourceHost2.GetResourceStream(), "I4$Qt.Ouo-", args);
	}

	private static void LoadDefaults(ref SettingsBlock settingsBlock, ref string text, ref int first, ref int second)
	{
		// The ref values are boxed into the array because the invoker works on object[]; the
		// invoker writes its results back into the same slots.
		object[] args = new object[4];
		args[0] = settingsBlock;
		args[1] = text;
		args[2] = first;
		args[3] = second;
		ResourceInvoker invoker = ResourceHost2.GetInvoker();
		Stream stream = ResourceHost2.GetResourceStream();
		try
		{
			invoker.Execute(stream, "IOHa!.Oupn", args);
		}
		finally
		{
			// Copying back in finally means the caller's variables take whatever the array holds,
			// even when Execute throws. The int unboxing needs both slots to still hold boxed
			// ints.
			settingsBlock = (SettingsBlock)args[0];
			text = (string)args[1];
			first = (int)args[2];
			second = (int)args[3];
		}
	}

	private void Initialize()
	{
		object[] args = new object[1] { this };
		ResourceHost2.GetInvoker().Execute(ResourceHost2.GetResourceStream(), "d3pOt.Oup`", args);
	}
}
