/*
 * Keeps per-instance load state (a loaded flag, manifest, item list, names, location and
 * timestamps) and shared static caches, while nearly every member body forwards to one invoker
 * taken from ResourceHost. Each forwarding call passes the stream from ResourceHost.aefp(), a
 * fixed key string and an object array of arguments, with the instance itself first for instance
 * members. hcxx is used where nothing comes back, and hdfq where the result is cast to the
 * declared return type. Construction runs Initialize, which lets the invoked code fill the loaded
 * flag, manifest and item list through ref parameters. GetCurrent and SetCurrent are the only
 * members that touch the static current field directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

internal sealed class AssemblyResources
{
	/// <summary>
	/// Immutable pair of two strings; knownNames is an array of these.
	/// </summary>
	internal struct NamePair
	{
		internal readonly string Name;

		internal readonly string Value;

		internal NamePair(string name, string value)
		{
			Name = name;
			Value = value;
		}
	}

	/// <summary>
	/// Filled by Initialize during construction rather than assigned by the constructor itself.
	/// </summary>
	private bool loaded;

	internal static bool initialized;

	internal static readonly Dictionary<string, AssemblyInfo> TypeCache;

	internal string[] names;

	internal string location;

	internal DateTime created;

	internal DateTime modified;

	internal Manifest manifest;

	internal List<AssemblyInfo> items;

	/// <summary>
	/// Shared instance read by GetCurrent and replaced by SetCurrent; no other member of this class
	/// assigns it directly.
	/// </summary>
	private static AssemblyResources current;

	internal static Lookup<string> nameCache;

	internal static Lookup<string> pathCache;

	internal static readonly NamePair[] knownNames;

	/// <summary>
	/// The three instance fields are passed by reference, so whatever the invoked code stores in
	/// them stays on the new object.
	/// </summary>
	public AssemblyResources()
	{
		Initialize(ref loaded, ref manifest, ref items);
	}

	/// <summary>
	/// Passes this instance, the name, the assembly and the flag in that order; the overload below
	/// uses its own key and leaves out the flag.
	/// </summary>
	internal void Dispatch(string name, Assembly assembly, bool flag)
	{
		ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hcxx(ResourceHost.aefp(), "E/op:Mi*>m", new object[4] { this, name, assembly, flag });
	}

	internal void Dispatch(string name, Assembly assembly)
	{
		ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hcxx(ResourceHost.aefp(), "5)tV]Mi*>q", new object[3] { this, name, assembly });
	}

	internal static void Reset()
	{
		Invoker invoker = ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd();
		invoker.hcxx(ResourceHost.aefp(), ",*%YAMi*>m", null);
	}

	/// <summary>
	/// Returns the hdfq result cast to Stream, so a non-null result of another type throws
	/// InvalidCastException.
	/// </summary>
	private static Stream OpenResource(string name, Assembly assembly)
	{
		return (Stream)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "A<)Y.Mi*?g", new object[2] { name, assembly });
	}

	internal void Dispatch(Stream stream)
	{
		ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hcxx(ResourceHost.aefp(), "R?!8cMi*?k", new object[2] { this, stream });
	}

	/// <summary>
	/// The type initializer runs before any static member is first used or an instance is created,
	/// so this argument-less forwarded call comes ahead of all other use of the class.
	/// </summary>
	static AssemblyResources()
	{
		Invoker invoker = ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd();
		invoker.hcxx(ResourceHost.aefp(), "+HDG?Mi*>l", null);
	}

	internal static Manifest GetPrimaryManifest()
	{
		return (Manifest)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "l]7$aMi*@i", null);
	}

	internal static Manifest GetSecondaryManifest()
	{
		return (Manifest)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "LQ@FRMi*@k", null);
	}

	internal static Manifest GetManifest(AssemblyInfo info)
	{
		return (Manifest)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "8WSjiMi*@l", new object[1] { info });
	}

	/// <summary>
	/// The result is unboxed to bool, so a null or non-bool result throws at the cast.
	/// </summary>
	internal bool Validate(Stream stream)
	{
		return (bool)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "0TV3PMi*@n", new object[2] { this, stream });
	}

	internal static string ResolveName(string name)
	{
		return (string)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "<KE,uMi*@r", new object[1] { name });
	}

	internal static bool Compare(string first, string second)
	{
		return (bool)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "7?<FeMi*@s", new object[2] { first, second });
	}

	/// <summary>
	/// Same two strings as the overload above, with the Filter2 added as a third argument under a
	/// different key.
	/// </summary>
	internal static bool Compare(string first, string second, Filter2 filter)
	{
		return (bool)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "&<Dg0Mi*A,", new object[3] { first, second, filter });
	}

	internal static bool Compare(byte[] first, byte[] second, string name)
	{
		return (bool)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "EK?*<Mi*AI", new object[3] { first, second, name });
	}

	private static Stream OpenStream(string name, Assembly assembly, bool flag)
	{
		return (Stream)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "&<Dg0Mi*AU", new object[3] { name, assembly, flag });
	}

	private static string GetResourceName(string name, Assembly assembly)
	{
		return (string)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "8WSjiMi*AZ", new object[2] { name, assembly });
	}

	private static string GetAssemblyName(Assembly assembly)
	{
		return (string)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "i/`kVMi*A[", new object[1] { assembly });
	}

	private static Stream OpenAssemblyStream(Assembly assembly, string name)
	{
		return (Stream)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), ">`Xl'Mi*A[", new object[2] { assembly, name });
	}

	private static Stream OpenFile(string path)
	{
		return (Stream)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), ";icosMi*AL", new object[1] { path });
	}

	internal static Lookup<string> Lookup(string name, Filter2 filter)
	{
		return (Lookup<string>)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "acDF?Mi*AN", new object[2] { name, filter });
	}

	private static System.Xml.XmlNodeList SelectNodes(string text)
	{
		return (System.Xml.XmlNodeList)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "I#j8GMi*A`", new object[1] { text });
	}

	internal static Filter2 Find(string name)
	{
		return (Filter2)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), ":QLKoMi*Aa", new object[1] { name });
	}

	private static bool IsMatch(string name)
	{
		return (bool)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "_N0\\8Mi*?!", new object[1] { name });
	}

	private static bool IsValid(string name)
	{
		return (bool)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "(6=H6Mi*?#", new object[1] { name });
	}

	/// <summary>
	/// Reads the shared field directly without forwarding; nothing here checks it for null.
	/// </summary>
	private static AssemblyResources GetCurrent()
	{
		AssemblyResources result = current;
		return result;
	}

	internal static void SetCurrent(AssemblyResources value)
	{
		current = value;
	}

	/// <summary>
	/// ref parameters can't be stored in an object array, so their current values are boxed into
	/// one, handed to the invoker, and read back afterwards.
	/// </summary>
	private static void Initialize(ref bool loadedFlag, ref Manifest manifestValue, ref List<AssemblyInfo> itemList)
	{
		object[] array = new object[3] { loadedFlag, manifestValue, itemList };
		Invoker invoker = ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd();
		Stream stream = ResourceHost.aefp();
		try
		{
			invoker.hcxx(stream, "Bo\\13Mi*>k", array);
		}
		finally
		{
			// Copy-back sits in finally so values the invoked code wrote into the array before a
			// failure still reach the caller's fields; each cast throws if a slot holds an object
			// of another type.
			loadedFlag = (bool)array[0];
			manifestValue = (Manifest)array[1];
			itemList = (List<AssemblyInfo>)array[2];
		}
	}
}
