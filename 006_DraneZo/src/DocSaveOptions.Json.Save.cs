using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

/// <summary>
/// Every operation forwards to the shared dynamic invoker. Each call passes a fresh resource stream
/// and a key string. The invoked code reads arguments only by position in the object array, so
/// reordering or adding elements changes what it receives.
/// </summary>
internal sealed class AssemblyLoader
{
    private bool initialized;
    internal static bool isDebugMode;
    internal static readonly Dictionary<string, ResourceItem> resourceCache;
    internal string[] resourceNames;
    internal string basePath;
    internal DateTime loadedAt;
    internal DateTime expiresAt;
    internal ResourceLoader loader;
    internal List<ResourceItem> entries;
    private static AssemblyLoader current;
    internal static LookupSet<string> primaryLookup;
    internal static LookupSet<string> secondaryLookup;
    internal static readonly ResourceEntry[] resourcePairs;

    /// <summary>
    /// initialized, loader and entries are set through InitializeInstance before the constructor
    /// returns.
    /// </summary>
    public AssemblyLoader()
    {
        InitializeInstance(ref initialized, ref loader, ref entries);
    }

    /// <summary>
    /// Runs once, before the first access to any member of this type. If the invoked code throws,
    /// the type stays unusable and every later access raises TypeInitializationException.
    /// </summary>
    static AssemblyLoader()
    {
        IDynamicInvoker invoker = Exporter.GetInstance();
        Stream stream = Exporter.OpenResourceStream();
        invoker.Invoke(stream, "maT_6e^W2[", null);
    }

    internal void Load(string resourceName, Assembly assembly, bool flag)
    {
        // Instance calls put this first, so the invoked code can act on this loader; the remaining
        // slots follow the parameter order.
        object[] args = new object[] { this, resourceName, assembly, flag };
        IDynamicInvoker invoker = Exporter.GetInstance();
        Stream stream = Exporter.OpenResourceStream();
        invoker.Invoke(stream, "?I[HPe^W2\\", args);
    }

    internal void Load(string resourceName, Assembly assembly)
    {
        object[] args = new object[] { this, resourceName, assembly };
        IDynamicInvoker invoker = Exporter.GetInstance();
        Stream stream = Exporter.OpenResourceStream();
        invoker.Invoke(stream, "5Le01e^W2\\", args);
    }

    internal static void Initialize()
    {
        IDynamicInvoker invoker = Exporter.GetInstance();
        Stream stream = Exporter.OpenResourceStream();
        invoker.Invoke(stream, "m*sM4e^W2\\", null);
    }

    private static Stream FindResource(string resourceName, Assembly assembly)
    {
        object[] args = new object[] { resourceName, assembly };
        // InvokeWithResult returns object, so a result of any other type makes this cast throw
        // InvalidCastException.
        return (Stream)Exporter.GetInstance().InvokeWithResult(Exporter.OpenResourceStream(), "O4D_-e^W4%", args);
    }

    internal void Load(Stream stream)
    {
        object[] args = new object[] { this, stream };
        IDynamicInvoker invoker = Exporter.GetInstance();
        Stream source = Exporter.OpenResourceStream();
        invoker.Invoke(source, "=OkmKe^W4$", args);
    }

    internal static ResourceLoader CreateLoader()
    {
        return (ResourceLoader)Exporter.GetInstance().InvokeWithResult(Exporter.OpenResourceStream(), "=OkmKe^W34", null);
    }

    internal static ResourceLoader CreateFactory()
    {
        return (ResourceLoader)Exporter.GetInstance().InvokeWithResult(Exporter.OpenResourceStream(), "r709Ee^W3B", null);
    }

    internal static ResourceLoader CreateEntry(ResourceItem item)
    {
        object[] args = new object[] { item };
        return (ResourceLoader)Exporter.GetInstance().InvokeWithResult(Exporter.OpenResourceStream(), "3n;^-e^W3C", args);
    }

    internal bool CheckStream(Stream stream)
    {
        object[] args = new object[] { this, stream };
        // Unboxing to bool throws if the invoked code returns null or a non-bool value.
        return (bool)Exporter.GetInstance().InvokeWithResult(Exporter.OpenResourceStream(), "2:^1(e^W3A", args);
    }

    internal static string DecodeText(string text)
    {
        object[] args = new object[] { text };
        return (string)Exporter.GetInstance().InvokeWithResult(Exporter.OpenResourceStream(), "0%JG!e^W3-", args);
    }

    internal static bool CompareNames(string first, string second)
    {
        object[] args = new object[] { first, second };
        return (bool)Exporter.GetInstance().InvokeWithResult(Exporter.OpenResourceStream(), "51S-1e^W3Z", args);
    }

    internal static bool CompareNames(string first, string second, NameComparison comparison)
    {
        object[] args = new object[] { first, second, comparison };
        return (bool)Exporter.GetInstance().InvokeWithResult(Exporter.OpenResourceStream(), "(\"Ld]e^W3\\", args);
    }

    internal static bool CompareBytes(byte[] first, byte[] second, string name)
    {
        object[] args = new object[] { first, second, name };
        return (bool)Exporter.GetInstance().InvokeWithResult(Exporter.OpenResourceStream(), "o$u4;e^W3N", args);
    }

    /// <summary>
    /// Takes the same arguments as the two-argument overload plus flag, but is dispatched under its
    /// own key.
    /// </summary>
    private static Stream FindResource(string resourceName, Assembly assembly, bool flag)
    {
        object[] args = new object[] { resourceName, assembly, flag };
        return (Stream)Exporter.GetInstance().InvokeWithResult(Exporter.OpenResourceStream(), "(\"Ld]e^W2J", args);
    }

    private static string ReadResourceText(string resourceName, Assembly assembly)
    {
        object[] args = new object[] { resourceName, assembly };
        return (string)Exporter.GetInstance().InvokeWithResult(Exporter.OpenResourceStream(), "3n;^-e^W2S", args);
    }

    private static string GetResourceNamespace(Assembly assembly)
    {
        object[] args = new object[] { assembly };
        return (string)Exporter.GetInstance().InvokeWithResult(Exporter.OpenResourceStream(), "7Ffl8e^W2T", args);
    }

    private static Stream GetResourceStream(Assembly assembly, string resourceName)
    {
        object[] args = new object[] { assembly, resourceName };
        return (Stream)Exporter.GetInstance().InvokeWithResult(Exporter.OpenResourceStream(), ".Flnqe^W2T", args);
    }

    private static Stream OpenStream(string name)
    {
        object[] args = new object[] { name };
        return (Stream)Exporter.GetInstance().InvokeWithResult(Exporter.OpenResourceStream(), "d+-Une^W2R", args);
    }

    internal static LookupSet<string> CreateLookup(string text, NameComparison comparison)
    {
        object[] args = new object[] { text, comparison };
        return (LookupSet<string>)Exporter.GetInstance().InvokeWithResult(Exporter.OpenResourceStream(), "]%,9Xe^W2?", args);
    }

    private static XmlNodeList SelectNodes(string xpath)
    {
        object[] args = new object[] { xpath };
        return (XmlNodeList)Exporter.GetInstance().InvokeWithResult(Exporter.OpenResourceStream(), "ajnkge^W2n", args);
    }

    internal static NameComparison ParseSettings(string text)
    {
        object[] args = new object[] { text };
        return (NameComparison)Exporter.GetInstance().InvokeWithResult(Exporter.OpenResourceStream(), "1tC('e^W2n", args);
    }

    private static bool CheckName(string name)
    {
        object[] args = new object[] { name };
        return (bool)Exporter.GetInstance().InvokeWithResult(Exporter.OpenResourceStream(), "UXdiAe^W3#", args);
    }

    private static bool CheckValue(string value)
    {
        object[] args = new object[] { value };
        return (bool)Exporter.GetInstance().InvokeWithResult(Exporter.OpenResourceStream(), "Dq3=be^W3!", args);
    }

    /// <summary>
    /// One process-wide slot with no locking; the last SetCurrent call wins for every thread.
    /// </summary>
    private static AssemblyLoader GetCurrent()
    {
        return current;
    }

    internal static void SetCurrent(AssemblyLoader instance)
    {
        current = instance;
    }

    /// <summary>
    /// The ref values are copied into the array, so changes made by the invoked code reach the
    /// caller only through the copy-back below.
    /// </summary>
    private static void InitializeInstance(ref bool initializedFlag, ref ResourceLoader loaderInstance, ref List<ResourceItem> entryList)
    {
        object[] args = new object[] { initializedFlag, loaderInstance, entryList };
        IDynamicInvoker invoker = Exporter.GetInstance();
        Stream stream = Exporter.OpenResourceStream();
        try
        {
            invoker.Invoke(stream, "Vps2De^W2^", args);
        }
        finally
        {
            // The copy-back runs even when Invoke throws, so the caller's fields take whatever the
            // array held at that point. A null in slot 0 makes the bool unbox throw.
            initializedFlag = (bool)args[0];
            loaderInstance = (ResourceLoader)args[1];
            entryList = (List<ResourceItem>)args[2];
        }
    }

    /// <summary>
    /// Immutable key/value pair; both fields are fixed at construction.
    /// </summary>
    internal struct ResourceEntry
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
