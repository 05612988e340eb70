using System;
using System.IO;
using System.Reflection;

/// <summary>
/// Every member forwards to the same invoker. It passes the resource stream, a constant key unique
/// to that member and an argument array, and does nothing else itself. Instance members put this
/// first in the array so the invoked body can reach the fields below.
/// </summary>
internal sealed class AssemblyLoader
{
    private bool loaded;
    internal string[] names;
    internal string name;
    internal DateTime IssuedAt;
    internal DateTime ExpiresAt;
    internal ResourceDescriptor2 Descriptor;

    /// <summary>
    /// Immutable pair. Both fields are set only by the constructor and may hold null.
    /// </summary>
    internal struct NameEntry
    {
        internal readonly string Name;

        internal readonly string Value;

        internal NameEntry(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }
    }

    /// <summary>
    /// Runs once, before the first instance is created or any static member is touched, so the work
    /// behind this key comes before every other call here. It passes null rather than an empty
    /// array as its arguments.
    /// </summary>
    static AssemblyLoader()
    {
        var invoker = EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd();
        var resources = EmbeddedResources.GetResourceStream();
        const string key = "qFFCW8OuK7";

        invoker.hmdz(resources, key, null);
    }

    internal void Register(string name, Assembly assembly, bool strict)
    {
        var invoker = EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd();
        var resources = EmbeddedResources.GetResourceStream();
        const string key = "$:mrf8OuK=";
        // The arguments are positional: this, name, assembly, strict. Reordering or dropping an
        // element changes what the invoked body receives.
        var args = new object[] { this, name, assembly, strict };

        invoker.hmdz(resources, key, args);
    }

    /// <summary>
    /// This has its own key, so it is not a shortcut for the four-argument overload with strict set
    /// to false.
    /// </summary>
    internal void Register(string name, Assembly assembly)
    {
        var invoker = EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd();
        var resources = EmbeddedResources.GetResourceStream();
        const string key = "lUXfH8OuK=";
        var args = new object[] { this, name, assembly };

        invoker.hmdz(resources, key, args);
    }

    internal static void Prepare()
    {
        var invoker = EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd();
        var resources = EmbeddedResources.GetResourceStream();
        const string key = "9LqrS8OuK=";

        invoker.hmdz(resources, key, null);
    }

    private static Stream OpenResource(string name, Assembly assembly)
    {
        var invoker = EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd();
        var resources = EmbeddedResources.GetResourceStream();
        const string key = "E(Ec\"8OuMQ";
        var args = new object[] { name, assembly };

        // A null result passes through the reference cast. A result of another type throws
        // InvalidCastException.
        return (Stream)invoker.hmfy(resources, key, args);
    }

    internal void RegisterStream(Stream stream)
    {
        var invoker = EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd();
        var resources = EmbeddedResources.GetResourceStream();
        const string key = "dn!808OuMG";
        var args = new object[] { this, stream };

        invoker.hmdz(resources, key, args);
    }

    internal static ResourceDescriptor2 GetDescriptor()
    {
        var invoker = EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd();
        var resources = EmbeddedResources.GetResourceStream();
        const string key = "P=SJE8OuLe";

        return (ResourceDescriptor2)invoker.hmfy(resources, key, null);
    }

    internal static ResourceDescriptor2 GetOptions()
    {
        var invoker = EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd();
        var resources = EmbeddedResources.GetResourceStream();
        const string key = "E_&u$8OuL[";

        return (ResourceDescriptor2)invoker.hmfy(resources, key, null);
    }

    /// <summary>
    /// Unboxing to bool throws NullReferenceException if the invoker returns null, so callers get
    /// an exception rather than false.
    /// </summary>
    internal bool Validate(Stream stream)
    {
        var invoker = EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd();
        var resources = EmbeddedResources.GetResourceStream();
        const string key = "m7:#J8OuL\\";
        var args = new object[] { this, stream };

        return (bool)invoker.hmfy(resources, key, args);
    }

    internal static string ResolveName(string name)
    {
        var invoker = EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd();
        var resources = EmbeddedResources.GetResourceStream();
        const string key = "d7I,/8OuKD";
        var args = new object[] { name };

        return (string)invoker.hmfy(resources, key, args);
    }

    /// <summary>
    /// The three Matches overloads and Exists unbox their results the same way as Validate.
    /// </summary>
    internal static bool Matches(string first, string second)
    {
        var invoker = EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd();
        var resources = EmbeddedResources.GetResourceStream();
        const string key = "&P5bn8OuKE";
        var args = new object[] { first, second };

        return (bool)invoker.hmfy(resources, key, args);
    }

    internal static bool Matches(string first, string second, string third)
    {
        var invoker = EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd();
        var resources = EmbeddedResources.GetResourceStream();
        const string key = "Rn6CN8OuKN";
        var args = new object[] { first, second, third };

        return (bool)invoker.hmfy(resources, key, args);
    }

    internal static bool Matches(byte[] first, byte[] second, string name)
    {
        var invoker = EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd();
        var resources = EmbeddedResources.GetResourceStream();
        const string key = "<_6(^8OuK`";
        var args = new object[] { first, second, name };

        return (bool)invoker.hmfy(resources, key, args);
    }

    /// <summary>
    /// This differs from the two-argument OpenResource only by the strict flag and its own key.
    /// </summary>
    private static Stream OpenResource(string name, Assembly assembly, bool strict)
    {
        var invoker = EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd();
        var resources = EmbeddedResources.GetResourceStream();
        const string key = "Yt7_d8OuL$";
        var args = new object[] { name, assembly, strict };

        return (Stream)invoker.hmfy(resources, key, args);
    }

    private static string ReadResourceText(string name, Assembly assembly)
    {
        var invoker = EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd();
        var resources = EmbeddedResources.GetResourceStream();
        const string key = "k\"/?D8OuL(";
        var args = new object[] { name, assembly };

        return (string)invoker.hmfy(resources, key, args);
    }

    private static string GetAssemblyName(Assembly assembly)
    {
        var invoker = EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd();
        var resources = EmbeddedResources.GetResourceStream();
        const string key = "GtCe,8OuL%";
        var args = new object[] { assembly };

        return (string)invoker.hmfy(resources, key, args);
    }

    private static Stream OpenManifestStream(Assembly assembly, string name)
    {
        var invoker = EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd();
        var resources = EmbeddedResources.GetResourceStream();
        const string key = "_+@Et8OuL%";
        var args = new object[] { assembly, name };

        return (Stream)invoker.hmfy(resources, key, args);
    }

    private static Stream OpenStream(string name)
    {
        var invoker = EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd();
        var resources = EmbeddedResources.GetResourceStream();
        const string key = "-qR308OuL&";
        var args = new object[] { name };

        return (Stream)invoker.hmfy(resources, key, args);
    }

    /// <summary>
    /// Nothing is cached in this method, so every call goes back to the invoker.
    /// </summary>
    internal static TypedCache<string> LoadStringTable(string name, string section)
    {
        var invoker = EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd();
        var resources = EmbeddedResources.GetResourceStream();
        const string key = "c:Lf,8OuKp";
        var args = new object[] { name, section };

        return (TypedCache<string>)invoker.hmfy(resources, key, args);
    }

    private static System.Xml.XmlNodeList SelectNodes(string name)
    {
        var invoker = EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd();
        var resources = EmbeddedResources.GetResourceStream();
        const string key = "fL\\k68OuJV";
        var args = new object[] { name };

        return (System.Xml.XmlNodeList)invoker.hmfy(resources, key, args);
    }

    internal static bool Exists(string name)
    {
        var invoker = EmbeddedResources.dje_zVUE5KYKSQNCTS94K6ZH5XY8S5N26V7Y5X5NAGAUNC8W9SMRUVHBN5K7FCT6A_ejd();
        var resources = EmbeddedResources.GetResourceStream();
        const string key = "=@l:`8OuJS";
        var args = new object[] { name };

        return (bool)invoker.hmfy(resources, key, args);
    }

    internal static TypedCache<string> PrimaryTable;

    internal static TypedCache<string> SecondaryTable;

    internal static readonly NameEntry[] NameEntries;

    private static AssemblyLoader instance;

    /// <summary>
    /// Returns whatever SetInstance last stored, or null before its first call.
    /// </summary>
    private static AssemblyLoader GetInstance()
    {
        return AssemblyLoader.instance;
    }

    /// <summary>
    /// Overwrites any previous instance without locking. Passing null clears it.
    /// </summary>
    internal static void SetInstance(AssemblyLoader loader)
    {
        AssemblyLoader.instance = loader;
    }
}
