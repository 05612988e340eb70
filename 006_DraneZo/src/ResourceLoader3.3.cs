/// <summary>
/// Holds resource-loading state: names, a manifest, entries, load and expiry times, shared string
/// lists and a registry. Every operation, static or instance, is carried out by DynamicInvoker.
/// Each method packs its arguments into an object array, with this first for instance methods. It
/// passes that array and a fixed string key to aeck when nothing is returned, or to aejh, whose
/// result is cast to the declared type. The static constructor makes one such call before first
/// use, and each instance constructor fills Entries the same way.
/// </summary>
internal sealed class ResourceLoader3
{
    private bool initialized;

    internal static bool useFallback;

    internal static readonly System.Collections.Generic.Dictionary<string, ResourceInfo> Registry;

    internal string[] ResourceNames;

    internal string name;

    internal System.DateTime LoadedAt;

    internal System.DateTime ExpiresAt;

    internal ResourceManifest Manifest;

    internal System.Collections.Generic.List<ResourceInfo> Entries;

    /// <summary>
    /// The shared loader, written by SetInstance and read by GetInstance.
    /// </summary>
    private static ResourceLoader3 instance;

    internal static ResourceList<string> SharedStrings;

    internal static ResourceList<string> PendingStrings;

    internal static readonly Mapping[] Mappings;

    public ResourceLoader3()
    {
        // Entries is passed by ref so the invoked call can replace the list, not only fill it.
        ResourceLoader3.InitEntries(ref this.Entries);
    }

    static ResourceLoader3()
    {
        // Runs once, when the type is first used. If it throws, every later use of ResourceLoader3
        // fails with TypeInitializationException.
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "-GdU:`Pff:", null);
    }

    internal void Load(string resourceName, System.Reflection.Assembly assembly, bool throwOnError)
    {
        // The argument order this, resourceName, assembly, throwOnError is positional and must
        // match what the keyed target expects.
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "\"i8*n`Pfe#", new object[4]
        {
            this,
            resourceName,
            assembly,
            throwOnError
        });
    }

    internal void Load(string resourceName, System.Reflection.Assembly assembly)
    {
        // Unlike the overload above, this one passes no throwOnError and uses its own key.
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "l,(?T`Pfg>", new object[3]
        {
            this,
            resourceName,
            assembly
        });
    }

    internal static void Preload()
    {
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "o>/>]`Pfe\"", null);
    }

    private static System.IO.Stream OpenStream(string resourceName, System.Reflection.Assembly assembly)
    {
        // A null result passes the cast unchanged, but a non-Stream object throws
        // InvalidCastException.
        return (System.IO.Stream)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "@`$%\"`PffW", new object[2]
        {
            resourceName,
            assembly
        });
    }

    internal void Load(System.IO.Stream stream)
    {
        // Passes the loader and the stream, in that order.
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), ",Jq@8`Pfec", new object[2]
        {
            this,
            stream
        });
    }

    internal static ResourceManifest LoadManifest()
    {
        // This and LoadCatalog both return a ResourceManifest but differ only by key, so swapping
        // the keys swaps their behaviour.
        return (ResourceManifest)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "%)Tp!`PffB", null);
    }

    internal static ResourceManifest LoadCatalog()
    {
        return (ResourceManifest)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "\\AH/#`Pfe%", null);
    }

    internal static ResourceManifest BuildManifest(ResourceInfo info)
    {
        return (ResourceManifest)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "ZbjVs`Pfe#", new object[1]
        {
            info
        });
    }

    internal bool Validate(System.IO.Stream stream)
    {
        // The result is unboxed to bool, so a null return throws NullReferenceException rather
        // than yielding false.
        return (bool)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "#fFQs`Pfg;", new object[2]
        {
            this,
            stream
        });
    }

    internal static string ResolvePath(string path)
    {
        return (string)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "ID`t>`PfgF", new object[1]
        {
            path
        });
    }

    internal static bool Verify(string data, string signature)
    {
        // The Verify overloads are told apart only by parameter types. Each forwards its own
        // arguments, in declared order, under its own key.
        return (bool)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "H,IP:`PffT", new object[2]
        {
            data,
            signature
        });
    }

    internal static bool Verify(string data, string signature, ResourceFilter filter)
    {
        return (bool)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "@`-+#`Pffe", new object[3]
        {
            data,
            signature,
            filter
        });
    }

    internal static bool Verify(byte[] data, byte[] signature, string key)
    {
        // Byte arrays and the key string go through as-is in a three-element array.
        return (bool)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "K>YUD`Pffj", new object[3]
        {
            data,
            signature,
            key
        });
    }

    private static System.IO.Stream OpenResource(string resourceName, System.Reflection.Assembly assembly, bool throwOnError)
    {
        // Static helpers like this one pass no instance; the array holds only the declared
        // parameters.
        return (System.IO.Stream)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "m)-`X`Pfe`", new object[3]
        {
            resourceName,
            assembly,
            throwOnError
        });
    }

    private static string GetResourceName(string resourceName, System.Reflection.Assembly assembly)
    {
        return (string)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "M8R6J`Pfel", new object[2]
        {
            resourceName,
            assembly
        });
    }

    private static string GetAssemblyKey(System.Reflection.Assembly assembly)
    {
        return (string)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "cbmZ;`Pfep", new object[1]
        {
            assembly
        });
    }

    private static System.IO.Stream GetManifestStream(System.Reflection.Assembly assembly, string resourceName)
    {
        // Note the argument order here is assembly first, then resourceName, the reverse of
        // OpenStream.
        return (System.IO.Stream)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "Tu4db`Pff\"", new object[2]
        {
            assembly,
            resourceName
        });
    }

    private static System.IO.Stream OpenNamedStream(string name)
    {
        return (System.IO.Stream)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), ",f@O:`Pff8", new object[1]
        {
            name
        });
    }

    internal static ResourceList<string> LoadStrings(string name, ResourceFilter filter)
    {
        // The returned object is cast to ResourceList<string>, the same type as SharedStrings and
        // PendingStrings.
        return (ResourceList<string>)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "Ku:gF`Pff1", new object[2]
        {
            name,
            filter
        });
    }

    private static System.Xml.XmlNodeList SelectNodes(string xml)
    {
        return (System.Xml.XmlNodeList)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "e\\f;A`PffA", new object[1]
        {
            xml
        });
    }

    internal static ResourceFilter GetEntry(string name)
    {
        return (ResourceFilter)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "35`YN`PffA", new object[1]
        {
            name
        });
    }

    private static bool IsKnown(string name)
    {
        return (bool)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "9uFlc`Pfe#", new object[1]
        {
            name
        });
    }

    private static bool IsValid(string name)
    {
        return (bool)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "K>YUD`Pfds", new object[1]
        {
            name
        });
    }

    private static ResourceLoader3 GetInstance()
    {
        // Returns null until SetInstance has stored a loader.
        return ResourceLoader3.instance;
    }

    internal static void SetInstance(ResourceLoader3 loader)
    {
        ResourceLoader3.instance = loader;
    }

    private static void InitEntries(ref System.Collections.Generic.List<ResourceInfo> entries)
    {
        object[] array = new object[1]
        {
            entries
        };
        // The invoked call receives the array and may replace its single element with a different
        // list.
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "4i,%Q`Pff9", array);
        // Copies element 0 back into the ref parameter. Without this, the caller's Entries would
        // still hold the list it had before the call.
        entries = (System.Collections.Generic.List<ResourceInfo>)array[0];
    }

    /// <summary>
    /// An immutable pair of strings that links a source name to a target name.
    /// </summary>
    internal struct Mapping
    {
        internal readonly string Source;

        internal readonly string Target;

        internal Mapping(string source, string target)
        {
            this.Source = source;
            this.Target = target;
        }
    }
}
