using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Almost every member forwards to ResourceHost.brxg() with ResourceHost.brxe(), a string
/// identifier and an argument array. ackn results are cast to the declared return type, so a
/// mismatched result throws InvalidCastException.
/// </summary>
internal sealed class ResourceRegistry
{
#pragma warning disable 649
    /// <summary>
    /// Warning 649 is disabled because none of these fields is assigned anywhere in this class.
    /// </summary>
    internal static readonly Dictionary<string, ResourceInfo> registry;
    internal string[] names;
    internal string fileName;
    internal DateTime createdTime;
    internal DateTime modifiedTime;
#pragma warning restore 649
    internal ResourceHeader header;
    internal List<ResourceInfo> resources;
    private bool isLoaded;
    internal static bool isInitialized;

    private static ResourceRegistry instance;
    internal static StringSet<string> primaryResources;
    internal static StringSet<string> secondaryResources;
    internal static readonly ResourceEntry[] resourceTable;

    public ResourceRegistry()
    {
        InitializeResources(ref resources);
    }

    /// <summary>
    /// Runs once, before the first use of the type, through the same dispatch as the instance
    /// members.
    /// </summary>
    static ResourceRegistry()
    {
        ResourceHost.brxg().acbz(ResourceHost.brxe(), "=2`(r_ns5/", null);
    }

    internal void ExecuteLoader(string name, System.Reflection.Assembly assembly, bool required)
    {
        // Arguments are passed by position with the instance first, so their order must match what
        // the identifier's target expects.
        object[] args = new object[] { this, name, assembly, required };
        ResourceHost.brxg().acbz(ResourceHost.brxe(), "-cF!B_ns50", args);
    }

    /// <summary>
    /// The overloads differ only in argument count, and each sends its own identifier.
    /// </summary>
    internal void ExecuteLoader(string name, System.Reflection.Assembly assembly)
    {
        object[] args = new object[] { this, name, assembly };
        ResourceHost.brxg().acbz(ResourceHost.brxe(), "pr(.i_ns51", args);
    }

    internal static void RunStaticLoader() { ResourceHost.brxg().acbz(ResourceHost.brxe(), "8]8Td_ns50", null); }

    private static Stream FindStream(string name, System.Reflection.Assembly assembly) { return (Stream)ResourceHost.brxg().ackn(ResourceHost.brxe(), "L;h-M_ns7B", new object[] { name, assembly }); }

    internal void ExecuteLoader(Stream stream)
    {
        object[] args = new object[] { this, stream };
        ResourceHost.brxg().acbz(ResourceHost.brxe(), "Z,O]#_ns7D", args);
    }

    internal static ResourceHeader LoadHeader()
    { return (ResourceHeader)ResourceHost.brxg().ackn(ResourceHost.brxe(), "FiD><_ns6Q", null); }

    internal static ResourceHeader LoadFooter() { return (ResourceHeader)ResourceHost.brxg().ackn(ResourceHost.brxe(), "fYthJ_ns6S", null); }

    internal static ResourceHeader LoadEntryHeader(ResourceInfo info)
    { return (ResourceHeader)ResourceHost.brxg().ackn(ResourceHost.brxe(), "@E$4(_ns6T", new object[] { info }); }

    internal bool ValidateStream(Stream stream)
    { return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "j2K!U_ns6V", new object[] { this, stream }); }

    internal static string ReadText(string text)
    { return (string)ResourceHost.brxg().ackn(ResourceHost.brxe(), "-,mjA_ns6f", new object[] { text }); }

    internal static bool IsMatch(string first, string second)
    { return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "A];X,_ns6g", new object[] { first, second }); }

    internal static bool IsMatchWithOptions(string first, string second, LoadOptions3 options)
    { return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "kJbEY_ns6s", new object[] { first, second, options }); }

    internal static bool IsSameBytes(byte[] first, byte[] second, string name)
    { return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "Q,U_\\_ns7)", new object[] { first, second, name }); }

    private static Stream OpenStream(string name, System.Reflection.Assembly assembly, bool required)
    { return (Stream)ResourceHost.brxg().ackn(ResourceHost.brxe(), "c,IZ?_ns5]", new object[] { name, assembly, required }); }

    private static string GetResourceName(string name, System.Reflection.Assembly assembly)
    { return (string)ResourceHost.brxg().ackn(ResourceHost.brxe(), "U;b*i_ns5`", new object[] { name, assembly }); }

    private static string GetAssemblyName(System.Reflection.Assembly assembly)
    { return (string)ResourceHost.brxg().ackn(ResourceHost.brxe(), "*Q?\"9_ns5`", new object[] { assembly }); }

    private static Stream GetManifestStream(System.Reflection.Assembly assembly, string name)
    { return (Stream)ResourceHost.brxg().ackn(ResourceHost.brxe(), "iPidS_ns5a", new object[] { assembly, name }); }

    private static Stream OpenFileStream(string path)
    { return (Stream)ResourceHost.brxg().ackn(ResourceHost.brxe(), "1r[GP_ns5a", new object[] { path }); }

    internal static StringSet<string> GetStringSet(string name, LoadOptions3 options)
    { return (StringSet<string>)ResourceHost.brxg().ackn(ResourceHost.brxe(), "0ZD#L_ns5b", new object[] { name, options }); }

    private static System.Xml.XmlNodeList SelectNodes(string path)
    {
        return (System.Xml.XmlNodeList)ResourceHost.brxg().ackn(ResourceHost.brxe(), "Q,U_\\_ns5r", new object[] { path });
    }

    internal static LoadOptions3 LoadConfig(string path)
    { return (LoadOptions3)ResourceHost.brxg().ackn(ResourceHost.brxe(), "/B,TH_ns5r", new object[] { path }); }

    private static bool CheckName(string name)
    { return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "G/_G=_ns6!", new object[] { name }); }

    private static bool CheckPath(string path)
    { return (bool)ResourceHost.brxg().ackn(ResourceHost.brxe(), "UrC<k_ns6#", new object[] { path }); }

    private static ResourceRegistry GetInstance() { return instance; }

    /// <summary>
    /// The shared instance is replaced without locking. Concurrent callers may see either value.
    /// </summary>
    internal static void SetInstance(ResourceRegistry value) { instance = value; return; }

    /// <summary>
    /// The list travels inside the argument array. The finally block copies args[0] back, so the
    /// caller's reference reflects whatever the call stored there, even if it throws.
    /// </summary>
    private static void InitializeResources(ref List<ResourceInfo> list)
    {
        object[] args = new object[] { list };
        Channel channel = ResourceHost.brxg();
        Stream stream = ResourceHost.brxe();
        try
        {
            channel.acbz(stream, "cG[]?_ns5/", args);
        }
        finally { list = (List<ResourceInfo>)args[0]; }
        return;
    }
    /// <summary>
    /// An immutable key/value pair. Both fields are fixed at construction.
    /// </summary>
    internal struct ResourceEntry
    {
        internal readonly string key;
        internal readonly string value;
        internal ResourceEntry(string key, string value) { this.key = key; this.value = value; }
    }
}
