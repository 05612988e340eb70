/*
 * Most members pack their arguments, with this first for instance members, into an object array
 * and forward them, with a fixed string argument and the stream from
 * EmbeddedResourceLoader.GetResourceStream(), to EmbeddedResourceLoader.GetInstance(). Members
 * with no result use acoj; the rest use acrm and cast its result to their declared return type.
 * The work for each call happens in that loader, so the bodies here only route calls. One shared
 * instance is kept through SetInstance and GetInstance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceLoader
{
    /// <summary>
    /// Key and value pair; both fields are readonly and set only by the constructor.
    /// </summary>
    internal struct ResourceEntry
    {
        internal readonly string Key;

        internal readonly string Value;

        internal ResourceEntry(string key, string value)
        {
            this.Key = key;
            this.Value = value;
        }
    }

    private bool loaded;

    internal static bool IsInitialized;

    /// <summary>
    /// As a readonly static field it can be assigned in ordinary code only during type
    /// initialization, and the static constructor here only forwards a call.
    /// </summary>
    internal readonly static Dictionary<string, ResourceItem> Registry;

    internal string[] Names;

    internal string Path;

    internal DateTime CreatedAt;

    internal DateTime ModifiedAt;

    internal ResourceMetadata Metadata;

    internal List<ResourceItem> Items;

    /// <summary>
    /// Null until SetInstance is called; GetInstance returns whatever was last set.
    /// </summary>
    private static ResourceLoader instance = null;

    internal static StringSet<string> Aliases;

    internal static StringSet<string> Exclusions;

    internal readonly static ResourceEntry[] Entries;

    /// <summary>
    /// Items is filled through InitializeItems, which may replace the list the field holds.
    /// </summary>
    public ResourceLoader()
    {
        InitializeItems(ref Items);
    }

    /// <summary>
    /// Runs once, before the type is first used, and forwards with no arguments.
    /// </summary>
    static ResourceLoader()
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "JtSm5V51$=", null);
    }

    internal void LoadFromAssembly(string name, Assembly assembly, bool flag)
    {
        // Differs from the next overload only by the trailing flag in the argument array and by
        // its string argument.
        object[] args = new object[] { this, name, assembly, flag };
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "d\\*A0V51$>", args);
    }

    internal void LoadFromAssembly(string name, Assembly assembly)
    {
        object[] args = new object[] { this, name, assembly };
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "-D7-.V51$:", args);
    }

    internal static void PreloadResources()
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "J=r[3V51$>", null);
    }

    private static Stream GetResourceStream(string name, Assembly assembly)
    {
        object[] args = new object[] { name, assembly };
        // A result of another type makes the cast throw InvalidCastException; a null result passes
        // through as null.
        return (Stream)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "m%C,JV51\"(", args);
    }

    internal void LoadFromStream(Stream stream)
    {
        object[] args = new object[] { this, stream };
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), ",G:g+V51\"&", args);
    }

    internal static ResourceMetadata GetMetadata()
    {
        return (ResourceMetadata)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "k+JKDV51\"]", null);
    }

    internal static ResourceMetadata GetDefaultMetadata()
    {
        return (ResourceMetadata)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "'qh=rV51\"^", null);
    }

    internal static ResourceMetadata LoadMetadata(ResourceItem item)
    {
        object[] args = new object[] { item };
        return (ResourceMetadata)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "R\\6FMV51\"\\", args);
    }

    internal bool ValidateStream(Stream stream)
    {
        object[] args = new object[] { this, stream };
        // Unboxing to bool throws if acrm returns null or a non-bool value; the same holds for the
        // other bool-returning members.
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "(ndXuV51\"i", args);
    }

    internal static string ResolveName(string name)
    {
        object[] args = new object[] { name };
        return (string)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "etJk5V51#e", args);
    }

    internal static bool NamesMatch(string first, string second)
    {
        object[] args = new object[] { first, second };
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "QD((JV51#b", args);
    }

    /// <summary>
    /// Like the two-argument NamesMatch, with the configuration appended to the arguments and a
    /// different string argument.
    /// </summary>
    internal static bool NamesMatch(string first, string second, Configuration configuration)
    {
        object[] args = new object[] { first, second, configuration };
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "'VV:rV51#i", args);
    }

    internal static bool BytesMatch(byte[] first, byte[] second, string name)
    {
        object[] args = new object[] { first, second, name };
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "7\\QTOV51$'", args);
    }

    /// <summary>
    /// Overload with a trailing flag; forwards name, assembly and flag in that order.
    /// </summary>
    private static Stream GetResourceStream(string name, Assembly assembly, bool flag)
    {
        object[] args = new object[] { name, assembly, flag };
        return (Stream)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "5,\"aGV51#B", args);
    }

    private static string GetResourceName(string name, Assembly assembly)
    {
        object[] args = new object[] { name, assembly };
        return (string)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), ">G7gdV51#A", args);
    }

    private static string GetAssemblyName(Assembly assembly)
    {
        object[] args = new object[] { assembly };
        return (string)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "cCq#-V51#>", args);
    }

    private static Stream FindResourceStream(Assembly assembly, string name)
    {
        object[] args = new object[] { assembly, name };
        return (Stream)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), ")PNq#V51#>", args);
    }

    private static Stream OpenStream(string name)
    {
        object[] args = new object[] { name };
        return (Stream)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), ".A<N2V51#?", args);
    }

    internal static StringSet<string> GetStringList(string name, Configuration configuration)
    {
        object[] args = new object[] { name, configuration };
        return (StringSet<string>)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "/YSr6V51#L", args);
    }

    private static XmlNodeList SelectNodes(string name)
    {
        object[] args = new object[] { name };
        return (XmlNodeList)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "KV>08V51#\\", args);
    }

    internal static Configuration GetConfig(string name)
    {
        object[] args = new object[] { name };
        return (Configuration)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "r1Tm[V51#Z", args);
    }

    private static bool IsValidName(string name)
    {
        object[] args = new object[] { name };
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "Jt\\s6V51#V", args);
    }

    private static bool IsKnownName(string name)
    {
        object[] args = new object[] { name };
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "FJ5J(V51#W", args);
    }

    private static ResourceLoader GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Replaces the shared instance with no check, so passing null clears it.
    /// </summary>
    internal static void SetInstance(ResourceLoader value)
    {
        instance = value;
    }

    /// <summary>
    /// The list goes in through slot 0 of the argument array, the only way the forwarded call can
    /// hand back a different list.
    /// </summary>
    private static void InitializeItems(ref List<ResourceItem> items)
    {
        object[] args = new object[] { items };
        Invoker invoker = EmbeddedResourceLoader.GetInstance();
        Stream stream = EmbeddedResourceLoader.GetResourceStream();
        try
        {
            invoker.acoj(stream, "4eSREV51$@", args);
        }
        finally
        {
            // Runs even when acoj throws, so items takes whatever slot 0 holds at that point; a
            // non-list value there makes this cast throw.
            items = (List<ResourceItem>)args[0];
        }
    }
}
