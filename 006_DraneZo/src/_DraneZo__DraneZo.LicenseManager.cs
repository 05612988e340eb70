/*
 * Holds license state, namely a loaded flag, a static licensed flag, a shared resource cache,
 * creation and expiry times, settings and the current license, while almost every operation is
 * forwarded to a ResourceInvoker obtained from ResourceHost2. Each forwarding method passes the
 * invoker ResourceHost2.bugc(), a fixed string key and its arguments boxed in an object array,
 * with this placed first for instance methods. hkty is used where nothing is returned, and hktl
 * where the result is cast to the declared return type. The static constructor makes one such call
 * before any static member is used, and a single shared instance is kept through SetInstance and
 * GetInstance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

using DraneZo;

// ReSharper disable All
sealed class LicenseManager
{
    private bool isLoaded;
    /// <summary>
    /// Static, so one value is shared by every LicenseManager and starts false.
    /// </summary>
    internal static bool isLicensed = false;
    /// <summary>
    /// The reference is readonly but the dictionary's contents can change; it is static, so every
    /// instance sees the same entries.
    /// </summary>
    internal static readonly Dictionary<string, CachedResource> resourceCache = new Dictionary<string, CachedResource>();
    /// <summary>
    /// An instance field, so each object gets its own copy of these ten strings, which can be
    /// changed element by element.
    /// </summary>
    internal string[] names = new string[10]
    {
        "Offset", "Group", "BorderSize", "Top", "RenderingIntent", "MajorVersion", "StemV", "MinorVersion", "Ylast", "CIC"
    };

    internal string licensePath = "DraneZo";
    internal DateTime createdAt;
    internal DateTime expiresAt;
    internal ConfigSettings settings;
    private LicenseInfo license;
    private static LicenseManager instance;
    internal static ValueList<string> cachedValues;
    internal static ValueList<string> cachedNames;
    /// <summary>
    /// As a static readonly field it can be assigned only during type initialization; after that,
    /// normal code cannot replace the array.
    /// </summary>
    internal static readonly ResourceEntry[] entries;

    internal void RunWithFlag(string name, Assembly assembly, bool flag)
    {
        // A fresh invoker is fetched on every call, not cached in a field, so each operation
        // depends on ResourceHost2 at call time.
        ResourceInvoker invoker = ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd();
        invoker.hkty(ResourceHost2.bugc(), ",q:Gt.Ouol", new object[] { this, name, assembly, flag });
    }
    internal void Run(string name, Assembly assembly)
    {
        ResourceInvoker invoker = ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd();
        invoker.hkty(ResourceHost2.bugc(), "6n0`>.Ouol", new object[] { this, name, assembly });
    }
    internal static void Initialize()
    {
        ResourceInvoker invoker = ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd();
        invoker.hkty(ResourceHost2.bugc(), "QRXO<.Ouom", null);
    }
    private static Stream OpenStream(string name, Assembly assembly) { return (Stream)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "D(7(g.OupF", new object[] { name, assembly }); }
    internal void RunStream(Stream stream)
    {
        ResourceInvoker invoker = ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd();
        invoker.hkty(ResourceHost2.bugc(), "<[oXP.OupX", new object[] { this, stream });
    }
    internal static ConfigSettings LoadSettings() { return (ConfigSettings)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "ROTj?.Ouq+", null); }
    internal static ConfigSettings LoadDefaultSettings() { return (ConfigSettings)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "%k9+^.Ouq-", null); }
    /// <summary>
    /// The result is unboxed to bool, so a null or non-bool return from the invoked routine throws
    /// instead of producing false.
    /// </summary>
    internal bool IsValidStream(Stream stream) { return (bool)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "TIMKE.Ouq,", new object[] { this, stream }); }
    internal static string DecodeName(string name) { return (string)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "mj]k?.OuqA", new object[] { name }); }
    internal static bool CompareValues(string first, string second) { return (bool)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "Y:;(T.Ouq@", new object[] { first, second }); }
    internal static bool CompareValuesWithOptions(string first, string second, ParseOptions options) { return (bool)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "r$j6L.Oupb", new object[] { first, second, options }); }
    internal static bool CompareBytes(byte[] first, byte[] second, string name) { return (bool)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "p*qUF.Ouq&", new object[] { first, second, name }); }
    private static Stream OpenStreamWithFlag(string name, Assembly assembly, bool flag) { return (Stream)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "^+(Zc.Oupu", new object[] { name, assembly, flag }); }
    private static string GetResourceName(string name, Assembly assembly) { return (string)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "`@3>i.Ount", new object[] { name, assembly }); }
    private static string GetAssemblyName(Assembly assembly) { return (string)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), ":+7_G.Ouns", new object[] { assembly }); }
    private static Stream OpenResource(Assembly assembly, string name) { return (Stream)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "Jgi6&.Ouns", new object[] { assembly, name }); }
    private static Stream OpenFile(string path) { return (Stream)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "=\",[P.Ouo!", new object[] { path }); }
    internal static ValueList<string> LoadStringList(string name, ParseOptions options) { return (ValueList<string>)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), ";^j7L.Ounu", new object[] { name, options }); }
    private static XmlNodeList SelectNodes(string xml) { return (XmlNodeList)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "LFFc+.Ouo1", new object[] { xml }); }
    internal static ParseOptions LoadOptions(string name) { return (ParseOptions)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "Cagne.Ouo0", new object[] { name }); }
    private static bool CheckName(string name) { return (bool)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "BIPJa.Ouo2", new object[] { name }); }

    internal LicenseInfo GetLicense()
    {
        return license;
    }

    internal void SetLicense(LicenseInfo value)
    {
        license = value;
    }

    /// <summary>
    /// Returns null until SetInstance has been called; the slot is static, so whoever calls
    /// SetInstance last replaces it for all callers.
    /// </summary>
    internal static LicenseManager GetInstance()
    {
        return instance;
    }

    internal static void SetInstance(LicenseManager value)
    {
        instance = value;
    }

    /// <summary>
    /// An immutable name and version pair; a default instance has both fields null.
    /// </summary>
    internal struct ResourceEntry
    {
        internal readonly string Name;
        internal readonly string Version;

        internal ResourceEntry(string libraryName, string libraryVersion)
        {
            Name = libraryName;
            Version = libraryVersion;
        }
    }

    /// <summary>
    /// Runs once, before the first static member access or instance creation, so the invoked
    /// routine completes before any other member here runs.
    /// </summary>
    static LicenseManager()
    {
        ResourceInvoker invoker = ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd();
        invoker.hkty(ResourceHost2.bugc(), "8h)AD.OuoY", null);
    }
}
