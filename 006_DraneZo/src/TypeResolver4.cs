/*
 * Looks up types by full name across the assemblies loaded in the current AppDomain and caches
 * every answer, including not-found, in one dictionary guarded by a reader-writer lock.
 * GetInstance creates a shared instance on first call, under a lock on the type object.
 */
using System.Threading;
using System.Collections.Generic;
using System;


// Cache for types
internal sealed class TypeResolver4 : ITypeResolver5
{
    private static TypeResolver4? instance;

    private readonly Dictionary<string, Type> cache = new Dictionary<string, Type>();
    private readonly ReaderWriterLock cacheLock = new ReaderWriterLock();

    public TypeResolver4() { }

    public static TypeResolver4 GetInstance()
    {
        lock (typeof(TypeResolver4))
        {
            if (instance == null)
                instance = new TypeResolver4();
            return instance;
        }
    }

    public Type ResolveType(string name)
    {
        this.cacheLock.AcquireReaderLock(-1);
        try
        {
            if (this.cache.ContainsKey(name))
            {
                return this.cache[name];
            }

            Type? type = null;
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            for (int i = 0; i < assemblies.Length; i++)
            {
                // The search is case-sensitive, does not throw, and stops at the first assembly
                // that has a match.
                type = assemblies[i].GetType(name, false, false);
                if (type != null)
                    break;
            }
            // Upgrading can let another writer in first, so the indexer overwrites that entry
            // instead of throwing as Add would. A null result is cached too, so a missing name is
            // not searched again, and ReleaseLock frees whichever lock is held.
            this.cacheLock.UpgradeToWriterLock(-1);
            this.cache[name] = type;
            return type;
        }
        finally
        {
            this.cacheLock.ReleaseLock();
        }
    }
}
