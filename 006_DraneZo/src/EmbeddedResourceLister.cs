using System;
using System.Reflection;

internal static class EmbeddedResourceLister
{
    private static readonly Assembly ownAssembly;

    static EmbeddedResourceLister()
    {
        ownAssembly = typeof(EmbeddedResourceLister).Assembly;
    }

    private static string[] CollectResourceNames(Assembly assembly)
    {
        string[] names = assembly.GetManifestResourceNames();
        // Extra names are appended only when the caller passes this library's own assembly,
        // compared by reference.
        if (ReferenceEquals(assembly, ownAssembly))
        {
            // An empty decoded string still yields one empty entry, since Split never returns an
            // empty array.
            string[] extraNames = StringDecoder2.GetString(1579321238).Split(new char[] { '|' });
            int originalCount = names.Length;
            int extraCount = extraNames.Length;
            // Resize copies the manifest names into a longer array, so they keep their order ahead
            // of the extras.
            Array.Resize(ref names, originalCount + extraCount);
            int index;
            for (index = 0; index != extraCount; index = index + 1)
            {
                names[originalCount + index] = extraNames[index];
            }
        }
        return names;
    }

    internal static string[] GetResourceNames(Assembly assembly) => CollectResourceNames(assembly);
}
