/*
 * Lazily builds a SymbolIndex2 over the files found in a list of folders and shares one PathIndex
 * per distinct folder list and recursion flag. Create looks in a static ConcurrentDictionary keyed
 * by CacheKey, which compares the path arrays element by element, so equal lists give the same
 * instance. Every lookup method goes through GetIndex, which builds the index on first use under a
 * lock with a double check. BuildIndex gathers file paths into a dictionary from
 * CaseInsensitiveDictionaryFactory and wraps each collected path in a FileContentSource.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;

#nullable disable

internal sealed class PathIndex
{
    /// <summary>
    /// Stored as passed in; GetPaths hands out a clone rather than this array.
    /// </summary>
    private readonly string[] paths;
    private readonly bool recursive;
    private readonly object syncRoot = new object();
    /// <summary>
    /// Null until the first lookup, then written once under syncRoot by GetIndex.
    /// </summary>
    private SymbolIndex2 index;

    private PathIndex(string[] searchPaths, bool includeSubfolders)
    {
        if (searchPaths == null)
        {
            throw new ArgumentNullException("xhm.gddh(1580365268)");
        }
        paths = searchPaths;
        recursive = includeSubfolders;
    }

    private static ConcurrentDictionary<CacheKey, PathIndex> cache = new ConcurrentDictionary<CacheKey, PathIndex>();

    private SymbolIndex2 GetIndex()
    {
        // The unlocked check lets calls after the first skip the lock; the second check inside it
        // stops two threads that both saw null from each building an index.
        if (index == null)
        {
            object lockObject = syncRoot;
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(lockObject, ref lockTaken);
                if (index == null)
                {
                    index = BuildIndex();
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(lockObject);
                }
            }
        }
        return index;
    }

    public static PathIndex Create(string[] searchPaths, bool includeSubfolders)
    {
        CacheKey key = new CacheKey(searchPaths, includeSubfolders);
        // Fast path. If two threads miss at once, both construct an instance, but GetOrAdd keeps
        // only the one stored first and both callers receive it.
        if (cache.TryGetValue(key, out var existing))
        {
            return existing;
        }
        existing = new PathIndex(searchPaths, includeSubfolders);
        return cache.GetOrAdd(key, existing);
    }

    public string[] GetPaths()
    {
        return (string[])paths.Clone();
    }

    public List<IDocumentProcessor> FindEntries(string name)
    {
        return GetIndex().GetMatches(name);
    }

    public List<FontNameTable> ListAll()
    {
        return GetIndex().GetEntries();
    }

    public FontNameTable FindEntry(string name)
    {
        return GetIndex().FindEntryByValue(name);
    }

    public IDocumentProcessor GetDefaultEntry()
    {
        return GetIndex().FindFirstMatch();
    }

    private static void CollectFiles(string folder, bool includeSubfolders, IDictionary<string, string> files)
    {
        // Any exception while reading a folder is caught and ignored, so that folder and anything
        // below it add nothing, while files added before the failure stay.
        try
        {
            string[] entries = Directory.GetFiles(folder);
            string item;
            foreach (string text in entries)
            {
                item = text;
                // A path already present is overwritten with itself instead of added, because Add
                // would throw on a duplicate key.
                if (files.ContainsKey(item))
                {
                    files[item] = item;
                }
                else
                {
                    files.Add(item, item);
                }
            }
            if (!includeSubfolders)
            {
                return;
            }
            entries = Directory.GetDirectories(folder);
            foreach (string subfolder in entries)
            {
                // Passes true, so every level below also descends.
                CollectFiles(subfolder, includeSubfolders: true, files);
            }
        }
        catch (Exception)
        {
        }
    }

    private SymbolIndex2 BuildIndex()
    {
        IDictionary<string, string> files = CaseInsensitiveDictionaryFactory<string>.CreateCaseInsensitive();
        string[] array = paths;
        foreach (string text in array)
        {
            // Entries that fail HasText are skipped.
            if (DataHelpers.HasText(text))
            {
                CollectFiles(text, recursive, files);
                // Only when GetPlatform returns 0 is the folder matched against SearchPaths; the
                // first match calls ApplyEnvironment on the whole collected dictionary, and break
                // stops further comparisons for that folder.
                if (CultureHelper.GetPlatform() != 0)
                {
                    continue;
                }
                string[] searchPaths = SearchPaths.GetSearchPaths();
                foreach (string searchPath in searchPaths)
                {
                    if (!(searchPath == text))
                    {
                        continue;
                    }
                    CultureHelper.ApplyEnvironment(files);
                    break;
                }
            }
        }
        List<IPayloadSource> list = new List<IPayloadSource>();
        // Each distinct collected path becomes one FileContentSource, in the dictionary's key
        // order.
        foreach (string key in files.Keys)
        {
            list.Add(new FileContentSource(key));
        }
        return new SymbolIndex2(list.ToArray());
    }

    private sealed class CacheKey(string[] searchPaths, bool includeSubfolders) : IEquatable<CacheKey>
    {
        private readonly string[] paths = searchPaths;
        private readonly bool recursive = includeSubfolders;

        public override int GetHashCode()
        {
            // Mixes a hash of the path sequence with the flag, matching Equals, which compares
            // both.
            return HashCombiner2.GetSequenceHash(paths) * 397 ^ recursive.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (null == obj)
            {
                return false;
            }
            if (this == obj)
            {
                return true;
            }
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((CacheKey)obj);
        }

        public bool Equals(CacheKey other)
        {
            if (other == null)
            {
                return false;
            }
            if (this == other)
            {
                return true;
            }
            // SequenceEqual uses default string equality, so order and case count: {"a","b"} and
            // {"b","a"} make different keys.
            return recursive.Equals(other.recursive) && Enumerable.SequenceEqual(paths, other.paths);
        }
    }
}
