/*
 * Loader whose members each forward their work to ResourceLoader2.GetInstance(). Each call passes
 * a newly opened resource stream, a fixed key string and an argument array. Void members call
 * adzf. Members with a result call adyr and cast what comes back. Instance members put this first
 * in the array, followed by their parameters in order. Only GetInstance, SetInstance and the Entry
 * struct do their work locally.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceLoader3
{
	private bool isLoaded;
	internal string[] Names;
	internal string Path;
	internal DateTime LoadedAt;
	internal DateTime ExpiresAt;
	internal ixr Config;
	private static ResourceLoader3 instance;
	internal static ValueCache<string> Cache;

	internal static ValueCache<string> Aliases;

	internal static readonly ResourceLoader3.Entry[] Entries;

	/// <summary>
	/// Runs once, before the type is first used, and dispatches with no arguments. Any exception
	/// thrown here surfaces as TypeInitializationException on first access to the type.
	/// </summary>
	static ResourceLoader3()
	{
		ResourceLoader2.GetInstance().adzf(ResourceLoader2.OpenResourceStream(), "8&rH]a2Z);", null);
	}

	/// <summary>
	/// This overload and the one without strict use different keys, so they reach separate targets
	/// rather than one defaulting to the other.
	/// </summary>
	internal void Load(string name, Assembly assembly, bool strict)
	{
		object[] args = new object[] { this, name, assembly, strict };
		ResourceLoader2.GetInstance().adzf(ResourceLoader2.OpenResourceStream(), "f>k_Ca2Z)=", args);
	}

	internal void Load(string name, Assembly assembly)
	{
		object[] args = new object[] { this, name, assembly };
		ResourceLoader2.GetInstance().adzf(ResourceLoader2.OpenResourceStream(), "YfFSqa2Z)=", args);
	}

	internal static void Initialize()
	{
		ResourceLoader2.GetInstance().adzf(ResourceLoader2.OpenResourceStream(), "%EH<#a2Z)<", null);
	}

	/// <summary>
	/// The adyr result is cast to Stream. Null passes through, but a result of another type throws
	/// InvalidCastException.
	/// </summary>
	private static Stream OpenStream(string name, Assembly assembly)
	{
		object[] args = new object[] { name, assembly };
		return (Stream)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "aiD65a2Z(\\", args);
	}

	internal void LoadStream(Stream stream)
	{
		object[] args = new object[] { this, stream };
		ResourceLoader2.GetInstance().adzf(ResourceLoader2.OpenResourceStream(), "W5l`ia2Z(^", args);
	}

	internal static ixr CreateConfig()
	{
		return (ixr)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "BZ.a&a2Z*i", null);
	}

	internal static ixr CreateDefaultConfig()
	{
		return (ixr)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "cc!Z8a2Z*s", null);
	}

	internal bool Validate(Stream stream)
	{
		object[] args = new object[] { this, stream };
		// The cast unboxes to bool, so a null result throws NullReferenceException instead of
		// returning false.
		return (bool)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "Y/J/la2Z*t", args);
	}

	internal static string Normalize(string value)
	{
		object[] args = new object[] { value };
		return (string)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "Wl2`ha2Z)T", args);
	}

	/// <summary>
	/// Each of the three Matches overloads has its own key and packs exactly its own parameters, in
	/// order.
	/// </summary>
	internal static bool Matches(string first, string second)
	{
		object[] args = new object[] { first, second };
		return (bool)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "lGUNSa2Z)U", args);
	}

	internal static bool Matches(string first, string second, string third)
	{
		object[] args = new object[] { first, second, third };
		return (bool)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "@)Tmsa2Z)j", args);
	}

	internal static bool Matches(byte[] first, byte[] second, string name)
	{
		object[] args = new object[] { first, second, name };
		return (bool)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "/&]9>a2Z*\"", args);
	}

	/// <summary>
	/// Same as the two-argument OpenStream, but it adds strict to the array and uses a different
	/// key.
	/// </summary>
	private static Stream OpenStream(string name, Assembly assembly, bool strict)
	{
		object[] args = new object[] { name, assembly, strict };
		return (Stream)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "$H0cra2Z*,", args);
	}

	private static string ResolveResourceName(string name, Assembly assembly)
	{
		object[] args = new object[] { name, assembly };
		return (string)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "]>VP$a2Z*(", args);
	}

	private static string GetAssemblyName(Assembly assembly)
	{
		object[] args = new object[] { assembly };
		return (string)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "_Sj:+a2Z*)", args);
	}

	private static Stream OpenManifestStream(Assembly assembly, string name)
	{
		object[] args = new object[] { assembly, name };
		return (Stream)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "R`*%Xa2Z*)", args);
	}

	private static Stream OpenSource(string name)
	{
		object[] args = new object[] { name };
		return (Stream)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "n\\i8Za2Z*2", args);
	}

	/// <summary>
	/// Returns whatever ValueCache&lt;string&gt; the dispatched call produces, cast with the same
	/// InvalidCastException risk as the other casts.
	/// </summary>
	internal static ValueCache<string> GetStore(string first, string second)
	{
		object[] args = new object[] { first, second };
		return (ValueCache<string>)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "PJk;Qa2Z*3", args);
	}

	/// <summary>
	/// Takes the xml text as its only argument and casts the result to XmlNodeList.
	/// </summary>
	private static XmlNodeList SelectNodes(string xml)
	{
		object[] args = new object[] { xml };
		return (XmlNodeList)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "Tu=d_a2Z(n", args);
	}

	internal static bool IsValid(string value)
	{
		object[] args = new object[] { value };
		return (bool)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "+iM44a2Z(n", args);
	}

	/// <summary>
	/// Returns null until SetInstance has been called, because the static field starts unset.
	/// </summary>
	private static ResourceLoader3 GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// Replaces the single shared instance for every caller of GetInstance. The last call wins.
	/// </summary>
	internal static void SetInstance(ResourceLoader3 loader)
	{
		instance = loader;
	}

	/// <summary>
	/// Key/value pair whose fields are fixed at construction. The static readonly Entries array
	/// cannot be reassigned after type initialization.
	/// </summary>
	internal struct Entry
	{
		internal readonly string Key;
		internal readonly string Value;

		internal Entry(string key, string value)
		{
			this.Key = key;
			this.Value = value;
		}
	}
}
