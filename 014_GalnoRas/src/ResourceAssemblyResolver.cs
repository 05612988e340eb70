/*
 * Hooks the application domain's ResourceResolve event and answers requests made by this assembly
 * by looking up the requested name in a map to AssemblyEntry objects. Register must run before any
 * lookup can happen. The map is built once, under a lock on the assembly object, and published
 * through a volatile field. A thread-static flag stops a resolution from re-entering itself on the
 * same thread.
 */
using System;
using System.Reflection;

internal static partial class ResourceAssemblyResolver
{
    static readonly Assembly executingAssembly;

    static ResourceAssemblyResolver()
    {
        executingAssembly = typeof(ResourceAssemblyResolver).Assembly;
    }

    internal static void Register()
    {
        AppDomain.CurrentDomain.ResourceResolve += ResolveAssembly;
    }

    /// <summary>
    /// ResolveAssembly event handler.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static Assembly ResolveAssembly(object sender, ResolveEventArgs evt)
    {
        // Requests raised by any other assembly are declined with null.
        if (evt.RequestingAssembly != executingAssembly)
            return null;

        // A nested request that arrives on the same thread while a lookup is running is declined,
        // which avoids recursion.
        if (inResolving)
            return null;

        return ReadInlineAssembly(evt.Name);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static Assembly ReadInlineAssembly(string asmName)
    {
        // The flag is cleared in finally, so a failed load does not leave this thread unable to
        // resolve later requests.
        inResolving = true;
        try
        {
            Init();
            // The lookup is ordinal and case-sensitive, and unknown names return null.
            if (!nameToAsmMap.TryGetValue(asmName, out AssemblyEntry subAsm))
                return null;

            return subAsm.LoadAssembly();
        }
        finally
        {
            inResolving = false;
        }
    }

    private static void Init()
    {
        // This is a double check: the unlocked test skips the lock once the map exists, and the
        // second test inside the lock stops two threads from both building it.
        if (nameToAsmMap == null)
        {
            System.Threading.Monitor.Enter(executingAssembly);
            try
            {
                if (nameToAsmMap == null)
                {
                    var namesStr = "GalnoRas.Conversion.Licensing.License.dll|GalnoRas.Conversion:GalnoRas.Conversion.Log.dll|GalnoRas.Conversion.Log";
                    // The string is split on ':' into groups, and each group is split on '|'. The
                    // first piece of a group names the resource of a new AssemblyEntry, and each
                    // later piece becomes a key that maps to that same entry.
                    var asmStrs = namesStr.Split(':');
                    int asmStrCount = asmStrs.Length;

                    var nameToAsmDictionary = new System.Collections.Generic.Dictionary<string, AssemblyEntry>(4, StringComparer.Ordinal);
                    for (int i = 0; i != asmStrCount; ++i)
                    {
                        var asmStr = asmStrs[i];
                        var asmStrEntries = asmStr.Split('|');
                        var subAssemblyResource = new AssemblyEntry(asmStrEntries[0]);
                        {
                            int asmStrEntriesCount = asmStrEntries.Length;
                            for (int j = 1; j != asmStrEntriesCount; ++j)
                            {
                                var asmStrEntry = asmStrEntries[j];
                                // Add throws on a duplicate key, so each key may appear in only
                                // one group.
                                nameToAsmDictionary.Add(asmStrEntry, subAssemblyResource);
                            }
                        }
                    }
                    // The dictionary is published only once it is complete, so a reader never sees
                    // a partly filled map.
                    nameToAsmMap = nameToAsmDictionary;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(executingAssembly);
            }
        }
    }

    private sealed partial class AssemblyEntry
    {
        readonly string resName;
        volatile Assembly resAssembly;

        internal AssemblyEntry(string resourceName)
        {
            resName = resourceName;
        }
    }

    /// <summary>
    /// The flag is kept per thread, so a lookup on one thread does not block resolution on another
    /// thread.
    /// </summary>
    [ThreadStatic]
    static bool inResolving;

    static volatile System.Collections.Generic.Dictionary<string, AssemblyEntry> nameToAsmMap;
}
