using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;

/// <summary>
/// Class that provides methods for font handling.
/// </summary>
internal sealed class FontProviderRegistry
{
    /// <summary>
    /// The registry instance of the current thread.
    /// </summary>
    [ThreadStatic]
    private static FontProviderRegistry instance;


    /// <summary>
    /// Object used for locking the list of font resolvers.
    /// </summary>
    private readonly object syncRoot = new object();

    /// <summary>
    /// List of font resolvers to use when creating new fonts.
    /// </summary>
    private List<FontFamilyCollection> resolvers = new List<FontFamilyCollection>();

    /// <summary>
    /// Initialises a new instance of the <see cref="FontProviderRegistry"/> class.
    /// </summary>
    private FontProviderRegistry()
    {
    }

    /// <summary>
    /// Singleton locker instance.
    /// </summary>
    private static object instanceLock = new object();

    /// <summary>
    /// Adds a font resolver to the list of font resolvers.
    /// </summary>
    /// <param name="resolver">Font resolver to add to the list.</param>
    public void Register(
        FontFamilyCollection resolver)
    {
        // Several registry instances can exist at once because the instance field is per thread;
        // each one locks only its own resolver list.
        lock (this.syncRoot)
        {
            resolvers.Add(resolver);
        }
    }

    /// <summary>
    /// Removes a font resolver from the list of font resolvers.
    /// </summary>
    /// <param name="resolver">Font resolver to remove from the list.</param>
    public void Unregister(
        FontFamilyCollection resolver)
    {
        lock (this.syncRoot)
        {
            // The resolver is refreshed even if it was never registered.
            resolver.Refresh();

            resolvers.Remove(resolver);

            // When the last resolver goes, this thread's instance is dropped, and the next
            // GetInstance call builds a new, empty registry.
            if (resolvers.Count == 0)
            {
                instance = null;
            }
        }
    }

    /// <summary>
    /// Removes all font resolvers from the list of font resolvers.
    /// </summary>
    public void RemoveAll()
    {
        // Unlike Unregister, this neither refreshes the removed resolvers nor clears the instance.
        lock (this.syncRoot)
        {
            // only use one thread at a time for removal operations
            FontFamilyCollection[] as_of_font_resolvers = resolvers.ToArray();

            for (int i = 0; i < as_of_font_resolvers.Length; i++)
            {
                var resolver = as_of_font_resolvers[i];
                resolvers.Remove(resolver);
            }
        }
    }

    /// <summary>
    /// Gets the current registry instance.
    /// </summary>
    public static FontProviderRegistry GetInstance()
    {
        // The field is ThreadStatic, so each thread makes its own registry the first time it calls
        // this, and resolvers registered on one thread are not seen from another.
        if (instance == null)
        {
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new FontProviderRegistry();
                }
            }
        }
        return instance;
    }

    /// <summary>
    /// Gets a value indicating whether no current registry instance is available.
    /// </summary>
    public static bool HasNoInstance()
    {
        return instance == null;
    }

    /// <summary>
    /// Gets the font family names of all registered resolvers.
    /// </summary>
    public string[] GetProviderNames()
    {
        // Names are gathered in registration order, and a name offered by several resolvers
        // appears more than once.
        var list_of_system_fonts = new List<string>();
        lock (this.syncRoot)
        {
            foreach (FontFamilyCollection resolver in resolvers)
            {
                list_of_system_fonts.AddRange(resolver.GetFamilyNames());
            }
        }

        return list_of_system_fonts.ToArray();
    }

    /// <summary>
    /// The number of lookups running under the lock.
    /// </summary>
    int activeLookups;

    /// <summary>
    /// Returns the specified font from the registered resolvers.
    /// </summary>
    public ItemSettings FindFont(
        string name,
        FontStyle style)
    {
        // The exchange works on a local that starts at 0, so it always returns 0 and every lookup
        // takes the locked path.
        int i_synch_current = 0;
        if (Interlocked.CompareExchange(ref i_synch_current, 1, this.activeLookups) == 0)
        {
            return FindFontLocked(name, style);
        }
        else
        {
            return FindFontUnlocked(name, style);
        }
    }

    /// <summary>
    /// Looks up the font while holding the lock.
    /// </summary>
    private ItemSettings FindFontLocked(
string name,
FontStyle style)
    {
        ItemSettings found = null;
        lock (this.syncRoot)
        {
            Interlocked.Increment(ref this.activeLookups);
            try
            {
                found = this.FindFontUnlocked(name, style);
            }
            finally
            {
                Interlocked.Decrement(ref this.activeLookups);
            }
        }
        return found;
    }

    /// <summary>
    /// Returns the first font found by the registered resolvers, or <see langword="null"/>.
    /// </summary>
    private ItemSettings FindFontUnlocked(string name, FontStyle style)
    {
        ItemSettings found = null;
        // The first resolver, in registration order, that returns a font wins; null means none
        // found it.
        foreach (FontFamilyCollection resolver in this.resolvers)
        {
            ItemSettings font_required = resolver.FindFont(name, style);
            if (font_required == null)
                continue;
            found = font_required;
            break;
        }
        if (found == null)
        {
            return null;
        }
        return found;
    }
}
