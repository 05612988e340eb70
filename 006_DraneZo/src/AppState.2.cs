/*
 * Gives access to application state whose logic runs outside this class. Each method packs its
 * arguments into an object array, adding `this` where needed. It hands that array, a key string
 * and the stream from `Host.GetStream` to the invoker from `Host.GetInvoker`, then casts any
 * `Evaluate` result to the declared return type. The static constructor makes one `Execute` call
 * before any member is used. The instance constructor fills the fields through `LoadState` before
 * `Initialize` runs, so `Initialize` sees populated fields.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class AppState
{
	internal static AppState instance;
	private StateInfo state;
	private string name;
	private string path;
	private int count;
	private int total;
	private readonly List<string> items;

	public AppState()
	{
		// `LoadState` writes the four fields back through `ref`. The readonly `items` may only be
		// passed by `ref` inside a constructor, so this call cannot move into another method.
		LoadState(ref state, ref count, ref total, ref items);
		Initialize();
	}

	static AppState()
	{
		// Runs once per type, before the first instance or static member is used. If it throws,
		// later uses of the type fail with `TypeInitializationException`.
		Host.GetInvoker().Execute(Host.GetStream(), "Om(ibjlGUZ", null);
	}

	public static AppState GetInstance()
	{
		// Returns the static field as it stands. No code in this class assigns it or creates an
		// instance for it.
		return instance;
	}

	private static void Attach(AppState appState)
	{
		object[] args = new object[] { appState };
		Host.GetInvoker().Execute(Host.GetStream(), "cKO<JjlGUW", args);
	}

	internal bool Matches( string fontName, string outputFileName )
	{
		object[] args = new object[] { this, fontName, outputFileName };
		// The result is unboxed to `bool`, so a null or non-bool result from `Evaluate` throws
		// here instead of returning false.
		return (bool)Host.GetInvoker().Evaluate(Host.GetStream(), "($O];jlGUW", args);
	}

	internal static Settings GetSettings()
	{
		return (Settings)Host.GetInvoker().Evaluate(Host.GetStream(), "C$=U:jlGTt", null);
	}

	internal static bool IsEnabled()
	{
		return (bool)Host.GetInvoker().Evaluate(Host.GetStream(), "F6MZDjlGTu", null);
	}

	internal static Settings GetSettings( DocumentOption document )
	{
		object[] args = new object[] { document };
		return (Settings)Host.GetInvoker().Evaluate(Host.GetStream(), "*9cGBjlGTu", args);
	}

	internal static Settings GetDefaults()
	{
		return (Settings)Host.GetInvoker().Evaluate(Host.GetStream(), "lKI9fjlGTu", null);
	}

	internal static void Reset()
	{
		Host.GetInvoker().Execute(Host.GetStream(), "J*>qPjlGUZ", null);
	}

	internal decimal GetTotal()
	{
		object[] args = new object[] { this };
		return (decimal)Host.GetInvoker().Evaluate(Host.GetStream(), "\\`i)5jlGU.", args);
	}

	internal decimal GetAverage()
	{
		object[] args = new object[] { this };
		return (decimal)Host.GetInvoker().Evaluate(Host.GetStream(), "Ep2QCjlGU+", args);
	}

	internal void Flush()
	{
		object[] args = new object[] { this };
		Host.GetInvoker().Execute(Host.GetStream(), "g?@SVjlGUQ", args);
	}

	private static bool Validate( ItemInfo doc )
	{
		object[] args = new object[] { doc };
		return (bool)Host.GetInvoker().Evaluate(Host.GetStream(), ".-T^NjlGU,", args);
	}

	internal string GetName()
	{
		object[] args = new object[] { this };
		return (string)Host.GetInvoker().Evaluate(Host.GetStream(), "(?jf<jlGU)", args);
	}

	internal StateHandler GetHandler()
	{
		object[] args = new object[] { this };
		return (StateHandler)Host.GetInvoker().Evaluate(Host.GetStream(), ";<['\"jlGU'", args);
	}

	internal static void Shutdown()
	{
		Host.GetInvoker().Execute(Host.GetStream(), "($O];jlGUZ", null);
	}

	/// <summary>
	/// The ints are boxed into the array, so the invoker can only change the array slots. The
	/// values are read back out afterwards.
	/// </summary>
	private static void LoadState( ref StateInfo doc, ref int voutput, ref int vsource, ref List<string> flstName )
	{
		object[] args = new object[] { doc, voutput, vsource, flstName };
		ResourceInvoker invoker = Host.GetInvoker();
		Stream stream = Host.GetStream();
		try
		{
			invoker.Execute(stream, ":[$iujlGUM", args);
		}
		finally
		{
			// Runs in `finally`, so the caller's fields take whatever the array holds even when
			// `Execute` throws.
			doc = (StateInfo)args[0];
			voutput = (int)args[1];
			vsource = (int)args[2];
			flstName = (List<string>)args[3];
		}
	}

	private void Initialize()
	{
		object[] args = new object[] { this };
		Host.GetInvoker().Execute(Host.GetStream(), "5j77fjlGUL", args);
	}
}
