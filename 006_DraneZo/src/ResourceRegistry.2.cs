/*
 * Holds registry state for a collection of Resource2 items, while every real operation runs
 * through an Invoker taken from EmbeddedResourceLoader. Each method packs its arguments into an
 * object array, with the instance first for instance methods. It then passes that array, the
 * loader's resource stream and a fixed string identifier to the invoker: acoj for calls with no
 * result, or acrm for calls whose returned object is cast to the declared type. The static
 * constructor makes one such call before the type is first used, and the instance constructor
 * fills items the same way.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

internal sealed class ResourceRegistry
{
    private bool isApplied;
    internal static bool isLoaded;
    internal static readonly Dictionary<string, Resource2> cache;
    internal string[] names;
    internal string title;
    internal DateTime createdAt;
    internal DateTime modifiedAt;
    internal RenderContext context;
    internal List<Resource2> items;
    /// <summary>
    /// Process-wide registry reached through GetInstance and SetInstance; a plain static field with
    /// no locking.
    /// </summary>
    private static ResourceRegistry instance;
    internal static ValueCollection2<string> primaryValues;
    internal static ValueCollection2<string> secondaryValues;
    internal static readonly NamePair[] pairs;

    public ResourceRegistry()
    {
        // items is passed by ref so that InitializeItems can store whatever list the invoked call
        // leaves in its argument array.
        InitializeItems(ref items);
    }

    static ResourceRegistry()
    {
        // Runs once, when the type is first touched, so anything this call sets up is in place
        // before any member runs; if it throws, the runtime raises TypeInitializationException and
        // the type stays unusable for the rest of the process.
        Invoker invoker = EmbeddedResourceLoader.GetInstance();
        Stream stream = EmbeddedResourceLoader.GetResourceStream();
        invoker.acoj(stream, "VP^,_V51#F", null);
    }

    internal void Load(string name, Assembly assembly, bool flag)
    {
        // The instance travels as the first argument, so the invoked call works on this registry.
        object[] args = new object[] { this, name, assembly, flag };
        Invoker invoker = EmbeddedResourceLoader.GetInstance();
        Stream stream = EmbeddedResourceLoader.GetResourceStream();
        invoker.acoj(stream, "p84UZV51#G", args);
    }

    internal void Load(string name, Assembly assembly)
    {
        object[] args = new object[] { this, name, assembly };
        Invoker invoker = EmbeddedResourceLoader.GetInstance();
        Stream stream = EmbeddedResourceLoader.GetResourceStream();
        invoker.acoj(stream, "(T*t%V51#G", args);
    }

    internal static void Bootstrap()
    {
        Invoker invoker = EmbeddedResourceLoader.GetInstance();
        Stream stream = EmbeddedResourceLoader.GetResourceStream();
        invoker.acoj(stream, "Uo'o]V51#G", null);
    }

    private static Stream OpenStream(string name, Assembly assembly)
    {
        object[] args = new object[] { name, assembly };
        // The acrm result is cast directly, and a value of another type throws
        // InvalidCastException.
        return (Stream)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), ")5a1'V51$5", args);
    }

    internal void Load(Stream source)
    {
        object[] args = new object[] { this, source };
        Invoker invoker = EmbeddedResourceLoader.GetInstance();
        Stream stream = EmbeddedResourceLoader.GetResourceStream();
        invoker.acoj(stream, "9W\"SZV51$3", args);
    }

    internal static RenderContext CreateContext()
    {
        return (RenderContext)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "KVkN=V51!k", null);
    }

    internal static RenderContext CreateDefaultContext()
    {
        return (RenderContext)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "1T$qAV51!h", null);
    }

    internal static RenderContext CreateContextFor(Resource2 resource)
    {
        object[] args = new object[] { resource };
        return (RenderContext)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "\\>H$qV51\"!", args);
    }

    internal bool Validate(Stream source)
    {
        object[] args = new object[] { this, source };
        // Unboxing the result to bool throws NullReferenceException if the call returns null and
        // InvalidCastException if it returns another type.
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "2Q!7DV51\"\"", args);
    }

    internal static string ResolveName(string name)
    {
        object[] args = new object[] { name };
        return (string)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "oVSCXV51\"/", args);
    }

    internal static bool Verify(string first, string second)
    {
        object[] args = new object[] { first, second };
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "[&0UmV51\"0", args);
    }

    internal static bool Verify(string first, string second, ResourceKey key)
    {
        object[] args = new object[] { first, second, key };
        // Each Verify overload passes its own distinct identifier along with its arguments.
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "18^h@V51\"s", args);
    }

    internal static bool Verify(byte[] data, byte[] signature, string name)
    {
        object[] args = new object[] { data, signature, name };
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "A>Z,rV51#5", args);
    }

    private static Stream OpenStream(string name, Assembly assembly, bool flag)
    {
        object[] args = new object[] { name, assembly, flag };
        return (Stream)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "gnpj@V51#;", args);
    }

    private static string FindResourceName(string name, Assembly assembly)
    {
        object[] args = new object[] { name, assembly };
        return (string)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "H)@@2V51#6", args);
    }

    private static string GetAssemblyKey(Assembly assembly)
    {
        object[] args = new object[] { assembly };
        return (string)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "m&$PPV51#7", args);
    }

    private static Stream OpenManifestStream(Assembly assembly, string name)
    {
        object[] args = new object[] { assembly, name };
        return (Stream)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "32WIFV51#7", args);
    }

    private static Stream OpenNamedStream(string name)
    {
        object[] args = new object[] { name };
        return (Stream)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "a/5W+V51\"Y", args);
    }

    internal static ValueCollection2<string> LoadValueList(string name, ResourceKey key)
    {
        object[] args = new object[] { name, key };
        return (ValueCollection2<string>)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "bGM&/V51\"Z", args);
    }

    private static XmlNodeList SelectNodes(string xml)
    {
        object[] args = new object[] { xml };
        return (XmlNodeList)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "AYu5sV51\"i", args);
    }

    internal static ResourceKey LookupResourceKey(string name)
    {
        object[] args = new object[] { name };
        return (ResourceKey)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "r2-6`V51\"j", args);
    }

    private static bool IsKnownName(string name)
    {
        object[] args = new object[] { name };
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "Ju5<;V51\"f", args);
    }

    private static bool IsReservedName(string name)
    {
        object[] args = new object[] { name };
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "FJbh-V51\"c", args);
    }

    private static ResourceRegistry GetInstance()
    {
        return instance;
    }

    internal static void SetInstance(ResourceRegistry registry)
    {
        instance = registry;
    }

    private static void InitializeItems(ref List<Resource2> list)
    {
        // The list goes in as args[0] and is read back from that slot.
        object[] args = new object[] { list };
        Invoker invoker = EmbeddedResourceLoader.GetInstance();
        Stream stream = EmbeddedResourceLoader.GetResourceStream();
        try
        {
            invoker.acoj(stream, "+f;$/V51#I", args);
        }
        finally
        {
            // Copying back in finally means the caller's list holds whatever the call left in
            // args[0], even when the call throws; the cast fails if that slot holds anything but a
            // List<Resource2> or null.
            list = (List<Resource2>)args[0];
        }
    }

    /// <summary>
    /// Key and value pair whose fields are readonly and set only by the constructor; a default
    /// instance has both fields null.
    /// </summary>
    internal struct NamePair
    {
        internal readonly string Key;
        internal readonly string Value;

        internal NamePair(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}
