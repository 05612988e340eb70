/*
 * Groups resource-loading entry points. Apart from GetCurrent, SetCurrent and the nested pair
 * type, each method forwards to RuntimeHost.cnnl(), calling abho where no result is needed and
 * abpk where it casts the returned object to the declared type. Every such call passes
 * RuntimeHost.cnnj(), a key from StringTable.gike and an object array of the arguments, with this
 * first in instance methods, so the behaviour lives behind that dispatcher. One loader can be kept
 * process-wide through SetCurrent.
 */
using System;
using System.IO;
using System.Xml;
using System.Web;
using System.Reflection;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ResourceLoader
{
    private bool loaded;

    internal static bool useCachedAssemblies;

    internal static readonly Dictionary<string, nuz> typeCache;

    internal string[] resourceNames;

    internal string resourceRoot;

    internal DateTime loadedAt;

    internal DateTime expiresAt;

    internal uji resourceSet;

    internal List<nuz> entries;

    private static ResourceLoader current;

    internal static vvu<string> stringResources;

    internal static vvu<string> stringOverrides;

    internal static readonly ResourcePair[] nameEntries;

    static ResourceLoader()
    {
        // Type initialisation runs a dispatcher call with StringTable.gike(0) and no arguments
        // before any static member is used; if it throws, first use of the type raises
        // TypeInitializationException.
        RuntimeHost.cnnl().abho(RuntimeHost.cnnj(), StringTable.gike(0), null);
    }

    public ResourceLoader()
    {
        // entries is passed by reference so that the dispatched call can replace the list;
        // InitEntries copies the result back.
        ResourceLoader.InitEntries(ref this.entries);
    }

    internal void Notify(string name, Assembly assembly, bool flag)
    {
        // The three Notify overloads differ only in key and arguments; each passes this first, and
        // this one also forwards flag.
        RuntimeHost.cnnl().abho(RuntimeHost.cnnj(), StringTable.gike(-259666568), new object[4] { this, name, assembly, flag });
    }

    internal void Notify(string name, Assembly assembly)
    {
        RuntimeHost.cnnl().abho(RuntimeHost.cnnj(), StringTable.gike(-259950803), new object[3] { this, name, assembly });
    }

    internal static void LogStartup()
    {
        RuntimeHost.cnnl().abho(RuntimeHost.cnnj(), StringTable.gike(-259947007), null);
    }

    private static Stream OpenResource(string name, Assembly assembly)
    {
        // A null object from abpk becomes a null Stream; an object of any other type throws
        // InvalidCastException.
        return (Stream)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), StringTable.gike(-259950855), new object[2] { name, assembly });
    }

    internal void Notify(Stream stream)
    {
        RuntimeHost.cnnl().abho(RuntimeHost.cnnj(), StringTable.gike(-259950906), new object[2] { this, stream });
    }

    internal static uji GetDefaultSet()
    {
        return (uji)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), StringTable.gike(-259671324), null);
    }

    internal static uji GetFallbackSet()
    {
        return (uji)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), StringTable.gike(-259922132), null);
    }

    internal static uji GetSetFor(nuz kind)
    {
        return (uji)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), StringTable.gike(-259947116), new object[1] { kind });
    }

    internal bool ValidateStream(Stream stream)
    {
        // Unboxing to bool throws NullReferenceException if the dispatcher returns null and
        // InvalidCastException for a non-bool object; the other bool-returning methods share this
        // rule.
        return (bool)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), StringTable.gike(-259926416), new object[2] { this, stream });
    }

    internal static string ResolveString(string key)
    {
        return (string)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), StringTable.gike(-259924768), new object[1] { key });
    }

    internal static bool AreEquivalent(string first, string second)
    {
        return (bool)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), StringTable.gike(-259947199), new object[2] { first, second });
    }

    internal static bool AreEquivalent(string first, string second, bhn entry)
    {
        // Shares its name with the two-string overload but dispatches under a different key and
        // appends entry as a third argument.
        return (bool)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), StringTable.gike(-259927428), new object[3] { first, second, entry }
        );
    }

    internal static bool AreEquivalent(byte[] first, byte[] second, string name)
    {
        return (bool)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), StringTable.gike(-259927385), new object[3] { first, second, name }
        );
    }

    private static Stream OpenResource(string name, Assembly assembly, bool flag)
    {
        return (Stream)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), StringTable.gike(-259926373), new object[3] { name, assembly, flag }
        );
    }

    private static string GetResourceName(string name, Assembly assembly)
    {
        return (string)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), StringTable.gike(-259924841), new object[2] { name, assembly });
    }

    private static string GetAssemblyKey(Assembly assembly)
    {
        return (string)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), StringTable.gike(-259949807), new object[1] { assembly });
    }

    private static Stream OpenManifestStream(Assembly assembly, string name)
    {
        return (Stream)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), StringTable.gike(-259668281), new object[2] { assembly, name });
    }

    private static Stream OpenStream(string path)
    {
        return (Stream)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), StringTable.gike(-259924801), new object[1] { path });
    }

    internal static vvu<string> LoadStrings(string name, bhn entry)
    {
        return (vvu<string>)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), StringTable.gike(-259666387), new object[2] { name, entry }
        );
    }

    private static XmlNodeList SelectNodes(string xml)
    {
        return (XmlNodeList)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), StringTable.gike(-259925717), new object[1] { xml });
    }

    internal static bhn LoadEntry(string name)
    {
        return (bhn)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), StringTable.gike(-259925239), new object[1] { name });
    }

    private static bool HasResource(string name)
    {
        return (bool)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), StringTable.gike(-259923117), new object[1] { name });
    }

    private static bool HasOverride(string name)
    {
        return (bool)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), StringTable.gike(-259923143), new object[1] { name });
    }

    private static ResourceLoader GetCurrent()
    {
        // current is a single static slot shared by every caller, and it returns whatever
        // SetCurrent stored last.
        return ResourceLoader.current;
    }

    internal static void SetCurrent(ResourceLoader loader)
    {
        ResourceLoader.current = loader;
    }

    private static void InitEntries(ref List<nuz> list)
    {
        // The list travels in a one-slot array so that the dispatched call can place a different
        // list in slot 0. The finally block copies slot 0 back into the ref even when the call
        // throws, so the caller sees whatever the array held at that point.
        object[] array = new object[1] { list };
        try
        {
            RuntimeHost.cnnl().abho(RuntimeHost.cnnj(), StringTable.gike(-259949374), array);
        }
        finally
        {
            list = (List<nuz>)(object)array[0];
        }
    }

    /// <summary>
    /// Immutable name and path pair, the element type of nameEntries.
    /// </summary>
    internal struct ResourcePair
    {
        internal readonly string Name;

        internal readonly string Path;

        internal ResourcePair(string name, string path)
        {
            this.Name = name;
            this.Path = path;
        }
    }
}
