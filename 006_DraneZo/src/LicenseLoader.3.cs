/*
 * Holds license state and sends almost all loading, parsing and matching work through one
 * dispatcher. Each method packs its arguments into an object array, with the instance first for
 * instance methods. It passes that array, with ResourceStore.ghtk() and a fixed key string, to
 * ResourceStore.ghtm(). adru is used where nothing comes back, and adzt where a result is cast to
 * the declared return type. The only logic held directly here is field storage and the static
 * instance slot read and written by GetInstance and SetInstance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

using DraneZo;

internal sealed class LicenseLoader
{
    /// <summary>
    /// Pairs a name with a value; both are fixed once built.
    /// </summary>
    internal struct ResourcePair
    {
        internal readonly string Name;

        internal readonly string Value;

        internal ResourcePair(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    private bool isLoaded;

    /// <summary>
    /// Names starts as null, so readers must handle null until something assigns an array.
    /// </summary>
    internal string[] Names = null;

    internal string Location;

    internal DateTime IssuedAt;

    internal DateTime ExpiresAt;

    internal ProductInfo Product;

    private LicenseInfo license;

    private static LicenseLoader instance;

    internal static bool isInitialized;

    internal static ako<string> Cache;

    internal static ako<string> Aliases;

    internal static readonly ResourcePair[] Keys;

    internal static readonly Dictionary<string, DocumentProcessingMode> cachedResources;

    /// <summary>
    /// Runs once, before the first use of any static member or instance, and forwards a key with no
    /// arguments to the dispatcher.
    /// </summary>
    static LicenseLoader()
    {
        ResourceStore.ghtm().adru(ResourceStore.ghtk(), "qAgY!)&O;K", null);
    }

    /// <summary>
    /// The strict flag goes in the fourth array slot; this overload and the three-argument one send
    /// different keys, so they reach different targets.
    /// </summary>
    internal void LoadEmbedded(string name, Assembly assembly, bool strict)
    {
        object[] args = new object[4] { this, name, assembly, strict };
        ResourceStore.ghtm().adru(ResourceStore.ghtk(), ";&p`\")&O;L", args);
    }

    internal void LoadEmbedded(string name, Assembly assembly)
    {
        object[] args = new object[3] { this, name, assembly };
        ResourceStore.ghtm().adru(ResourceStore.ghtk(), "_]9g?)&O;C", args);
    }

    internal static void Initialize()
    {
        ResourceStore.ghtm().adru(ResourceStore.ghtk(), "k8bWc)&O;O", null);
    }

    private static Stream OpenResource(string name, Assembly assembly)
    {
        object[] args = new object[2] { name, assembly };
        // The cast throws InvalidCastException if the dispatcher returns an object that is not a
        // Stream; a null result passes through as null.
        Stream result = (Stream)ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "AfVs7)&O<8", args);
        return result;
    }

    /// <summary>
    /// Passes the instance and the stream; this method does not close the stream, so the caller
    /// keeps it.
    /// </summary>
    internal void LoadStream(Stream stream)
    {
        object[] args = new object[2] { this, stream };
        ResourceStore.ghtm().adru(ResourceStore.ghtk(), "XW8K))&O<.", args);
    }

    internal static ProductInfo CreateDefault()
    {
        return (ProductInfo)ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "-QO9M)&O<s", null);
    }

    internal static ProductInfo CreateFallback()
    {
        return (ProductInfo)ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "\\fDk6)&O<t", null);
    }

    internal bool Verify(Stream stream)
    {
        object[] args = new object[2] { this, stream };
        // Unboxing to bool throws if the dispatcher returns null or a non-bool, so callers get an
        // exception rather than false in that case.
        bool result = (bool)ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "#ot*/)&O=%", args);
        return result;
    }

    internal static string Decode(string value)
    {
        object[] args = new object[1] { value };
        string result = (string)ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "=re\\+)&O=H", args);
        return result;
    }

    /// <summary>
    /// The three IsMatch overloads share a name, but each sends its own key, so their behaviour can
    /// differ entirely.
    /// </summary>
    internal static bool IsMatch(string first, string second)
    {
        object[] args = new object[2] { first, second };
        bool result = (bool)ResourceStore.ghtm().adzt(ResourceStore.ghtk(), ")BBn@)&O=I", args);
        return result;
    }

    internal static bool IsMatch(string first, string second, LicenseSource source)
    {
        object[] args = new object[3] { first, second, source };
        bool result = (bool)ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "73*Hk)&O=D", args);
        return result;
    }

    internal static bool IsMatch(byte[] first, byte[] second, string name)
    {
        object[] args = new object[3] { first, second, name };
        bool result = (bool)ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "6QI6i)&O=;", args);
        return result;
    }

    private static Stream FindResource(string name, Assembly assembly, bool strict)
    {
        object[] args = new object[3] { name, assembly, strict };
        Stream result = (Stream)ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "$QU<1)&O=i", args);
        return result;
    }

    private static string ResolveResourceName(string name, Assembly assembly)
    {
        object[] args = new object[2] { name, assembly };
        string result = (string)ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "C`OT=)&O=l", args);
        return result;
    }

    private static string GetResourcePrefix(Assembly assembly)
    {
        object[] args = new object[1] { assembly };
        string result = (string)ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "q]-b\")&O=l", args);
        return result;
    }

    private static Stream OpenManifestStream(Assembly assembly, string name)
    {
        object[] args = new object[2] { assembly, name };
        Stream result = (Stream)ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "0-),U)&O=m", args);
        return result;
    }

    private static Stream OpenFile(string path)
    {
        object[] args = new object[1] { path };
        Stream result = (Stream)ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "iZ0*^)&O=m", args);
        return result;
    }

    /// <summary>
    /// Returns the dispatcher's result cast to ako&lt;string&gt;; a null result passes through as
    /// null.
    /// </summary>
    internal static ako<string> LoadList(string value, LicenseSource source)
    {
        object[] args = new object[2] { value, source };
        ako<string> result = (ako<string>)ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "*ZZ=D)&O=k", args);
        return result;
    }

    private static XmlNodeList SelectNodes(string xml)
    {
        object[] args = new object[1] { xml };
        XmlNodeList result = (XmlNodeList)ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "Euc>D)&O=Z", args);
        return result;
    }

    internal static LicenseSource ParseLicense(string value)
    {
        object[] args = new object[1] { value };
        LicenseSource result = (LicenseSource)ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "$6:30)&O=P", args);
        return result;
    }

    private static bool CheckName(string name)
    {
        object[] args = new object[1] { name };
        bool result = (bool)ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "\"s\"d,)&O=N", args);
        return result;
    }

    /// <summary>
    /// Returns null until SetLicense has stored a value; nothing is checked here.
    /// </summary>
    internal LicenseInfo GetLicense()
    {
        return license;
    }

    internal void SetLicense(LicenseInfo value)
    {
        license = value;
    }

    /// <summary>
    /// The shared instance is a plain static field with no locking, so concurrent SetInstance calls
    /// race and the last write wins.
    /// </summary>
    internal static LicenseLoader GetInstance()
    {
        return instance;
    }

    internal static void SetInstance(LicenseLoader value)
    {
        instance = value;
    }
}
