/*
 * Lists the embedded resource names of an assembly. For any assembly other than the one holding
 * this class, the manifest names are returned unchanged. For that assembly, names taken from a
 * '|'-separated resolved string are added after them.
 */
using System;
using System.Reflection;

static class ResourceNameReader
{
	readonly static Assembly coreAssmbl;

	static ResourceNameReader()
	{
		coreAssmbl = typeof (ResourceNameReader).Assembly;
	}

	private static string[] getEmbeddedResourcesFileNames(Assembly assmbl)
	{
		int index;
		var callingAssemblyFileNames = assmbl.GetManifestResourceNames();
		if (assmbl != coreAssmbl)
		{
			return callingAssemblyFileNames;
		}
		var coreAssemblyFileNames = StringResolver.bsm(-1069158718).Split('|');
		var callingAssemblyFileNamesLength = callingAssemblyFileNames.Length;
		var coreAssemblyFileNamesLength = coreAssemblyFileNames.Length;
		// Array.Resize grows the manifest array, and the loop copies the extra names after the
		// original entries, keeping their order.
		Array.Resize(ref callingAssemblyFileNames, callingAssemblyFileNamesLength + coreAssemblyFileNamesLength);
		for (index = 0; index != coreAssemblyFileNamesLength; ++index)
		{
			callingAssemblyFileNames[callingAssemblyFileNamesLength + index] = coreAssemblyFileNames[index];
		}
		return callingAssemblyFileNames;
	}

	internal static string[] GetAllResourceNames(Assembly assembly)
	{
		string[] callingAssemblyFileNames = getEmbeddedResourcesFileNames(assembly);
		return callingAssemblyFileNames;
	}
}
