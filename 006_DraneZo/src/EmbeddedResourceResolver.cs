using System;
using System.Collections.Generic;
using System.Reflection;

internal static partial class EmbeddedResourceResolver
{
    private static readonly Assembly assemblyType;

    private static volatile Dictionary<string, AssemblyEntry> assemblyLookup;

    [ThreadStatic]
    private static bool isResolving;

    static EmbeddedResourceResolver()
    {
        assemblyType = typeof(EmbeddedResourceResolver).Assembly;
    }
    internal static void RegisterResolver()
    {
        AppDomain.CurrentDomain.ResourceResolve += OnResourceResolve;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
    {
        // Only requests from this assembly are handled. The thread-static guard stops a load
        // started while resolving from re-entering and recursing.
        if (args.RequestingAssembly != assemblyType)
            return null;

        if (isResolving)
            return null;

        return ResolveAssembly(args.Name);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static Assembly ResolveAssembly(string assemblyName)
    {
        // Reset in finally so that a failed load does not leave this thread permanently skipping
        // resolution.
        isResolving = true;
        try
        {
            EnsureLookup();
            AssemblyEntry lazy;
            if (!assemblyLookup.TryGetValue(assemblyName, out lazy))
                return null;

            return lazy.GetAssembly();
        }
        finally
        {
            isResolving = false;
        }
    }

    /// <summary>
    /// Double-checked lock over a volatile field. The dictionary is fully built before it is
    /// published, so readers never see a partial map.
    /// </summary>
    static void EnsureLookup()
    {
        if (assemblyLookup == null)
        {
            lock (assemblyType)
            {
                if (assemblyLookup == null)
                {
                    string entries = StringDecoder2.GetString(1579321259);
                    string[] parts = entries.Split(':');
                    Dictionary<string, AssemblyEntry> dictionary = new Dictionary<string, AssemblyEntry>(470, StringComparer.Ordinal);
                    for (int loop = 0; loop < parts.Length; ++loop)
                    {
                        // Each entry is made of fields split on '|'. The first field names the
                        // assembly to load, and the other fields are the lookup keys. A duplicate
                        // key throws from Add.
                        string[] names = parts[loop].Split('|');
                        AssemblyEntry lazy = new AssemblyEntry(names[0]);
                        for (int nameIndex = 1, nameLoop = names.Length; nameIndex != nameLoop; ++nameIndex)
                        {
                            string name = names[nameIndex];
                            dictionary.Add(name, lazy);
                        }
                    }
                    assemblyLookup = dictionary;
                }
            }
        }
    }

    private sealed partial class AssemblyEntry
    {
        readonly string assemblyName;

        volatile Assembly assembly;

        internal AssemblyEntry(string assemblyName)
        {
            this.assemblyName = assemblyName;
        }
        /// <summary>
        /// The embedded store is tried first, with normal Assembly.Load as the fallback.
        /// </summary>
        static Assembly Load(string name)
        {
            Assembly result = EmbeddedAssemblyStore.Load(name);
            if (result == null)
                result = Assembly.Load(name);
            return result;
        }
    }
}
