/*
 * Declares a resource loader whose operations, apart from the instance holder and the pair struct,
 * are handed to one dispatcher obtained from ResourceHost. Each forwarding method passes the
 * host's context value, a fixed string key that selects the operation, and its arguments packed
 * into an object array. It then casts the returned object to its own return type. Instance methods
 * put this first in the array so the dispatcher can reach the fields; static methods do not.
 */
using System;
using System.IO;
using System.Reflection;

internal sealed class ResourceLoader2 {
    /// <summary>
    /// No method body here reads or writes these instance fields directly; the instance methods
    /// hand this to the dispatcher instead.
    /// </summary>
    private bool initialized;
    internal string[] names;
    internal string basePath;
    internal System.DateTime CreatedAt;
    internal System.DateTime ModifiedAt;
    internal ResourceTable Table;
    /// <summary>
    /// A plain static field with no locking; the last SetInstance call wins.
    /// </summary>
    private static ResourceLoader2 instance;
    internal static ResourceList<string> Names;
    internal static ResourceList<string> Values;
    internal static readonly ResourcePair[] Pairs;

    /// <summary>
    /// Runs once, before the type is first used. Unlike the instance methods, it passes a null
    /// argument array.
    /// </summary>
    static ResourceLoader2() {
        ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hcxx(ResourceHost.aefp(), "n;*'_Mi*@t", (object[])null);
    }

    internal void Load(string name, Assembly assembly, bool flag)
    {
        // Arguments are boxed in the order this, name, assembly, flag and are read by position, so
        // reordering them changes which value lands where.
        ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hcxx(ResourceHost.aefp(), "J;B2DMi*A!", new object[] { this, name, assembly, flag });
    }

    internal void LoadWithoutFlag(string name, Assembly assembly)
    {
        // Sends the same leading three arguments as Load, without the flag, under its own
        // operation key.
        ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hcxx(ResourceHost.aefp(), "iJ<JPMi*A!", new object[] { this, name, assembly });
    }

    internal static void Prepare()
    {
        ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hcxx(ResourceHost.aefp(), "7Ym%_Mi*@u", (object[])null);
    }

    private static Stream GetResourceStream(string name, Assembly assembly)
    {
        // The result arrives as object. This cast throws InvalidCastException if another type
        // comes back, while a null result passes through as a null stream.
        return (Stream)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "MMR7NMi*Ac", new object[] { name, assembly });
    }

    internal void LoadFromStream(Stream stream)
    {
        ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hcxx(ResourceHost.aefp(), "l%k=XMi*>t", new object[] { this, stream });
    }

    internal static ResourceTable GetTable()
    {
        // Takes no arguments and passes null rather than an empty array.
        return (ResourceTable)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), ".>WtBMi*?L", null);
    }

    internal static ResourceTable GetDefaultTable()
    {
        return (ResourceTable)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "Lkq%LMi*?^", null);
    }

    internal bool Validate(Stream rx)
    {
        // Unboxing to bool throws if the dispatcher returns null, so this and the other bool
        // methods raise an exception rather than returning false.
        return (bool)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "kD5+VMi*?_", new object[] { this, rx });
    }

    internal static string Translate(string name)
    {
        return (string)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "l\\LOZMi*?r", new object[] { name });
    }

    internal static bool Matches(string a, string b)
    {
        return (bool)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "X,)aoMi*?s", new object[] { a, b });
    }

    internal static bool MatchesWithSuffix(string p, string p0, string parent)
    {
        return (bool)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "&VuF*Mi*@+", new object[] { p, p0, parent });
    }

    internal static bool MatchesBytes(byte[] p, byte[] p0, string parent)
    {
        return (bool)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "Cl\"(0Mi*@(", new object[] { p, p0, parent });
    }

    private static Stream OpenResource(string a, Assembly b, bool c)
    {
        return (Stream)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "98JRdMi*@2", new object[] { a, b, c });
    }

    private static string ResolveName(string a, Assembly b)
    {
        return (string)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "r.p>kMi*@6", new object[] { a, b });
    }

    private static string GetAssemblyName(Assembly a)
    {
        return (string)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "F,5g7Mi*@6", new object[] { a });
    }

    private static Stream GetManifestStream(Assembly a, string b)
    {
        return (Stream)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "gPCiJMi*@7", new object[] { a, b });
    }

    private static Stream OpenPath(string a)
    {
        return (Stream)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "U54efMi*@8", new object[] { a });
    }

    internal static ResourceList<string> BuildList(string name, string b)
    {
        return (ResourceList<string>)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "`/0J4Mi*@I", new object[] { name, b });
    }

    private static System.Xml.XmlNodeList SelectNodes(string name)
    {
        return (System.Xml.XmlNodeList)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), "dYWsBMi*@Z", new object[] { name });
    }

    internal static bool Exists(string a)
    {
        return (bool)ResourceHost.dje_zQQSEGWZJNXGUTJGS9MSVMSG7GJGRBYGTCK8P9ZCBPFGF7XQB6NEYBMVRRSQA_ejd().hdfq(ResourceHost.aefp(), ";MgBlMi*@Z", new object[] { a });
    }

    /// <summary>
    /// Reads the stored field directly rather than through the dispatcher.
    /// </summary>
    private static ResourceLoader2 GetInstance()
    {
        return instance;
    }

    internal static void SetInstance(ResourceLoader2 a)
    {
        instance = a;
    }

    /// <summary>
    /// Immutable key and value pair: both fields are readonly and are set only by the constructor.
    /// </summary>
    internal struct ResourcePair {
        internal readonly string Key;
        internal readonly string Value;

        internal ResourcePair(string a, string b) {
            Key = a;
            Value = b;
        }
    }
}
