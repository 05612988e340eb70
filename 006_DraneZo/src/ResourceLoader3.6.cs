using System;
using System.IO;
using System.Reflection;
using System.Xml;

/// <summary>
/// Every member forwards to the host returned by ResourceHost.brxg(), passing a key string and an
/// argument array. Instance members pass this first. The key selects the host routine, so changing
/// it redirects the call.
/// </summary>
internal sealed class ResourceLoader3
{
	/// <summary>
	/// An immutable key and value pair.
	/// </summary>
	private struct StringPair
	{
		internal readonly string Key;

		internal readonly string Value;

		internal StringPair(string key, string value)
		{
			Key = key;
			Value = value;
		}
	}

	private string[] entries;

	private string source;

	private DateTime startDate;

	private DateTime endDate;

	private bool loaded;

	private static ResourceLoader3 instance;

	private static StringList<string> primaryList;

	private static StringList<string> secondaryList;

	private static readonly StringPair[] pairs;

	/// <summary>
	/// Makes one host call the first time the type is used. If that call throws, later uses of the
	/// type throw TypeInitializationException.
	/// </summary>
	static ResourceLoader3()
	{
		ResourceHost.brxg().acbz(ResourceHost.brxe(), "(W451_ns54", null);
	}

	internal void Load(string name, Assembly assembly)
	{
		ResourceHost.brxg().acbz(ResourceHost.brxe(), "rkl^n_ns58", new object[3] { this, name, assembly });
	}

	internal void Load(Stream stream)
	{
		ResourceHost.brxg().acbz(ResourceHost.brxe(), "XM`#q_ns5J", new object[2] { this, stream });
	}

	internal static Settings GetConfig()
	{
		return (Settings)ResourceHost.brxg().ackn(ResourceHost.brxe(), ">en=s_ns7Z", null);
	}

	internal static Settings GetConfigOverride()
	{
		return (Settings)ResourceHost.brxg().ackn(ResourceHost.brxe(), "0>PQF_ns7[", null);
	}

	/// <summary>
	/// Each result is cast to the declared type. A host result of another type throws
	/// InvalidCastException, and a null result for a bool throws NullReferenceException.
	/// </summary>
	private bool Verify(Stream stream)
	{
		return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "o\"`5__ns7]", new object[2] { this, stream });
	}

	private static string Transform(string value)
	{
		return (string)ResourceHost.brxg().ackn(ResourceHost.brxe(), "@)0b\"_ns6D", new object[1] { value });
	}

	private static bool Check(string first, string second)
	{
		return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "TYSOb_ns6E", new object[2] { first, second });
	}

	/// <summary>
	/// The Check overloads differ only in their key and argument types.
	/// </summary>
	private static bool Check(string first, string second, string third)
	{
		return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "5et@W_ns6R", new object[3] { first, second, third });
	}

	private static bool Check(byte[] first, byte[] second, string third)
	{
		return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "[D9c\"_ns6_", new object[3] { first, second, third });
	}

	/// <summary>
	/// OpenResource takes the name then the assembly, while OpenAssemblyResource takes them in
	/// reverse order. Each argument array must keep its own order.
	/// </summary>
	private static Stream OpenResource(string name, Assembly assembly)
	{
		return (Stream)ResourceHost.brxg().ackn(ResourceHost.brxe(), "mD-]Z_ns6i", new object[2] { name, assembly });
	}

	private static string ReadResource(string name, Assembly assembly)
	{
		return (string)ResourceHost.brxg().ackn(ResourceHost.brxe(), "Qb^SY_ns6n", new object[2] { name, assembly });
	}

	private static string GetAssemblyKey(Assembly assembly)
	{
		return (string)ResourceHost.brxg().ackn(ResourceHost.brxe(), "!l2dn_ns6n", new object[1] { assembly });
	}

	private static Stream OpenAssemblyResource(Assembly assembly, string name)
	{
		return (Stream)ResourceHost.brxg().ackn(ResourceHost.brxe(), "f\"f8C_ns6o", new object[2] { assembly, name });
	}

	private static Stream OpenStream(string name)
	{
		return (Stream)ResourceHost.brxg().ackn(ResourceHost.brxe(), "m_Hf[_ns6p", new object[1] { name });
	}

	private static StringList<string> GetList(string first, string second)
	{
		return (StringList<string>)ResourceHost.brxg().ackn(ResourceHost.brxe(), "=2;en_ns6q", new object[2] { first, second });
	}

	private static XmlNodeList SelectNodes(string xml)
	{
		return (XmlNodeList)ResourceHost.brxg().ackn(ResourceHost.brxe(), "7DQm\\_ns5W", new object[1] { xml });
	}

	private static bool IsMatch(string value)
	{
		return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "_8+%._ns5X", new object[1] { value });
	}
}
