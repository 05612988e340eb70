/*
 * Lists the manifest resource names of an assembly. For this program's own assembly it appends
 * extra names unpacked from a '|'-separated table string. Other assemblies get only their real
 * names.
 */
using System;
using System.Reflection;
internal static class ManifestResources
{
    private static readonly Assembly ownAssembly;
	static ManifestResources()
	{
		ownAssembly = typeof(ManifestResources).Assembly;
	}
	private static string[] GetAllResourceNames(Assembly assembly)
	{
		string[] extraNames;
		string[] names = assembly.GetManifestResourceNames();
		// Compares by reference against the assembly captured in the static constructor.
		if(assembly!=ownAssembly)
		{
			return names;
		}
		string packed=StringTable2.GetString2(2120949233);
		extraNames=packed.Split('|');
		int count=names.Length;
		int extraCount=extraNames.Length;
		Array.Resize(ref names, count+extraCount);
		for (int i = 0; i != extraCount; i++)
		{
			names[count + i] = extraNames[i];
		}
		return names;
	}
		internal static string[] ListResourceNames(System.Reflection.Assembly assembly)
	{
		string[] names = GetAllResourceNames(assembly);
		return names;
	}
}
