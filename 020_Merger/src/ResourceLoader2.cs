/*
 * Holds resource metadata (a list of names, an index, a name, creation and modification times, and
 * a document) and exposes it through getters. Saving, writing, reading counts, resolving names,
 * opening resource streams and loading tables are not done here but handed to
 * LicenseInvoker.bug(), together with LicenseInvoker.bui(), a string key and the call's arguments.
 * Methods that return a value use cwi and cast its result, and void methods use bvv. Creating an
 * instance runs Initialize, which hands the new object over the same way, and the static
 * constructor does one such call when the type is first used.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;

internal sealed class ResourceLoader2
{
    internal int Revision;

    private ProductInfo product;

    private string[] names;

    private ResourceIndex index;

    private string name;

    private DateTime createdAt;

    private DateTime modifiedAt;

    private ResourceDocument document;

    private static ResourceLoader2 instance;

    private static readonly ResourceEntry[] entries;

    /// <summary>
    /// All setup happens in Initialize, so fields hold only what that call assigns.
    /// </summary>
    public ResourceLoader2()
    {
        Initialize();
    }

    /// <summary>
    /// Runs once, before the type is first used, and passes null in place of an instance.
    /// </summary>
    static ResourceLoader2()
    {
        LicenseInvoker.bug().bvv(LicenseInvoker.bui(), "TqJ0TlD3dD", null);
    }

    internal void SaveToAssembly(string path, Assembly assembly, string resourceName)
    {
        LicenseInvoker.bug().bvv(LicenseInvoker.bui(), "", this, path, assembly, resourceName);
    }

    internal void SaveStream(Stream stream, string resourceName)
    {
        LicenseInvoker.bug().bvv(LicenseInvoker.bui(), "", this, stream, resourceName);
    }

    internal static ResourceDocument GetDocument()
    {
        return (ResourceDocument)LicenseInvoker.bug().cwi(LicenseInvoker.bui(), "TqJ0TrhLm<", null);
    }

    internal static ResourceDocument GetTemplate()
    {
        return (ResourceDocument)LicenseInvoker.bug().cwi(LicenseInvoker.bui(), "TqJ0TpnY0l", null);
    }

    internal string[] GetNames()
    {
        return names;
    }

    internal ResourceIndex GetIndex()
    {
        return index;
    }

    internal string GetName()
    {
        return name;
    }

    internal DateTime GetCreatedAt()
    {
        return createdAt;
    }

    internal DateTime GetModifiedAt()
    {
        return modifiedAt;
    }

    /// <summary>
    /// This is the only setter that assigns its field directly, while SetName hands its value to
    /// bvv instead.
    /// </summary>
    internal void SetModifiedAt(DateTime value)
    {
        modifiedAt = value;
    }

    internal void SetName(string value)
    {
        LicenseInvoker.bug().bvv(LicenseInvoker.bui(), "", this, value);
    }

    internal void WriteTo(Stream stream)
    {
        LicenseInvoker.bug().bvv(LicenseInvoker.bui(), "", this, stream);
    }

    /// <summary>
    /// The cwi result is unboxed to int, so a null result raises NullReferenceException and any
    /// other type raises InvalidCastException.
    /// </summary>
    internal int ReadCount(Stream stream)
    {
        return (int)LicenseInvoker.bug().cwi(LicenseInvoker.bui(), "", this, stream);
    }

    private static string ResolveName(string value)
    {
        return (string)LicenseInvoker.bug().cwi(LicenseInvoker.bui(), "", value);
    }

    private static void WriteEntry(string key, string value, int position)
    {
        LicenseInvoker.bug().bvv(LicenseInvoker.bui(), "", key, value, position);
    }

    private static Stream OpenResource(string resourceName, Assembly assembly)
    {
        return (Stream)LicenseInvoker.bug().cwi(LicenseInvoker.bui(), "", resourceName, assembly);
    }

    internal static string ReadText(string resourceName, Assembly assembly)
    {
        return (string)LicenseInvoker.bug().cwi(LicenseInvoker.bui(), "", resourceName, assembly);
    }

    private static string GetAssemblyName(Assembly assembly)
    {
        return (string)LicenseInvoker.bug().cwi(LicenseInvoker.bui(), "", assembly);
    }

    private static Stream OpenStream(Assembly assembly, string resourceName)
    {
        return (Stream)LicenseInvoker.bug().cwi(LicenseInvoker.bui(), "", assembly, resourceName);
    }

    private static Hashtable LoadTable(string text, int count)
    {
        return (Hashtable)LicenseInvoker.bug().cwi(LicenseInvoker.bui(), "", text, count);
    }

    private void Initialize()
    {
        LicenseInvoker.bug().bvv(LicenseInvoker.bui(), "", this);
    }

    /// <summary>
    /// Read-only key and value pair, the element type of the static entries array.
    /// </summary>
    private struct ResourceEntry
    {
        internal readonly string Key;

        internal readonly string Value;

        internal ResourceEntry(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}
