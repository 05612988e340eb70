/*
 * Nearly every member forwards its work to an invoker. It packs its arguments into an object
 * array, with this first for instance members, and passes that array, the stream from
 * EmbeddedResources.GetResourceStream and a fixed string key to Execute or Evaluate. Evaluate's
 * result is cast to the declared return type, so the invoker must return a matching object; for
 * bool members a null result throws on unboxing, while for reference types null passes through.
 * Only the instance accessors, the copy-back in InitializeItems and Pair run logic of their own.
 * The static constructor makes one such call before any static member or instance is first used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceCache
{
	/// <summary>
	/// Items has no initializer, so InitializeItems receives null and the field ends up holding
	/// whatever the invoker leaves in the argument slot.
	/// </summary>
	public ResourceCache()
	{
		InitializeItems(ref Items);
	}

	private bool _hasDefault;
	internal static bool IsTracing;
	internal static readonly Dictionary<string, ResourceEntry> ResourceMap;
	internal string[] SearchPaths;
	internal string RootPath;
	internal DateTime CreatedAt;
	internal DateTime ModifiedAt;
	internal ResourceInfo Metadata;
	internal List<ResourceEntry> Items;
	private static ResourceCache _instance;
	internal static ResultSet<string> DefaultNames;
	internal static ResultSet<string> Aliases;
	internal static readonly Pair[] Pairs;

	/// <summary>
	/// Runs once, before the first static access or construction, and passes no argument array.
	/// </summary>
	static ResourceCache()
	{
		EmbeddedResources.GetOrCreateHandle().Execute(EmbeddedResources.GetResourceStream(), "dH'?IjlGT/", null);
	}

	/// <summary>
	/// The two ExecuteResource overloads differ by the flag argument and use separate keys.
	/// </summary>
	internal void ExecuteResource(string name, Assembly assembly, bool flag)
	{
		object[] args = new object[] { this, name, assembly, flag };
		EmbeddedResources.GetOrCreateHandle().Execute(EmbeddedResources.GetResourceStream(), "@H?J.jlGT,", args);
	}

	internal void ExecuteResource(string name, Assembly assembly)
	{
		object[] args = new object[] { this, name, assembly };
		EmbeddedResources.GetOrCreateHandle().Execute(EmbeddedResources.GetResourceStream(), "531b`jlGT,", args);
	}

	internal static void PrepareStatics()
	{
		EmbeddedResources.GetOrCreateHandle().Execute(EmbeddedResources.GetResourceStream(), "cfF-GjlGT,", null);
	}

	/// <summary>
	/// Whatever the invoker returns is cast to Stream; a null result is returned as null.
	/// </summary>
	private static Stream FindStream(string name, Assembly assembly)
	{
		object[] args = new object[] { name, assembly };
		return (Stream)EmbeddedResources.GetOrCreateHandle().Evaluate(EmbeddedResources.GetResourceStream(), "!9E2\"jlGSH", args);
	}

	internal void ExecuteStream(Stream source)
	{
		object[] args = new object[] { this, source };
		EmbeddedResources.GetOrCreateHandle().Execute(EmbeddedResources.GetResourceStream(), "pZ1AojlGSC", args);
	}

	/// <summary>
	/// LoadSettings and LoadDefaults both pass a null argument array and differ only by key.
	/// </summary>
	internal static ResourceInfo LoadSettings()
	{
		return (ResourceInfo)EmbeddedResources.GetOrCreateHandle().Evaluate(EmbeddedResources.GetResourceStream(), "Cus^:jlGUS", null);
	}

	internal static ResourceInfo LoadDefaults()
	{
		return (ResourceInfo)EmbeddedResources.GetOrCreateHandle().Evaluate(EmbeddedResources.GetResourceStream(), ")s-,>jlGUT", null);
	}

	internal static ResourceInfo CreateFrom(ResourceEntry entry)
	{
		object[] args = new object[] { entry };
		return (ResourceInfo)EmbeddedResources.GetOrCreateHandle().Evaluate(EmbeddedResources.GetResourceStream(), "@--G.jlGUR", args);
	}

	internal bool Validate(Stream source)
	{
		object[] args = new object[] { this, source };
		return (bool)EmbeddedResources.GetOrCreateHandle().Evaluate(EmbeddedResources.GetResourceStream(), "*p)GAjlGUO", args);
	}

	internal static string Normalize(string raw)
	{
		object[] args = new object[] { raw };
		return (string)EmbeddedResources.GetOrCreateHandle().Evaluate(EmbeddedResources.GetResourceStream(), ">ik#*jlGTu", args);
	}

	internal static bool Matches(string first, string second)
	{
		object[] args = new object[] { first, second };
		return (bool)EmbeddedResources.GetOrCreateHandle().Evaluate(EmbeddedResources.GetResourceStream(), "SE8ejjlGU-", args);
	}

	internal static bool Matches(string first, string second, ResourceOptions options)
	{
		object[] args = new object[] { first, second, options };
		return (bool)EmbeddedResources.GetOrCreateHandle().Evaluate(EmbeddedResources.GetResourceStream(), ")Wg#=jlGU4", args);
	}

	internal static bool MatchesBytes(byte[] first, byte[] second, string name)
	{
		object[] args = new object[] { first, second, name };
		return (bool)EmbeddedResources.GetOrCreateHandle().Evaluate(EmbeddedResources.GetResourceStream(), "biRmEjlGU8", args);
	}

	private static Stream FindStream(string name, Assembly assembly, bool flag)
	{
		object[] args = new object[] { name, assembly, flag };
		return (Stream)EmbeddedResources.GetOrCreateHandle().Evaluate(EmbeddedResources.GetResourceStream(), "\"Qe\\'jlGTb", args);
	}

	private static string ResolveName(string name, Assembly assembly)
	{
		object[] args = new object[] { name, assembly };
		return (string)EmbeddedResources.GetOrCreateHandle().Evaluate(EmbeddedResources.GetResourceStream(), "U#k=ojlGT^", args);
	}

	private static string GetAssemblyKey(Assembly assembly)
	{
		object[] args = new object[] { assembly };
		return (string)EmbeddedResources.GetOrCreateHandle().Evaluate(EmbeddedResources.GetResourceStream(), "<9<0\"jlGT^", args);
	}

	private static Stream OpenResource(Assembly assembly, string name)
	{
		object[] args = new object[] { assembly, name };
		return (Stream)EmbeddedResources.GetOrCreateHandle().Evaluate(EmbeddedResources.GetResourceStream(), "i8s\"YjlGT_", args);
	}

	private static Stream OpenStream(string name)
	{
		object[] args = new object[] { name };
		return (Stream)EmbeddedResources.GetOrCreateHandle().Evaluate(EmbeddedResources.GetResourceStream(), "0BM6RjlGT_", args);
	}

	internal static ResultSet<string> Collect(string name, ResourceOptions options)
	{
		object[] args = new object[] { name, options };
		return (ResultSet<string>)EmbeddedResources.GetOrCreateHandle().Evaluate(EmbeddedResources.GetResourceStream(), "1ZdZVjlGT\\", args);
	}

	private static XmlNodeList SelectNodes(string path)
	{
		object[] args = new object[] { path };
		return (XmlNodeList)EmbeddedResources.GetOrCreateHandle().Evaluate(EmbeddedResources.GetResourceStream(), "c/n!FjlGTl", args);
	}

	internal static ResourceOptions FindNode(string name)
	{
		object[] args = new object[] { name };
		return (ResourceOptions)EmbeddedResources.GetOrCreateHandle().Evaluate(EmbeddedResources.GetResourceStream(), ",j\"(GjlGTl", args);
	}

	private static bool IsListed(string name)
	{
		object[] args = new object[] { name };
		return (bool)EmbeddedResources.GetOrCreateHandle().Evaluate(EmbeddedResources.GetResourceStream(), "C?=L8jlGT8", args);
	}

	private static bool IsAvailable(string name)
	{
		object[] args = new object[] { name };
		return (bool)EmbeddedResources.GetOrCreateHandle().Evaluate(EmbeddedResources.GetResourceStream(), "gu[SUjlGT6", args);
	}

	/// <summary>
	/// _instance is a plain static field with no locking. It returns the last value given to
	/// SetInstance, or null if it was never called.
	/// </summary>
	private static ResourceCache GetInstance()
	{
		return _instance;
	}

	internal static void SetInstance(ResourceCache instance)
	{
		_instance = instance;
	}

	/// <summary>
	/// Carries a ref parameter through the object array. The current list goes into args[0], and
	/// the invoker may replace that slot. The finally block copies the slot back into the caller's
	/// variable even when Execute throws, so whatever the slot holds at that point reaches the
	/// field.
	/// </summary>
	private static void InitializeItems(ref List<ResourceEntry> items)
	{
		object[] args = new object[] { items };
		Invoker invoker = EmbeddedResources.GetOrCreateHandle();
		Stream code = EmbeddedResources.GetResourceStream();
		try
		{
			invoker.Execute(code, "8EAgjjlGT.", args);
		}
		finally
		{
			items = (List<ResourceEntry>)args[0];
		}
	}

	/// <summary>
	/// Key/value pair whose fields are fixed at construction.
	/// </summary>
	internal struct Pair
	{
		internal readonly string Key;
		internal readonly string Value;

		internal Pair(string key, string value)
		{
			Key = key;
			Value = value;
		}
	}
}
