/*
 * Lazily builds a single shared di runtime and hands out ScriptEngine instances over it, running
 * an embedded resource once when the runtime is first created.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

internal static class ScriptHost3
{
	public static string GetResourceName()
	{
		return StringTable5.Lookup(-844755741);
	}

	public static Stream GetResourceStream()
	{
		if (ScriptHost3.resourceStream == null)
		{
			ScriptHost3.resourceStream = ee.adpv(typeof(ScriptHost3).Assembly.GetManifestResourceStream("74501af58e244b9a1340166cbdd51c04"), ScriptHost3.ResourceKeyPlaceholder, ScriptHost3.GetResourceName());
		}
		return ScriptHost3.resourceStream;
	}

	internal static void Initialize(ScriptEngine engine)
	{
		object[] array = new object[1];
		array[0] = engine;
		ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), "9u+Z``Pfg;", array);
	}

	/// <summary>
	/// Synchronized locks on the type, so only one caller creates the runtime. Every call returns a
	/// new engine, but only the creating call runs Initialize. Initialize calls GetEngine again,
	/// which re-enters the same lock, finds the runtime set and skips initialization.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public static ScriptEngine GetEngine()
	{
		bool flag = false;
		if (ScriptHost3.runtime == null)
		{
			ScriptHost3.runtime = new di();
			flag = true;
		}
		ScriptEngine engine = new ScriptEngine(ScriptHost3.runtime);
		if (flag)
		{
			ScriptHost3.Initialize(engine);
		}
		return engine;
	}

	private static readonly byte[] ResourceKeyPlaceholder = new byte[] { 0x00, 0x00, 0x00, 0x00 };

	private static di runtime = null;

	[ThreadStatic]
	private static Stream resourceStream = null;
}
