using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

/// <summary>
/// Apart from the current accessors, every member hands its arguments to an ObjectInvoker over the
/// embedded resource stream, chosen by a fixed key string. All behaviour is in the invoked code.
/// </summary>
internal sealed class ResourceLoader2
{
    private bool initialized;
    internal static bool isLoaded;
    internal static readonly Dictionary<string, ResourceKind> registry;
    internal string[] resourceNames;
    internal string currentName;
    internal DateTime createdTime;
    internal DateTime modifiedTime;
    internal ResourceDocument resourceData;
    internal List<ResourceKind> resourceItems;
    private static ResourceLoader2 current;
    internal static ValueSet<string> sharedStrings;
    internal static ValueSet<string> sharedStringsAlt;
    internal static readonly ResourceEntry[] resourceEntries;

    /// <summary>
    /// The three state fields are passed by reference so the invoked code's values land in this
    /// instance.
    /// </summary>
    public ResourceLoader2()
    {
        LoadState(ref initialized, ref resourceData, ref resourceItems);
    }

    /// <summary>
    /// Runs once before first use of the type. If it throws, every later use of the type fails with
    /// TypeInitializationException.
    /// </summary>
    static ResourceLoader2()
    {
        ObjectInvoker invoker = EmbeddedResources.CreateInvoker();
        Stream resources = EmbeddedResources.GetResourceStream();
        invoker.Invoke(resources, "[8'Lm8OuK3", null);
    }

    internal void LoadResource(string name, Assembly assembly, bool printable)
    {
        // Arguments are positional, with the instance first. Reordering them changes what the
        // invoked code receives.
        object[] arguments = new object[] { this, name, assembly, printable };
        ObjectInvoker invoker = EmbeddedResources.CreateInvoker();
        Stream resources = EmbeddedResources.GetResourceStream();
        invoker.Invoke(resources, "\"\\qig8OuLt", arguments);
    }

    internal void LoadResource(string name, Assembly assembly)
    {
        object[] arguments = new object[] { this, name, assembly };
        ObjectInvoker invoker = EmbeddedResources.CreateInvoker();
        Stream resources = EmbeddedResources.GetResourceStream();
        invoker.Invoke(resources, "l:t,M8OuLt", arguments);
    }

    internal static void Initialize()
    {
        ObjectInvoker invoker = EmbeddedResources.CreateInvoker();
        Stream resources = EmbeddedResources.GetResourceStream();
        invoker.Invoke(resources, "]1u-s8OuLs", null);
    }

    private static Stream OpenResource(string name, Assembly assembly)
    {
        object[] arguments = new object[] { name, assembly };
        // A null result passes through. A result of another type throws InvalidCastException.
        Stream result = (Stream)EmbeddedResources.CreateInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), ">#%jg8OuL/", arguments);
        return result;
    }

    internal void LoadResource(Stream stream)
    {
        object[] arguments = new object[] { this, stream };
        ObjectInvoker invoker = EmbeddedResources.CreateInvoker();
        Stream resources = EmbeddedResources.GetResourceStream();
        invoker.Invoke(resources, "%o,nq8OuL.", arguments);
    }

    internal static ResourceDocument GetResourceData()
    {
        return (ResourceDocument)EmbeddedResources.CreateInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "%o5tr8OuKV", null);
    }

    internal static ResourceDocument GetResourceIndex()
    {
        return (ResourceDocument)EmbeddedResources.CreateInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "X%uMd8OuKW", null);
    }

    internal static ResourceDocument GetResourceFor(ResourceKind kind)
    {
        object[] arguments = new object[] { kind };
        ResourceDocument result = (ResourceDocument)EmbeddedResources.CreateInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "ktb)M8OuK]", arguments);
        return result;
    }

    internal bool ReadResourceFlag(Stream stream)
    {
        object[] arguments = new object[] { this, stream };
        // Unboxing to bool throws if the invoked code returns null.
        bool result = (bool)EmbeddedResources.CreateInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "cqdG48OuK[", arguments);
        return result;
    }

    internal static string GetResourceText(string name)
    {
        object[] arguments = new object[] { name };
        string result = (string)EmbeddedResources.CreateInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "ohS@Y8OuK_", arguments);
        return result;
    }

    internal static bool IsResourceMatch(string path, string text)
    {
        object[] arguments = new object[] { path, text };
        bool result = (bool)EmbeddedResources.CreateInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "j\\JZI8OuKd", arguments);
        return result;
    }

    internal static bool IsResourceMatch(string path, string text, ResourceSettings settings)
    {
        object[] arguments = new object[] { path, text, settings };
        bool result = (bool)EmbeddedResources.CreateInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "0MbJ>8OuKn", arguments);
        return result;
    }

    internal static bool IsResourceMatch(byte[] data, byte[] prefix, string encodingName)
    {
        object[] arguments = new object[] { data, prefix, encodingName };
        bool result = (bool)EmbeddedResources.CreateInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "O\\\\bJ8OuJ`", arguments);
        return result;
    }

    private static Stream OpenResourceStream(string name, Assembly assembly, bool fromFile)
    {
        object[] arguments = new object[] { name, assembly, fromFile };
        Stream result = (Stream)EmbeddedResources.CreateInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "0MbJ>8OuJl", arguments);
        return result;
    }

    private static string CombinePath(string name, Assembly assembly)
    {
        object[] arguments = new object[] { name, assembly };
        string result = (string)EmbeddedResources.CreateInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "ktb)M8OuJe", arguments);
        return result;
    }

    private static string GetAssemblyDirectory(Assembly assembly)
    {
        object[] arguments = new object[] { assembly };
        string result = (string)EmbeddedResources.CreateInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "!)HBc8OuJf", arguments);
        return result;
    }

    private static Stream GetManifestStream(Assembly assembly, string name)
    {
        object[] arguments = new object[] { assembly, name };
        Stream result = (Stream)EmbeddedResources.CreateInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "r(g*`8OuJf", arguments);
        return result;
    }

    private static Stream OpenFile(string path)
    {
        object[] arguments = new object[] { path };
        Stream result = (Stream)EmbeddedResources.CreateInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "pJ4R[8OuJc", arguments);
        return result;
    }

    internal static ValueSet<string> GetStringSet(string name, ResourceSettings settings)
    {
        object[] arguments = new object[] { name, settings };
        ValueSet<string> result = (ValueSet<string>)EmbeddedResources.CreateInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "BhqN\"8OuJi", arguments);
        return result;
    }

    private static XmlNodeList SelectParameters(string path)
    {
        object[] arguments = new object[] { path };
        XmlNodeList result = (XmlNodeList)EmbeddedResources.CreateInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "S52pU8OuK\"", arguments);
        return result;
    }

    internal static ResourceSettings GetSettings(string name)
    {
        object[] arguments = new object[] { name };
        ResourceSettings result = (ResourceSettings)EmbeddedResources.CreateInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "dn`b78OuK#", arguments);
        return result;
    }

    private static bool IsSupported(string name)
    {
        object[] arguments = new object[] { name };
        bool result = (bool)EmbeddedResources.CreateInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "Aku2t8OuK=", arguments);
        return result;
    }

    private static bool IsAllowed(string name)
    {
        object[] arguments = new object[] { name };
        bool result = (bool)EmbeddedResources.CreateInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "3_rOH8OuK;", arguments);
        return result;
    }

    /// <summary>
    /// The field is static with no locking, so SetCurrent replaces the loader for every caller on
    /// every thread.
    /// </summary>
    private static ResourceLoader2 GetCurrent()
    {
        ResourceLoader2 result = current;
        return result;
    }

    internal static void SetCurrent(ResourceLoader2 loader)
    {
        current = loader;
    }

    private static void LoadState(ref bool initialized, ref ResourceDocument data, ref List<ResourceKind> items)
    {
        // The values are boxed into the array, and the invoked code may replace the elements.
        object[] arguments = new object[] { initialized, data, items };
        ObjectInvoker invoker = EmbeddedResources.CreateInvoker();
        Stream resources = EmbeddedResources.GetResourceStream();
        try
        {
            invoker.Invoke(resources, "@ST]o8OuK3", arguments);
        }
        finally
        {
            // Runs even if Invoke throws, so the caller's fields take whatever the array holds at
            // that point. A cast failing here replaces the original exception.
            initialized = (bool)arguments[0];
            data = (ResourceDocument)arguments[1];
            items = (List<ResourceKind>)arguments[2];
        }
    }

    /// <summary>
    /// Immutable key and value pair.
    /// </summary>
    internal struct ResourceEntry
    {
        internal readonly string key;
        internal readonly string value;

        internal ResourceEntry(string key, string value)
        {
            this.key = key;
            this.value = value;
        }
    }
}
