/*
 * Holds resource-loading state and forwards nearly all work to ResourceLoader2's dynamic invoker.
 * Each forwarding method packs its arguments into an object array, opens a fresh stream with
 * ResourceLoader2.OpenResourceStream, and selects its target by a string identifier. It calls adyr
 * when it needs a result, cast to the expected type, or adzf when there is none. Instance methods
 * put this first in the array, and a shared instance is kept through SetInstance and GetInstance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceLoader4
{
	/// <summary>
	/// Immutable pair of strings, set once by its constructor.
	/// </summary>
	internal struct ResourceEntry
	{
		internal readonly string Key;

		internal readonly string Value;

		internal ResourceEntry(string key, string value)
		{
			Key = key;
			Value = value;
		}
	}

	private bool loaded;

	internal static bool IsInitialized;

	internal static readonly Dictionary<string, yst> ResourceCache;

	internal string[] NameList;

	internal string SourceName;

	internal DateTime ModifiedTime;

	internal DateTime CheckedTime;

	internal gtx Config;

	internal List<yst> Items;

	/// <summary>
	/// Written only by SetInstance.
	/// </summary>
	private static ResourceLoader4 instance;

	internal static gvd<string> NameSetA;

	internal static gvd<string> NameSetB;

	internal static readonly ResourceEntry[] ResourceEntries;

	public ResourceLoader4()
	{
		// Items is filled by reference during construction, before any other instance member can
		// run.
		LoadItems(ref Items);
	}

	static ResourceLoader4()
	{
		// No arguments are passed. The language runs this once, before the first instance is
		// created or any static member is accessed.
		object[] args = null;
		ResourceLoader2.GetInstance().adzf(ResourceLoader2.OpenResourceStream(), "<PZGda2Z)b", args);
	}

	internal void RunLoader(string name, Assembly assembly, bool flag)
	{
		// The array ends up ordered this, name, assembly, flag. The slots are assigned separately,
		// but this still comes first, as in the other instance forwarders.
		object[] array = new object[4] { null, name, assembly, null };
		array[0] = this;
		array[3] = flag;
		object[] args = array;
		ResourceLoader2.GetInstance().adzf(ResourceLoader2.OpenResourceStream(), "ZbXDma2Z)n", args);
	}

	internal void RunLoader(string name, Assembly assembly)
	{
		// new object[3] starts with every slot null. args and array refer to the same array, so
		// writes through either name fill it.
		object[] array = new object[3];
		object[] args = array;
		array[0] = this;
		args[1] = name;
		args[2] = assembly;
		ResourceLoader2.GetInstance().adzf(ResourceLoader2.OpenResourceStream(), "5/>\"Ma2Z*%", args);
	}

	internal static void RunStaticInit()
	{
		object[] args = null;
		ResourceLoader2.GetInstance().adzf(ResourceLoader2.OpenResourceStream(), "GJM&1a2Z)l", args);
	}

	private static Stream OpenResource(string name, Assembly assembly)
	{
		object[] args = new object[2] { name, assembly };
		// The object result is cast to Stream. A result of another type throws
		// InvalidCastException, and a null result passes through unchanged.
		return (Stream)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "8\\i0Xa2Z)8", args);
	}

	internal void RunLoader(Stream stream)
	{
		object[] args = new object[2]
		{
			this,
			stream
		};
		ResourceLoader2.GetInstance().adzf(ResourceLoader2.OpenResourceStream(), ":Vaf^a2Z)?", args);
	}

	internal static gtx LoadConfig()
	{
		object[] args = null;
		return (gtx)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "bJ:s0a2Z(P", args);
	}

	internal static gtx LoadDefaultConfig()
	{
		object[] args = null;
		return (gtx)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "g;(P?a2Z(R", args);
	}

	internal static gtx LoadConfigFor(yst item)
	{
		object[] args = new object[1] { item };
		return (gtx)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "`PB=*a2Z(\\", args);
	}

	internal bool ValidateStream(Stream stream)
	{
		object[] args = new object[2]
		{
			this,
			stream
		};
		// The result is unboxed to bool, so a null or non-bool result throws at this cast.
		return (bool)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "NPNBGa2Z(^", args);
	}

	internal static string ProcessText(string text)
	{
		object[] args = new object[1] { text };
		return (string)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "K>GC>a2Z*>", args);
	}

	internal static bool Compare(string first, string second)
	{
		object[] args = new object[2] { first, second };
		return (bool)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "PJP)Na2Z*u", args);
	}

	/// <summary>
	/// The Compare overloads differ only in argument count and types; each forwards to its own
	/// target identifier.
	/// </summary>
	internal static bool Compare(string first, string second, kbx node)
	{
		object[] args = new object[3] { first, second, node };
		return (bool)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "g;1V@a2Z)`", args);
	}

	internal static bool Compare(byte[] first, byte[] second, string name)
	{
		object[] args = new object[3] { first, second, name };
		return (bool)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "+i2\"1a2Z)p", args);
	}

	private static Stream OpenResource(string name, Assembly assembly, bool flag)
	{
		object[] args = new object[3] { name, assembly, flag };
		return (Stream)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "ahbg/a2Z)u", args);
	}

	private static string FindResourceName(string name, Assembly assembly)
	{
		object[] args = new object[2] { name, assembly };
		return (string)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "QGLDQa2Z*&", args);
	}

	private static string GetAssemblyName(Assembly assembly)
	{
		object[] args = new object[1] { assembly };
		return (string)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "eA8u:a2Z*3", args);
	}

	private static Stream OpenManifestStream(Assembly assembly, string name)
	{
		object[] args = new object[2] { assembly, name };
		return (Stream)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "kJ4pLa2Z)V", args);
	}

	private static Stream OpenFileStream(string path)
	{
		object[] args = new object[1] { path };
		return (Stream)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), ",J_.2a2Z)`", args);
	}

	internal static gvd<string> GetStringSet(string name, kbx node)
	{
		object[] args = new object[2] { name, node };
		return (gvd<string>)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "=2;Yfa2Z)[", args);
	}

	private static XmlNodeList SelectNodes(string path)
	{
		object[] args = new object[1] { path };
		return (XmlNodeList)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), ":;F]]a2Z)m", args);
	}

	internal static kbx LoadNode(string text)
	{
		object[] args = new object[1] { text };
		return (kbx)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "2o*8Fa2Z)n", args);
	}

	private static bool CheckNameA(string name)
	{
		object[] args = new object[1] { name };
		return (bool)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "4M\\eKa2Z)-", args);
	}

	private static bool CheckNameB(string name)
	{
		object[] args = new object[1] { name };
		return (bool)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "I)*S6a2Z):", args);
	}

	private static ResourceLoader4 GetInstance()
	{
		// Returns whatever SetInstance last stored, or null if it was never called.
		return instance;
	}

	internal static void SetInstance(ResourceLoader4 value)
	{
		instance = value;
	}

	private static void LoadItems(ref List<yst> items)
	{
		// The list goes in slot 0 and is read back from there afterwards, so a replacement placed
		// in that slot reaches the caller.
		object[] args = new object[1] { items };
		DynamicInvoker invoker = ResourceLoader2.GetInstance();
		Stream stream = ResourceLoader2.OpenResourceStream();
		try
		{
			invoker.adzf(stream, "A&,pra2Z)`", args);
		}
		finally
		{
			// Reading back in finally copies slot 0 to the caller's variable even when the call
			// throws. The cast throws if slot 0 holds something other than a list.
			items = (List<yst>)args[0];
		}
	}
}
