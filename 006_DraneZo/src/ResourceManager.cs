/*
 * Resource loading, lookup and name matching carried out through the invoker that
 * EmbeddedResources returns. Most methods pack their arguments into an object array and pass it,
 * together with the EmbeddedResources stream and a fixed key string, to Invoke. Methods that
 * return a value call InvokeFunction instead and cast its result to the declared type. Instance
 * methods put the manager itself first in the array. The static constructor makes one such call
 * before the type is first used, and one shared instance is kept through SetInstance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceManager
{
    private bool initialized;

    internal static bool TraceEnabled;

    internal static readonly Dictionary<string, ResourceEntry2> ResourceIndex;

    internal string[] Names;

    internal string Culture;

    internal DateTime Created;

    internal DateTime Modified;

    internal ResourceBundle Bundle;

    internal List<ResourceEntry2> Items;

    /// <summary>
    /// Shared manager returned by GetInstance; the only assignment shown here is SetInstance.
    /// </summary>
    private static ResourceManager instance;

    internal static ResourceCache<string> PathCache;

    internal static ResourceCache<string> NameCache;

    internal static readonly StringPair[] StringPairs;

    /// <summary>
    /// Items is passed by reference, so whatever list LoadItems leaves behind becomes this
    /// manager's Items.
    /// </summary>
    public ResourceManager()
    {
        LoadItems(ref Items);
    }

    /// <summary>
    /// Runs once, before the first use of any member of the type. If it throws, the runtime raises
    /// TypeInitializationException, and later accesses to the type fail the same way.
    /// </summary>
    static ResourceManager()
    {
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetStream(), "M:L)'e^W3$", null);
    }

    /// <summary>
    /// The three Load overloads each use their own key; the manager itself comes first, and the
    /// argument order must stay as shown.
    /// </summary>
    internal void Load(string name, Assembly assembly, bool flag)
    {
        object[] args = new object[] { this, name, assembly, flag };
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetStream(), "H.CBle^W3%", args);
    }

    internal void Load(string name, Assembly assembly)
    {
        object[] args = new object[] { this, name, assembly };
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetStream(), "f%&6te^W32", args);
    }

    internal static void Setup()
    {
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetStream(), "LXjl%e^W3%", null);
    }

    private static Stream OpenResource(string name, Assembly assembly)
    {
        object[] args = new object[] { name, assembly };
        // InvokeFunction returns an object, and this cast throws InvalidCastException if the
        // result is not a Stream.
        return (Stream)EmbeddedResources.GetInvoker().InvokeFunction(EmbeddedResources.GetStream(), "f[\\I!e^W2>", args);
    }

    internal void Load(Stream stream)
    {
        object[] args = new object[] { this, stream };
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetStream(), "n(#n8e^W2<", args);
    }

    internal static ResourceBundle LoadBundle()
    {
        return (ResourceBundle)EmbeddedResources.GetInvoker().InvokeFunction(EmbeddedResources.GetStream(), "m*X;1e^W3j", null);
    }

    internal static ResourceBundle LoadDefaultBundle()
    {
        return (ResourceBundle)EmbeddedResources.GetInvoker().InvokeFunction(EmbeddedResources.GetStream(), "HdU<je^W3k", null);
    }

    internal static ResourceBundle LoadBundleFor(ResourceEntry2 entry)
    {
        object[] args = new object[] { entry };
        return (ResourceBundle)EmbeddedResources.GetInvoker().InvokeFunction(EmbeddedResources.GetStream(), "):?p]e^W3i", args);
    }

    internal bool Validate(Stream stream)
    {
        object[] args = new object[] { this, stream };
        // Unboxing to bool throws NullReferenceException if the invoked call returns null, and
        // InvalidCastException if it returns something that is not a bool; the other bool methods
        // behave the same way.
        return (bool)EmbeddedResources.GetInvoker().InvokeFunction(EmbeddedResources.GetStream(), "QI410e^W3n", args);
    }

    internal static string Lookup(string name)
    {
        object[] args = new object[] { name };
        return (string)EmbeddedResources.GetInvoker().InvokeFunction(EmbeddedResources.GetStream(), "eBuane^W4J", args);
    }

    /// <summary>
    /// The Matches overloads differ only in arguments and key: two names; two names with options;
    /// or two byte arrays with a name.
    /// </summary>
    internal static bool Matches(string name, string otherName)
    {
        object[] args = new object[] { name, otherName };
        return (bool)EmbeddedResources.GetInvoker().InvokeFunction(EmbeddedResources.GetStream(), "'[bCXe^W4J", args);
    }

    internal static bool Matches(string name, string otherName, ResourceOptions options)
    {
        object[] args = new object[] { name, otherName, options };
        return (bool)EmbeddedResources.GetInvoker().InvokeFunction(EmbeddedResources.GetStream(), "P0qb,e^W4>", args);
    }

    internal static bool Matches(byte[] data, byte[] otherData, string name)
    {
        object[] args = new object[] { data, otherData, name };
        return (bool)EmbeddedResources.GetInvoker().InvokeFunction(EmbeddedResources.GetStream(), "Us[Z>e^W36", args);
    }

    private static Stream GetResourceStream(string name, Assembly assembly, bool useCallingAssembly)
    {
        object[] args = new object[] { name, assembly, useCallingAssembly };
        return (Stream)EmbeddedResources.GetInvoker().InvokeFunction(EmbeddedResources.GetStream(), "r6a!Ae^W3<", args);
    }

    private static string FindResourceName(string name, Assembly assembly)
    {
        object[] args = new object[] { name, assembly };
        return (string)EmbeddedResources.GetInvoker().InvokeFunction(EmbeddedResources.GetStream(), "=jb^He^W3+", args);
    }

    private static string GetVersion(Assembly assembly)
    {
        object[] args = new object[] { assembly };
        return (string)EmbeddedResources.GetInvoker().InvokeFunction(EmbeddedResources.GetStream(), "/CDqpe^W3+", args);
    }

    private static Stream OpenNamedResource(Assembly assembly, string name)
    {
        object[] args = new object[] { assembly, name };
        return (Stream)EmbeddedResources.GetInvoker().InvokeFunction(EmbeddedResources.GetStream(), "R*jC2e^W3(", args);
    }

    private static Stream OpenFile(string fileName)
    {
        object[] args = new object[] { fileName };
        return (Stream)EmbeddedResources.GetInvoker().InvokeFunction(EmbeddedResources.GetStream(), "a3iAae^W3)", args);
    }

    internal static ResourceCache<string> GetCache(string name, ResourceOptions options)
    {
        object[] args = new object[] { name, options };
        return (ResourceCache<string>)EmbeddedResources.GetInvoker().InvokeFunction(EmbeddedResources.GetStream(), ")U[$^e^W3&", args);
    }

    private static XmlNodeList SelectNodes(string path)
    {
        object[] args = new object[] { path };
        return (XmlNodeList)EmbeddedResources.GetInvoker().InvokeFunction(EmbeddedResources.GetStream(), "o[2.9e^W3V", args);
    }

    internal static ResourceOptions GetOptions(string name)
    {
        object[] args = new object[] { name };
        return (ResourceOptions)EmbeddedResources.GetInvoker().InvokeFunction(EmbeddedResources.GetStream(), "XjPVGe^W3W", args);
    }

    private static bool IsKnown(string name)
    {
        object[] args = new object[] { name };
        return (bool)EmbeddedResources.GetInvoker().InvokeFunction(EmbeddedResources.GetStream(), "PL7k-e^W3c", args);
    }

    private static bool IsExcluded(string name)
    {
        object[] args = new object[] { name };
        return (bool)EmbeddedResources.GetInvoker().InvokeFunction(EmbeddedResources.GetStream(), "-.12ie^W3`", args);
    }

    private static ResourceManager GetInstance()
    {
        // Returns null until SetInstance has been called.
        return instance;
    }

    internal static void SetInstance(ResourceManager manager)
    {
        instance = manager;
    }

    /// <summary>
    /// The list goes in through the argument array, so the invoked call can put a different object
    /// in slot 0.
    /// </summary>
    private static void LoadItems(ref List<ResourceEntry2> items)
    {
        object[] args = new object[] { items };
        ResourceInvoker invoker = EmbeddedResources.GetInvoker();
        Stream stream = EmbeddedResources.GetStream();
        try
        {
            invoker.Invoke(stream, "!7fQHe^W3'", args);
        }
        finally
        {
            // Reading back in finally updates the caller's variable even when Invoke throws. If
            // slot 0 holds something other than a list, this cast throws instead.
            items = (List<ResourceEntry2>)args[0];
        }
    }

    /// <summary>
    /// Immutable key and value pair; default(StringPair) has both fields null.
    /// </summary>
    internal struct StringPair
    {
        internal readonly string Key;

        internal readonly string Value;

        internal StringPair(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}
