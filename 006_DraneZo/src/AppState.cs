/*
 * Holds a handle, a label and two integer fields, and sends the work of every method except
 * GetInstance to a routine reached through EmbeddedResourceLoader. Each call fetches the loader's
 * Invoker and resource stream, then passes a string key and an argument array that usually holds
 * this. acrm calls return an object that is cast to the method's declared type, and acoj calls
 * return nothing. Construction fills four fields through LoadFields and then calls Initialize, and
 * the static constructor makes one call with no arguments before any of this runs.
 */
using System.IO;

internal sealed class AppState
{
	/// <summary>
	/// GetInstance returns this field directly without creating anything, so callers get null until
	/// it has been assigned.
	/// </summary>
	internal static AppState instance;

	private vhp handle;

	private string primaryText;

	private string secondaryText;

	private string label;

	private bool enabled;

	private int firstValue;

	private int secondValue;

	public AppState()
	{
		// The fields are filled first so that Initialize, which receives this, sees them already
		// set.
		LoadFields(ref handle, ref label, ref firstValue, ref secondValue);
		Initialize();
	}

	static AppState()
	{
		// A static constructor runs once, before the first instance is created or any static
		// member is used, so this call comes before every other call made through the class.
		Invoker invoker = EmbeddedResourceLoader.GetInstance();
		Stream stream = EmbeddedResourceLoader.GetResourceStream();
		invoker.acoj(stream, "^8Ia#V51$.", null);
	}

	public static AppState GetInstance()
	{
		return instance;
	}

	private static void Register(AppState state)
	{
		object[] args = new object[] { state };
		Invoker invoker = EmbeddedResourceLoader.GetInstance();
		Stream stream = EmbeddedResourceLoader.GetResourceStream();
		invoker.acoj(stream, "=/VgfV51$.", args);
	}

	internal bool CheckCode(string first, string second)
	{
		object[] args = new object[] { this, first, second };
		// Unboxing to bool throws if the routine returns null or a value that is not a bool; the
		// decimal casts below behave the same way.
		return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "dANb6V51$,", args);
	}

	internal void Commit()
	{
		object[] args = new object[] { this };
		Invoker invoker = EmbeddedResourceLoader.GetInstance();
		Stream stream = EmbeddedResourceLoader.GetResourceStream();
		invoker.acoj(stream, "s/2WdV51$R", args);
	}

	internal static ehj LoadPrimaryHandle()
	{
		return (ehj)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "b,;#/V51$4", null);
	}

	internal eku GetRecord()
	{
		object[] args = new object[] { this };
		return (eku)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "1T.\"BV51$1", args);
	}

	internal static ehj LoadSecondaryHandle()
	{
		return (ehj)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), ":T't^V51$4", null);
	}

	internal static void Reset()
	{
		Invoker invoker = EmbeddedResourceLoader.GetInstance();
		Stream stream = EmbeddedResourceLoader.GetResourceStream();
		invoker.acoj(stream, "/uPJ=V51$.", null);
	}

	internal decimal ComputeAmount()
	{
		object[] args = new object[] { this };
		return (decimal)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), ")lKI*V51$2", args);
	}

	internal decimal ComputeTotal()
	{
		object[] args = new object[] { this };
		return (decimal)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "9W+Y[V51$?", args);
	}

	internal void Flush()
	{
		object[] args = new object[] { this };
		Invoker invoker = EmbeddedResourceLoader.GetInstance();
		Stream stream = EmbeddedResourceLoader.GetResourceStream();
		invoker.acoj(stream, "hl!6DV51$Z", args);
	}

	private static bool Accepts(xqm item)
	{
		object[] args = new object[] { item };
		return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "Ju>B<V51$=", args);
	}

	internal string GetLabel()
	{
		object[] args = new object[] { this };
		return (string)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "cDRG3V51$=", args);
	}

	internal ksj GetSnapshot()
	{
		object[] args = new object[] { this };
		return (ksj)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "_5F'&V51$>", args);
	}

	private static void LoadFields(ref vhp handle, ref string label, ref int firstValue, ref int secondValue)
	{
		// A ref parameter cannot be stored in an object array, so the current values are copied
		// into slots that the invoked routine can overwrite.
		object[] args = new object[4];
		args[0] = handle;
		args[1] = label;
		args[2] = firstValue;
		args[3] = secondValue;
		Invoker invoker = EmbeddedResourceLoader.GetInstance();
		Stream stream = EmbeddedResourceLoader.GetResourceStream();
		try
		{
			invoker.acoj(stream, "bGV,0V51$X", args);
		}
		finally
		{
			// This runs even when the call throws, so whatever the routine wrote to the array is
			// copied back into the caller's fields. A slot of the wrong type, or null in slot 2 or
			// 3, makes the cast throw and replaces any pending exception.
			handle = (vhp)args[0];
			label = (string)args[1];
			firstValue = (int)args[2];
			secondValue = (int)args[3];
		}
	}

	private void Initialize()
	{
		object[] args = new object[] { this };
		// This is the last step of construction, and it runs only after LoadFields has populated
		// the fields.
		EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "\\>Q*rV51$S", args);
	}
}
