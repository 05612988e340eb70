/*
 * Handles catalog operations by forwarding each call to Host2's invoker. Each method packs its
 * arguments, with this first for instance methods, into an object array. It passes the array with
 * Host2's stream and a fixed key string, then casts any result to its declared return type. The
 * static constructor makes one such call before any static member is used. The instance
 * constructor passes the loaded flag, source and resource list out and copies them back. One
 * current catalog is shared through a static field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceCatalog
{
    private bool loaded;
    internal static bool IsEnabled;
    internal static readonly Dictionary<string, Resource> Entries;
    internal string[] names;
    internal string name;
    internal DateTime firstDate;
    internal DateTime secondDate;
    internal SourceFile Source;
    internal List<Resource> resources;
    private static ResourceCatalog current;
    internal static Catalog<string> primaryTexts;
    internal static Catalog<string> secondaryTexts;
    internal static readonly NamePair[] namePairs;

    public ResourceCatalog()
    {
        // The three fields are passed by ref, so whatever the invoked code leaves in the argument
        // array becomes their values.
        InitInstance(ref loaded, ref Source, ref resources);
    }

    static ResourceCatalog()
    {
        // Runs once, before the first instance is created or any static member is accessed. An
        // exception here surfaces as TypeInitializationException on later use of the type.
        Host2.GetInvoker().Invoke(Host2.GetStream(), "bab;sR@'HT", null);
    }

    internal void ExecuteWithFlag(string name, Assembly assembly, bool flag)
    {
        var args = new object[] { this, name, assembly, flag };
        Host2.GetInvoker().Invoke(Host2.GetStream(), "4Ii%8R@'HU", args);
    }

    internal void ExecuteForAssembly(string name, Assembly assembly)
    {
        var args = new object[] { this, name, assembly };
        Host2.GetInvoker().Invoke(Host2.GetStream(), "cCCMuR@'HY", args);
    }

    internal static void Init()
    {
        Host2.GetInvoker().Invoke(Host2.GetStream(), "d[Zr$R@'HU", null);
    }

    private static Stream OpenStream(string name, Assembly assembly)
    {
        var args = new object[] { name, assembly };
        // A result of another type throws InvalidCastException at this cast, while null passes
        // through as a null stream.
        return (Stream)Host2.GetInvoker().InvokeFunc(Host2.GetStream(), "&=fAaR@'I/", args);
    }

    internal void ExecuteStream(Stream stream)
    {
        var args = new object[] { this, stream };
        Host2.GetInvoker().Invoke(Host2.GetStream(), "-(LU!R@'I6", args);
    }

    internal static SourceFile LoadSource()
    {
        return (SourceFile)Host2.GetInvoker().InvokeFunc(Host2.GetStream(), "S\"61CR@'JU", null);
    }

    internal static SourceFile LoadDefaultSource()
    {
        return (SourceFile)Host2.GetInvoker().InvokeFunc(Host2.GetStream(), "2k?S4R@'JR", null);
    }

    internal static SourceFile LoadSourceFor(Resource resource)
    {
        var args = new object[] { resource };
        return (SourceFile)Host2.GetInvoker().InvokeFunc(Host2.GetStream(), "opq_HR@'JX", args);
    }

    internal bool ValidateStream(Stream stream)
    {
        var args = new object[] { this, stream };
        // Unboxing requires the invoked code to return a boxed bool; a null result throws
        // NullReferenceException here.
        return (bool)Host2.GetInvoker().InvokeFunc(Host2.GetStream(), "r10IOR@'JV", args);
    }

    internal static string ResolveText(string text)
    {
        var args = new object[] { text };
        return (string)Host2.GetInvoker().InvokeFunc(Host2.GetStream(), "iLQU4R@'J:", args);
    }

    internal static bool CompareNames(string first, string second)
    {
        var args = new object[] { first, second };
        return (bool)Host2.GetInvoker().InvokeFunc(Host2.GetStream(), "nXZ;DR@'J;", args);
    }

    internal static bool CompareNamesWith(string first, string second, Options3 options)
    {
        var args = new object[] { first, second, options };
        return (bool)Host2.GetInvoker().InvokeFunc(Host2.GetStream(), "gmt(/R@'Jm", args);
    }

    internal static bool CompareHashes(byte[] first, byte[] second, string name)
    {
        var args = new object[] { first, second, name };
        return (bool)Host2.GetInvoker().InvokeFunc(Host2.GetStream(), "4e84:R@'Jf", args);
    }

    private static Stream OpenStreamWithFlag(string name, Assembly assembly, bool flag)
    {
        var args = new object[] { name, assembly, flag };
        return (Stream)Host2.GetInvoker().InvokeFunc(Host2.GetStream(), "gmt(/R@'K=", args);
    }

    private static string ResolveName(string name, Assembly assembly)
    {
        var args = new object[] { name, assembly };
        return (string)Host2.GetInvoker().InvokeFunc(Host2.GetStream(), "opq_HR@'KB", args);
    }

    private static string GetAssemblyName(Assembly assembly)
    {
        var args = new object[] { assembly };
        return (string)Host2.GetInvoker().InvokeFunc(Host2.GetStream(), "N1HT4R@'K7", args);
    }

    private static Stream OpenResource(Assembly assembly, string name)
    {
        var args = new object[] { assembly, name };
        return (Stream)Host2.GetInvoker().InvokeFunc(Host2.GetStream(), "kae?;R@'K7", args);
    }

    private static Stream OpenFile(string path)
    {
        var args = new object[] { path };
        return (Stream)Host2.GetInvoker().InvokeFunc(Host2.GetStream(), "j.2g6R@'K8", args);
    }

    internal static Catalog<string> LoadTexts(string name, Options3 options)
    {
        var args = new object[] { name, options };
        return (Catalog<string>)Host2.GetInvoker().InvokeFunc(Host2.GetStream(), "Fe,.rR@'K5", args);
    }

    private static XmlNodeList SelectNodes(string text)
    {
        var args = new object[] { text };
        return (XmlNodeList)Host2.GetInvoker().InvokeFunc(Host2.GetStream(), "$_<o]R@'K,", args);
    }

    internal static Options3 LoadOptions(string text)
    {
        var args = new object[] { text };
        return (Options3)Host2.GetInvoker().InvokeFunc(Host2.GetStream(), "rgf[QR@'K)", args);
    }

    private static bool CheckFirst(string text)
    {
        var args = new object[] { text };
        return (bool)Host2.GetInvoker().InvokeFunc(Host2.GetStream(), "D4R;jR@'H]", args);
    }

    private static bool CheckSecond(string text)
    {
        var args = new object[] { text };
        return (bool)Host2.GetInvoker().InvokeFunc(Host2.GetStream(), "Tq.gIR@'H`", args);
    }

    private static ResourceCatalog GetCurrent()
    {
        return current;
    }

    internal static void SetCurrent(ResourceCatalog catalog)
    {
        // Replaces the shared catalog for all callers; no locking is done here.
        current = catalog;
    }

    /// <summary>
    /// The values are boxed into the array, so the invoked code can change them only by replacing
    /// array elements. The finally copies them back even when the call throws. For example, if
    /// args[0] is set to true, loaded becomes true.
    /// </summary>
    private static void InitInstance(ref bool loaded, ref SourceFile source, ref List<Resource> resources)
    {
        var args = new object[] { loaded, source, resources };
        ResourceInvoker invoker = Host2.GetInvoker();
        Stream stream = Host2.GetStream();
        try
        {
            invoker.Invoke(stream, "'qCnfR@'HW", args);
        }
        finally
        {
            // A null or non-bool element here throws during unboxing, which replaces any exception
            // already propagating from the call.
            loaded = (bool)args[0];
            source = (SourceFile)args[1];
            resources = (List<Resource>)args[2];
        }
    }

    /// <summary>
    /// An immutable pair of strings whose fields are set once in the constructor.
    /// </summary>
    internal struct NamePair
    {
        internal readonly string First;
        internal readonly string Second;

        internal NamePair(string first, string second)
        {
            First = first;
            Second = second;
        }
    }
}
