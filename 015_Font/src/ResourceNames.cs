/*
 * Lists the manifest resource names of an assembly. For this class's own assembly, it also appends
 * entries split on '|' from a decoded string.
 */
using System;

using Aspose.Font;

internal static class ResourceNames
{
	static ResourceNames()
	{
		ownAssembly = typeof(ResourceNames).Assembly;
	}

	private static readonly System.Reflection.Assembly ownAssembly;

	private static string[] GetResourceNames(System.Reflection.Assembly assembly)
	{
		int index;

		string[] names = assembly.GetManifestResourceNames();

		if (assembly != ownAssembly)
			return names;

		string[] extra;
		int count, extraCount;

		string encoded = StringDecoder.GetString(1905175685);
		extra = encoded.Split(new char[] { '|' });

		count = names.Length;
		extraCount = extra.Length;
		// names is resized and the extra entries are copied after the real ones, keeping their
		// order.
		System.Array.Resize(ref names, count + extraCount);
		for (index = 0; index != extraCount; index++)
			names[count + index] = extra[index];

		return names;
	}

	internal static string[] GetAllResourceNames(System.Reflection.Assembly assembly)
	{
		string[] names;
		names = GetResourceNames(assembly);
		return names;
	}
}
