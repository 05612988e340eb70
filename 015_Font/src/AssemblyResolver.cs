/*
 * Answers the current domain's ResourceResolve event for resources that this assembly requests, by
 * mapping each resource name to an assembly entry. RegisterResourceResolver hooks
 * OnResourceResolve, which filters by requesting assembly and by a per-thread guard before Resolve
 * looks the name up. The name table is built once, lazily, from a decoded spec string. All names
 * of one group share a single AssemblyEntry, which loads through AssemblyLocator.don with
 * Assembly.Load as the fallback.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

/// <summary>
/// Resolves resources requested by this assembly
/// </summary>
internal static partial class AssemblyResolver
{
    private static readonly Assembly thisAssembly;

    private static volatile Dictionary<string, AssemblyEntry> entries;

    /// <summary>
    /// Set for the duration of Resolve, so a resource request raised again on the same thread while
    /// resolving gets null instead of recursing.
    /// </summary>
    [ThreadStatic]
    private static bool resolving;

    static AssemblyResolver()
    {
        thisAssembly = typeof(AssemblyResolver).Assembly;
    }

    /// <summary>
    /// Registers the resource resolver in the current domain
    /// </summary>
    internal static void RegisterResourceResolver()
    {
        AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(OnResourceResolve);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
    {
        // Only requests whose RequestingAssembly is this assembly are answered; all others get
        // null.
        if (args.RequestingAssembly != thisAssembly)
        {
            return null;
        }

        if (resolving)
        {
            return null;
        }

        return Resolve(args.Name);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Assembly Resolve(string name)
    {
        resolving = true;
        try
        {
            EnsureEntries();
            AssemblyEntry entry;
            // Ordinal lookup: the requested name must match a listed name exactly, including case;
            // unknown names give null.
            if (!entries.TryGetValue(name, out entry))
            {
                return null;
            }

            return entry.GetAssembly();
        }
        finally
        {
            resolving = false;
        }
    }

    private static void EnsureEntries()
    {
        if (entries == null)
        {
            // Double-checked under a lock; entries is volatile and assigned only after the map is
            // complete, so readers outside the lock see either null or the full table.
            lock (thisAssembly)
            {
                if (entries == null)
                {
                    string spec = StringDecoder.GetString(1905175696);
                    // Groups are split on ':' and fields on '|'; the first field is the assembly
                    // name and the rest are resource names, so "A|r1|r2" maps r1 and r2 to one
                    // entry for A. A name listed twice makes Dictionary.Add throw.
                    string[] groups = spec.Split(new char[] { ':' });
                    Dictionary<string, AssemblyEntry> map = new Dictionary<string, AssemblyEntry>(2, StringComparer.Ordinal);
                    for (int i = 0; i != groups.Length; i++)
                    {
                        string[] parts = groups[i].Split(new char[] { '|' });
                        AssemblyEntry entry = new AssemblyEntry(parts[0]);
                        for (int j = 1; j != parts.Length; j++)
                        {
                            map.Add(parts[j], entry);
                        }
                    }

                    entries = map;
                }
            }
        }
    }

    private sealed partial class AssemblyEntry
    {
        private readonly string assemblyName;

        private volatile Assembly loadedAssembly;

        internal AssemblyEntry(string assemblyName)
        {
            this.assemblyName = assemblyName;
        }

        private static Assembly LoadAssembly(string name)
        {
            Assembly assembly = AssemblyLocator.don(name);
            if (assembly != null)
            {
                return assembly;
            }

            return Assembly.Load(name);
        }
    }
}
