/*
 * Every constructor, initializer and helper here forwards to ResourceHost. Each one fetches the
 * shared host and passes it three things: the stream from ResourceHost.GetResourceStream, a fixed
 * key string, and the call's arguments packed into an object array. Instance members put this
 * first in that array, while static members pass only their own parameters. Members with a result
 * call Invoke and cast what comes back to their declared type; those without call Execute.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
internal sealed class EmbeddedResourceLoader
{
	private string[] names;
	private string source;
	private DateTime startDate;
	private DateTime endDate;
	private bool loaded;
	private static EmbeddedResourceLoader instance;
	private static ResourceCache2<string> primaryCache;
	private static ResourceCache2<string> secondaryCache;
	private static readonly ResourceEntry[] entries;
	/// <summary>
	/// Runs once, before the first use of the type, and passes null in place of an argument array
	/// because it has no inputs.
	/// </summary>
	static EmbeddedResourceLoader()
	{
		ResourceHost.GetInstance().Execute(ResourceHost.GetResourceStream(), "UKUo.>$G+!", null);
	}
	/// <summary>
	/// The two Initialize overloads differ only in key and arguments: this one hands over a name
	/// and an assembly, the other a ready stream.
	/// </summary>
	internal void Initialize(string name, Assembly assembly)
	{
		ResourceHost.GetInstance().Execute(ResourceHost.GetResourceStream(), "3*KQm>$G*j", new object[]
		{
			this,
			name,
			assembly
		});
	}
	internal void Initialize(Stream stream)
	{
		ResourceHost.GetInstance().Execute(ResourceHost.GetResourceStream(), "n60(&>$G*Z", new object[]
		{
			this,
			stream
		});
	}
	internal static ResourceObject LoadPrimaryData()
	{
		return (ResourceObject)ResourceHost.GetInstance().Invoke(ResourceHost.GetResourceStream(), "K3;Gb>$G*$", null);
	}
	internal static ResourceObject LoadSecondaryData()
	{
		return (ResourceObject)ResourceHost.GetInstance().Invoke(ResourceHost.GetResourceStream(), "FBMjS>$G*&", null);
	}
	/// <summary>
	/// The returned object is unboxed to bool, so a null or non-bool result from the host throws
	/// rather than reading as false.
	/// </summary>
	private bool LoadFromStream(Stream stream)
	{
		return (bool)ResourceHost.GetInstance().Invoke(ResourceHost.GetResourceStream(), ".9Tn]>$G*)", new object[]
		{
			this,
			stream
		});
	}
	private static string Normalize(string value)
	{
		return (string)ResourceHost.GetInstance().Invoke(ResourceHost.GetResourceStream(), "[olsA>$G*K", new object[]
		{
			value
		});
	}
	/// <summary>
	/// Each of the three Verify overloads has its own key, so the overload C# picks from the
	/// argument types decides which host routine runs.
	/// </summary>
	private static bool Verify(string data, string signature)
	{
		return (bool)ResourceHost.GetInstance().Invoke(ResourceHost.GetResourceStream(), "pK:a,>$G*J", new object[]
		{
			data,
			signature
		});
	}
	private static bool Verify(string data, string signature, string key)
	{
		return (bool)ResourceHost.GetInstance().Invoke(ResourceHost.GetResourceStream(), "QW[R!>$G*I", new object[]
		{
			data,
			signature,
			key
		});
	}
	private static bool Verify(byte[] data, byte[] signature, string key)
	{
		return (bool)ResourceHost.GetInstance().Invoke(ResourceHost.GetResourceStream(), "l<.@t>$G)I", new object[]
		{
			data,
			signature,
			key
		});
	}
	private static Stream FindStream(string name, Assembly assembly)
	{
		return (Stream)ResourceHost.GetInstance().Invoke(ResourceHost.GetResourceStream(), "10Ijf>$G)C", new object[]
		{
			name,
			assembly
		});
	}
	private static string FindResourceName(string name, Assembly assembly)
	{
		return (string)ResourceHost.GetInstance().Invoke(ResourceHost.GetResourceStream(), "bZS1V>$G):", new object[]
		{
			name,
			assembly
		});
	}
	private static string GetAssemblyLocation(Assembly assembly)
	{
		return (string)ResourceHost.GetInstance().Invoke(ResourceHost.GetResourceStream(), "=]o!8>$G)9", new object[]
		{
			assembly
		});
	}
	private static Stream OpenResource(Assembly assembly, string name)
	{
		return (Stream)ResourceHost.GetInstance().Invoke(ResourceHost.GetResourceStream(), "%9ZqA>$G)9", new object[]
		{
			assembly,
			name
		});
	}
	private static Stream OpenFile(string path)
	{
		return (Stream)ResourceHost.GetInstance().Invoke(ResourceHost.GetResourceStream(), "2-F0i>$G)<", new object[]
		{
			path
		});
	}
	/// <summary>
	/// The cast throws InvalidCastException if the host returns any other type, while a null result
	/// passes through as null.
	/// </summary>
	private static ResourceCache2<string> LoadTable(string first, string second)
	{
		return (ResourceCache2<string>)ResourceHost.GetInstance().Invoke(ResourceHost.GetResourceStream(), "N*0Ck>$G);", new object[]
		{
			first,
			second
		});
	}
	private static XmlNodeList SelectNodes(string xml)
	{
		return (XmlNodeList)ResourceHost.GetInstance().Invoke(ResourceHost.GetResourceStream(), "RTWm$>$G)n", new object[]
		{
			xml
		});
	}
	private static bool IsValidName(string name)
	{
		return (bool)ResourceHost.GetInstance().Invoke(ResourceHost.GetResourceStream(), "\\R&NH>$G*q", new object[]
		{
			name
		});
	}
	/// <summary>
	/// Immutable key and value pair whose two fields are set only by the constructor.
	/// </summary>
	private struct ResourceEntry
	{
		internal readonly string Key;
		internal readonly string Value;
		internal ResourceEntry(string key, string value)
		{
			Key = key;
			Value = value;
		}
	}
}
