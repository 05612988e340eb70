/*
 * Every member except the accessors for the static current instance hands its work to
 * ResourceLoader3.GetInstance(). Void members call aeto and value-returning members call aeov,
 * each passing ResourceLoader3.GetResourceStream(), a fixed key string and an object array of
 * arguments, with instance members putting this first. Results come back as object and are cast to
 * the declared type, so a type mismatch surfaces as an InvalidCastException at the call site. Both
 * constructors also take this route, so the static one runs the loader before any static member is
 * used, and each new instance gets its entries list from LoadEntries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;

internal sealed class AssemblyBridge
{
	/// <summary>
	/// Immutable key/value pair; its fields are set once by the constructor and cannot change
	/// afterwards.
	/// </summary>
	internal struct StringPair
	{
		internal readonly string Key;

		internal readonly string Value;

		internal StringPair(string key, string value)
		{
			Key = key;
			Value = value;
		}
	}

	private bool isReady;

	internal static bool isInitialized;

	/// <summary>
	/// Shared by every instance; being readonly, the dictionary reference can only be assigned
	/// during static initialization, though its contents can still change.
	/// </summary>
	internal static readonly Dictionary<string, ModuleEntry> typeCache;

	internal string[] names;

	internal string path;

	internal DateTime createdAt;

	internal DateTime modifiedAt;

	internal Settings info;

	internal List<ModuleEntry> entries;

	/// <summary>
	/// Single process-wide instance slot, written only through SetCurrent and read through
	/// GetCurrent, with no locking around either.
	/// </summary>
	private static AssemblyBridge current;

	internal static StringBucket<string> primaryStrings;

	internal static StringBucket<string> secondaryStrings;

	internal static readonly StringPair[] pairs;

	/// <summary>
	/// Passes the entries field by reference, so whatever list the loader leaves in the argument
	/// array becomes this instance's entries.
	/// </summary>
	public AssemblyBridge()
	{
		LoadEntries(ref entries);
	}

	/// <summary>
	/// Runs once, before the first instance is created or any static member is used, and takes no
	/// arguments.
	/// </summary>
	static AssemblyBridge()
	{
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), ";]m!MMm:8j", null);
	}

	/// <summary>
	/// Overload that adds a boolean as a fourth argument after this, the name and the assembly.
	/// </summary>
	internal void Report(string name, Assembly assembly, bool flag)
	{
		object[] obj = new object[4] {null, null, null, null};
		obj[0] = this;
		obj[1] = name;
		obj[2] = assembly;
		// The bool is boxed into the object array; GetObjectValue returns the boxed value for the
		// receiver to read.
		obj[3] = RuntimeHelpers.GetObjectValue(flag);
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "mYQm^MMm:[", obj);
	}

	internal void Report(string name, Assembly assembly)
	{
		object[] obj = new object[3] {null, null, null};
		obj[0] = this;
		obj[1] = name;
		obj[2] = assembly;
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "@#9i%MMm:Z", obj);
	}

	internal static void Initialize()
	{
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), ";i-HmMMm:F", null);
	}

	private static Stream OpenStream(string name, Assembly assembly)
	{
		// Two-argument form; the three-argument OpenStream overload adds a boolean, and each
		// overload uses a different key.
		return (Stream)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "-Ad\\@MMm;1", new object[2] { name, assembly });
	}

	internal void Report(Stream stream)
	{
		object[] obj = new object[2] {null, null};
		obj[0] = this;
		obj[1] = stream;
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "c\\[U?MMm;F", obj);
	}

	internal static Settings GetSettings()
	{
		// The result is cast straight to Settings, so a null result passes through unchanged.
		return (Settings)RuntimeHelpers.GetObjectValue(ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "9Sn^fMMm8j", null));
	}

	internal static Settings GetDefaults()
	{
		return (Settings)RuntimeHelpers.GetObjectValue(ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "*Jo`7MMm8l", null));
	}

	internal static Settings GetSettingsFor(ModuleEntry entry)
	{
		return (Settings)RuntimeHelpers.GetObjectValue(ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "9o4ggMMm94", new object[1] { entry }));
	}

	/// <summary>
	/// Unboxes the result to bool, so a null or non-bool result throws at the cast.
	/// </summary>
	internal bool Validate(Stream stream)
	{
		return (bool)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "nVN3aMMm9%", new object[2] { this, stream });
	}

	internal static string Resolve(string name)
	{
		return (string)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "Mi!CPMMm:*", new object[1] { name });
	}

	internal static bool Compare(string first, string second)
	{
		return (bool)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "oSJNdMMm:-", new object[2] { first, second });
	}

	/// <summary>
	/// Same shape as the two-string Compare, with a ParseContext appended and a different key, so
	/// the two overloads are not interchangeable.
	/// </summary>
	internal static bool Compare(string first, string second, ParseContext context)
	{
		return (bool)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "N/3FPMMm:`", new object[3] { first, second, context });
	}

	/// <summary>
	/// Byte-array variant; the name travels as the third argument.
	/// </summary>
	internal static bool Compare(byte[] first, byte[] second, string name)
	{
		return (bool)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "s+lVnMMm:p", new object[3] { first, second, name });
	}

	private static Stream OpenStream(string name, Assembly assembly, bool flag)
	{
		return (Stream)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "k(ntUMMm;5", new object[3] { name, assembly, flag });
	}

	private static string GetResourceName(string name, Assembly assembly)
	{
		return (string)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "XGDgpMMm;9", new object[2] { name, assembly });
	}

	private static string GetAssemblyName(Assembly assembly)
	{
		return (string)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), ")2O62MMm;9", new object[1] { assembly });
	}

	private static Stream GetManifestStream(Assembly assembly, string name)
	{
		return (Stream)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "1l[HRMMm;M", new object[2] { assembly, name });
	}

	private static Stream LoadStream(string name)
	{
		return (Stream)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "$&sn'MMm;P", new object[1] { name });
	}

	internal static StringBucket<string> GetStrings(string name, ParseContext context)
	{
		return (StringBucket<string>)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "kDbF[MMm;h", new object[2] { name, context });
	}

	private static XmlNodeList SelectNodes(string name)
	{
		return (XmlNodeList)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "9oY*kMMm8t", new object[1] { name });
	}

	internal static ParseContext GetNode(string name)
	{
		return (ParseContext)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), ")3'T7MMm9!", new object[1] { name });
	}

	private static bool IsMatch(string name)
	{
		return (bool)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "duB<GMMm8j", new object[1] { name });
	}

	private static bool IsValid(string name)
	{
		return (bool)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "JW5VJMMm8l", new object[1] { name });
	}

	/// <summary>
	/// Returns null until SetCurrent has been called.
	/// </summary>
	private static AssemblyBridge GetCurrent()
	{
		return current;
	}

	internal static void SetCurrent(AssemblyBridge bridge)
	{
		current = bridge;
	}

	/// <summary>
	/// The list travels in a one-element array because the receiver works on an object array and
	/// cannot write to a ref parameter directly.
	/// </summary>
	private static void LoadEntries(ref List<ModuleEntry> list)
	{
		object[] arguments = new object[1] { list };
		try
		{
			ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "r/-GmMMm:!", arguments);
		}
		finally
		{
			// Runs in finally so the caller's list reflects whatever the receiver left in
			// arguments[0], even when the call throws; a non-List value there throws on the cast.
			list = (List<ModuleEntry>)RuntimeHelpers.GetObjectValue(arguments[0]);
		}
	}
}
