/*
 * Holds license state: evaluation flags, product names, a path, issue and expiry times and a
 * result. Every method here does its work through the loader returned by
 * ResourceLoader.AcquireLoader. Each method packs its arguments into an object array, with this
 * instance first for instance methods, and passes them with a resource stream and a string to that
 * loader. Calls with no result go through doq, and calls with a result go through jhh, whose
 * result is cast to the declared return type. The static constructor makes one such call before
 * the type is first used.
 */
using System;
using System.Reflection;
using System.Collections;
using System.IO;

internal sealed class ProductLicense
{
    internal int evaluationFlags;

    internal readonly BuildSource host;

    internal string[] products;

    internal string path;

    internal DateTime issuedAt;

    internal DateTime expiresAt;

    internal LicenseResult result;

    /// <summary>
    /// Static, and shared by all instances; no method body here assigns it directly.
    /// </summary>
    internal static ProductLicense gLicense;

    private const string ZaldeTorot = "Aspose.";

    internal static readonly ProductNameEntry[] gProductNameMap;

    /// <summary>
    /// Construction runs Initialize, so each new instance is handed to the loader before the caller
    /// can use it.
    /// </summary>
    public ProductLicense()
    {
        Initialize();
    }

    /// <summary>
    /// Runs once before the type is first used; if the loader call throws, the type cannot be
    /// initialized, and later uses throw TypeInitializationException.
    /// </summary>
    static ProductLicense()
    {
        ResourceLoader.AcquireLoader().doq(ResourceLoader.GetResourceStream(),
            "\"gG;=['d?8", null);
    }

    internal void Activate(string source, Assembly assembly, string alias)
    {
        // The instance comes first in the array, followed by source, assembly and alias, and the
        // loader receives them in that order.
        object[] args = new object[4] {this, source, assembly, alias};
        ResourceLoader.AcquireLoader().doq(ResourceLoader.GetResourceStream(),
            "", args);
    }

    internal void ApplyStream(System.IO.Stream stream, string alias)
    {
        object[] args = new object[3] {this, stream, alias};
        ResourceLoader.AcquireLoader().doq(ResourceLoader.GetResourceStream(),
            "", args);
    }

    internal static LicenseResult LoadResult()
    {
        // The object from jhh is cast directly, so a result of another type throws an
        // InvalidCastException.
        return (LicenseResult)ResourceLoader.AcquireLoader().jhh(ResourceLoader.GetResourceStream(), "6*[`%['d?R", null);
    }

    internal static LicenseResult LoadFallbackResult()
    {
        return (LicenseResult)ResourceLoader.AcquireLoader().jhh(ResourceLoader.GetResourceStream(), ">d:T@['d?>", null);
    }

    private bool CheckName(string name)
    {
        object[] args = new object[2] {this, name};
        // The result is unboxed to bool, so a null result throws instead of reading as false, and
        // a result of another type throws an InvalidCastException.
        return (bool)ResourceLoader.AcquireLoader().jhh(ResourceLoader.GetResourceStream(), "", args);
    }

    internal bool CheckStream(System.IO.Stream stream)
    {
        object[] args = new object[2] {this, stream};
        return (bool)ResourceLoader.AcquireLoader().jhh(ResourceLoader.GetResourceStream(), "", args);
    }

    internal int MeasureStream(System.IO.Stream stream)
    {
        object[] args = new object[2] {this, stream};
        // The result is unboxed to int in the same way, so a missing or non-integer result throws
        // instead of reading as zero.
        return (int)ResourceLoader.AcquireLoader().jhh(ResourceLoader.GetResourceStream(), "", args);
    }

    internal static string DecodeName(string name)
    {
        object[] args = new object[1] {name};
        return (string)ResourceLoader.AcquireLoader().jhh(ResourceLoader.GetResourceStream(), "", args);
    }

    internal static bool Verify(string data, string signature, int flags)
    {
        // flags is boxed explicitly so that it travels in the object array alongside the two
        // strings.
        object[] args = new object[3] {data, signature, (object)flags};
        return (bool)ResourceLoader.AcquireLoader().jhh(ResourceLoader.GetResourceStream(), "", args);
    }

    private static System.IO.Stream OpenStream(string name, Assembly assembly)
    {
        object[] args = new object[2] {name, assembly};
        return (System.IO.Stream)ResourceLoader.AcquireLoader().jhh(ResourceLoader.GetResourceStream(), "", args);
    }

    private static string ResolveName(string name, Assembly assembly)
    {
        object[] args = new object[2] {name, assembly};
        return (string)ResourceLoader.AcquireLoader().jhh(ResourceLoader.GetResourceStream(), "", args);
    }

    private static string GetAssemblyName(Assembly assembly)
    {
        object[] args = new object[1] {assembly};
        return (string)ResourceLoader.AcquireLoader().jhh(ResourceLoader.GetResourceStream(), "", args);
    }

    private static System.IO.Stream OpenResource(Assembly assembly, string name)
    {
        object[] args = new object[2] {assembly, name};
        return (System.IO.Stream)ResourceLoader.AcquireLoader().jhh(ResourceLoader.GetResourceStream(), "", args);
    }

    internal static Hashtable LoadTable(string name, int flags)
    {
        object[] args = new object[2] {name, (object)flags};
        return (Hashtable)ResourceLoader.AcquireLoader().jhh(ResourceLoader.GetResourceStream(), "", args);
    }

    /// <summary>
    /// Called only from the instance constructor; it passes this instance alone to the loader.
    /// </summary>
    private void Initialize()
    {
        object[] args = new object[1] {this};
        ResourceLoader.AcquireLoader().doq(ResourceLoader.GetResourceStream(),
            "", args);
    }

    /// <summary>
    /// Immutable pair of a name and an alias, both set once in the constructor.
    /// </summary>
    internal struct ProductNameEntry
    {
        internal readonly string Name;

        internal readonly string Alias;

        internal ProductNameEntry(string name, string alias)
        {
            Name = name;
            Alias = alias;
        }
    }
}
