/*
 * Holds descriptive fields and a shared Instance, while each method hands its work to
 * ResourceProvider's cache, passing the resource stream, a string key and an argument array.
 * Execute is used for actions, and Evaluate for results that are cast to ProxyResource or int. The
 * static constructor runs its call once before the type is first used, and the instance
 * constructor passes the new object to an initialization call.
 */
using System;
using System.IO;
using System.Reflection;

internal sealed class RuntimeProxy
{
	internal int Revision;

	internal ProductInfo Descriptor;

	internal string[] Tags;

	internal string Label;

	internal DateTime CreatedAt;

	internal DateTime ModifiedAt;

	internal ProxyResource Resource;

	internal static RuntimeProxy Instance;

	internal static readonly StringPair[] Entries;

	public RuntimeProxy()
	{
		Initialize();
	}

	static RuntimeProxy()
	{
		ResourceProvider.GetCache().Execute(ResourceProvider.GetResourceStream(), "V51#dTdHOT", null);
	}

	internal void InvokeLoad(string name, Assembly assembly, string resourceName)
	{
		object[] args = new object[] { this, name, assembly, resourceName };
		ResourceProvider.GetCache().Execute(ResourceProvider.GetResourceStream(), "", args);
	}

	internal static ProxyResource GetResource()
	{
		return (ProxyResource)ResourceProvider.GetCache().Evaluate(ResourceProvider.GetResourceStream(), "V51#dTl-V+", null);
	}

	internal static ProxyResource GetFallbackResource()
	{
		return (ProxyResource)ResourceProvider.GetCache().Evaluate(ResourceProvider.GetResourceStream(), "V51#dTl?cq", null);
	}

	internal int ReadFrom(Stream input)
	{
		object[] args = new object[] { this, input };
		// The cast throws if the evaluated result is not a boxed int.
		return (int)ResourceProvider.GetCache().Evaluate(ResourceProvider.GetResourceStream(), "", args);
	}

	void Initialize()
	{
		object[] args = new object[] { this };
		ResourceProvider.GetCache().Execute(ResourceProvider.GetResourceStream(), "", args);
	}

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
}
