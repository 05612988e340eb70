/*
 * Every operation of this loader is forwarded rather than run in place. Each method packs its
 * arguments into an object array, with the instance itself first for instance methods. It then
 * gets a NativeInvoker from ResourceLoader3.GetInvoker and calls
 * ResourceLoader3.OpenResourceStream. It passes both, with a key string specific to that method,
 * to hfiv when nothing is returned, or to hfpt when a result is cast back. The static constructor
 * does the same with no arguments, so the runtime makes that call once before the type is first
 * used. Only the current-instance accessors and ResourceEntry have their own logic here.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

#nullable enable
internal sealed class AssemblyResourceLoader
{
    private bool initialized;
    /// <summary>
    /// No code in this class body reads or writes these instance fields. Initialize and Verify pass
    /// this as their first argument, so whatever they call receives the object that holds them.
    /// </summary>
    internal string[] names;
    internal string sourceName;
    internal DateTime firstDate;
    internal DateTime secondDate;
    internal eti descriptor;
    /// <summary>
    /// One static slot shared by all callers: SetCurrent overwrites it without locking, and
    /// GetCurrent returns whatever was stored last.
    /// </summary>
    private static AssemblyResourceLoader current;
    internal static tsl<string> StringCache;
    internal static tsl<string> StringIndex;
    internal static readonly AssemblyResourceLoader.ResourceEntry[] Entries;

    /// <summary>
    /// Runs once, before the first static member access or instance creation, and passes null
    /// instead of an argument array because it has no inputs.
    /// </summary>
    static AssemblyResourceLoader()
    {
        NativeInvoker invoker = ResourceLoader3.GetInvoker();
        Stream stream = ResourceLoader3.OpenResourceStream();
        string key = "%X`YPH@'l^";
        invoker.hfiv(stream, key, null);
    }

    /// <summary>
    /// The three Initialize overloads differ only in the argument array they forward and in their
    /// key. The array order (this first, then the parameters as declared) is what the invoked code
    /// receives.
    /// </summary>
    internal void Initialize(string name, Assembly assembly, bool flag)
    {
        object[] args = new object[4] { this, name, assembly, flag };
        NativeInvoker invoker = ResourceLoader3.GetInvoker();
        Stream stream = ResourceLoader3.OpenResourceStream();
        string key = "IXHNkH@'l`";
        invoker.hfiv(stream, key, args);
    }

    internal void Initialize(string name, Assembly assembly)
    {
        object[] args = new object[3] { this, name, assembly };
        NativeInvoker invoker = ResourceLoader3.GetInvoker();
        Stream stream = ResourceLoader3.OpenResourceStream();
        string key = "+aeZcH@'l`";
        invoker.hfiv(stream, key, args);
    }

    internal static void WarmUp()
    {
        NativeInvoker invoker = ResourceLoader3.GetInvoker();
        Stream stream = ResourceLoader3.OpenResourceStream();
        string key = "`-cr\\H@'la";
        invoker.hfiv(stream, key, null);
    }

    private static Stream OpenResource(string name, Assembly assembly)
    {
        object[] args = new object[2] { name, assembly };
        return (Stream)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "LjXSuH@'ni", args);
    }

    internal void Initialize(Stream source)
    {
        object[] args = new object[2] { this, source };
        NativeInvoker invoker = ResourceLoader3.GetInvoker();
        Stream stream = ResourceLoader3.OpenResourceStream();
        string key = ".=?MkH@'nj";
        invoker.hfiv(stream, key, args);
    }

    internal static eti GetDescriptor()
    {
        return (eti)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "l$Rl,H@'n)", null);
    }

    internal static eti GetFallbackDescriptor()
    {
        return (eti)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "L4\"AsH@'n(", null);
    }

    /// <summary>
    /// The bool cast unboxes the forwarded result, so a null or non-bool result throws rather than
    /// reading as false.
    /// </summary>
    internal bool Verify(Stream source)
    {
        object[] args = new object[2] { this, source };
        return (bool)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "-[^;iH@'n*", args);
    }

    internal static string ResolveName(string name)
    {
        object[] args = new object[1] { name };
        return (string)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), ".su_mH@'mt", args);
    }

    /// <summary>
    /// The three Matches overloads each pick a key by parameter list. The byte-array form puts its
    /// arrays into the argument array as references, not copies.
    /// </summary>
    internal static bool Matches(string first, string second)
    {
        object[] args = new object[2] { first, second };
        return (bool)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "COCMXH@'ms", args);
    }

    internal static bool Matches(string first, string second, string third)
    {
        object[] args = new object[3] { first, second, third };
        return (bool)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "nU#Y3H@'mb", args);
    }

    internal static bool Matches(byte[] first, byte[] second, string third)
    {
        object[] args = new object[3] { first, second, third };
        return (bool)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "WdB,AH@'mM", args);
    }

    private static Stream OpenResource(string name, Assembly assembly, bool flag)
    {
        object[] args = new object[3] { name, assembly, flag };
        return (Stream)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "bBnVbH@'mG", args);
    }

    private static string GetResourceName(string name, Assembly assembly)
    {
        object[] args = new object[2] { name, assembly };
        return (string)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), ")LHj[H@'mK", args);
    }

    private static string GetAssemblyKey(Assembly assembly)
    {
        object[] args = new object[1] { assembly };
        return (string)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "PC%\\*H@'mK", args);
    }

    private static Stream OpenManifestStream(Assembly assembly, string name)
    {
        object[] args = new object[2] { assembly, name };
        return (Stream)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "4*u@'H@'m>", args);
    }

    private static Stream OpenNamedStream(string name)
    {
        object[] args = new object[1] { name };
        return (Stream)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "@!d9LH@'m=", args);
    }

    internal static tsl<string> LoadTable(string first, string second)
    {
        object[] args = new object[2] { first, second };
        return (tsl<string>)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "6@4*.H@'m@", args);
    }

    private static XmlNodeList SelectNodes(string name)
    {
        object[] args = new object[1] { name };
        return (XmlNodeList)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "0RJ1qH@'m/", args);
    }

    internal static bool HasResource(string name)
    {
        object[] args = new object[1] { name };
        return (bool)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "Y^:bGH@'m/", args);
    }

    /// <summary>
    /// Reads the shared slot without synchronisation and pairs with SetCurrent below.
    /// </summary>
    private static AssemblyResourceLoader GetCurrent()
    {
        return current;
    }

    internal static void SetCurrent(AssemblyResourceLoader value)
    {
        current = value;
    }

    /// <summary>
    /// Immutable name/value pair: both fields are readonly and set only by the constructor.
    /// </summary>
    internal struct ResourceEntry
    {
        internal readonly string Name;
        internal readonly string Value;

        internal ResourceEntry(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}
