/*
 * Holds resource and license operations whose work is done by routines reached through
 * EmbeddedResourceLoader. Every method passes the loader's resource stream, a fixed key string
 * that selects the routine, and its arguments in an object array. Instance methods put this first
 * in that array so the routine can act on this object. Methods without a result call hdke; those
 * with a result call hdvb and cast what comes back to the declared return type. The static
 * constructor runs one routine before the class is first used, so a failure there surfaces as a
 * TypeInitializationException.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceHost
{
    /// <summary>
    /// Three names read from StringTable each time an instance is created.
    /// </summary>
    private string[] names = new string[]
    {
            StringTable.agcb(1670050456),
            StringTable.agcb(1670050470),
            StringTable.agcb(1670050437)
    };

    private string currentName;
    private DateTime expiryDate;
    /// <summary>
    /// Set to the local time when the instance is constructed.
    /// </summary>
    private DateTime createdDate = DateTime.Now;
    private bool isValid;

    private static ResourceHost instance;
    private static xcf<string> primaryEntries;
    private static xcf<string> secondaryEntries;
    private static readonly NamePair[] pairs;

    static ResourceHost()
    {
        // Runs once before any static member or instance of this class is used, passing no
        // arguments to the routine.
        ResourceInvoker invoker = EmbeddedResourceLoader.GetInstance();
        Stream stream = EmbeddedResourceLoader.GetResourceStream();
        invoker.hdke(stream, "7Xo].Isuf*", null);
    }

    internal void LoadResource(string propertyName, Assembly assembly)
    {
        EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "_1-`TIsuf-", new object[] { this, propertyName, assembly });
    }

    internal void LoadStream(Stream stream)
    {
        EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "EIW7YIsuek", new object[] { this, stream });
    }

    /// <summary>
    /// Both static loaders take no arguments and differ only in the key, so each returns whatever
    /// sau its own routine builds.
    /// </summary>
    internal static sau LoadConfiguration()
    {
        return (sau)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "Tmq?4Isuh5", null);
    }

    internal static sau LoadFallback()
    {
        return (sau)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), ">^q$DIsuh7", null);
    }

    private bool IsValidStream(Stream stream)
    {
        // The result is unboxed to bool. A null return from hdvb would therefore throw
        // NullReferenceException, and a non-bool value would throw InvalidCastException.
        return (bool)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "%tAkLIsuh0", new object[] { this, stream });
    }

    private static string ExtractValue(string license)
    {
        return (string)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "]mk<PIsuh\"", new object[] { license });
    }

    private static bool Matches(string license, string firstString)
    {
        return (bool)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "rI9*;Isuh#", new object[] { license, firstString });
    }

    /// <summary>
    /// The Matches overloads differ only in their argument types and counts. Each uses its own key,
    /// so overload resolution at the call site picks which routine runs.
    /// </summary>
    private static bool Matches(string license, string firstString, string secondString)
    {
        return (bool)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "m=0D+Isuge", new object[] { license, firstString, secondString });
    }

    private static bool Matches(byte[] first, byte[] second, string text)
    {
        return (bool)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "$@d>GIsugZ", new object[] { first, second, text });
    }

    private static Stream GetManifestStream(string propertyName, Assembly assem)
    {
        return (Stream)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), ";L`t:IsugT", new object[] { propertyName, assem });
    }

    private static string GetManifestName(string propertyName, Assembly assem)
    {
        return (string)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "1k0dqIsugI", new object[] { propertyName, assem });
    }

    private static string GetManifestPrefix(Assembly assem)
    {
        return (string)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "^OLNRIsugI", new object[] { assem });
    }

    private static Stream OpenManifestStream(Assembly assembly, string fileName)
    {
        return (Stream)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "CO^VSIsugJ", new object[] { assembly, fileName });
    }

    private static Stream CreateStream(string license)
    {
        return (Stream)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), ";h'(;IsugK", new object[] { license });
    }

    private static xcf<string> FindMatches(string input, string pattern)
    {
        return (xcf<string>)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "oRD.2IsugL", new object[] { input, pattern });
    }

    private static XmlNodeList SelectNodes(string input)
    {
        return (XmlNodeList)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "OEu1sIsufJ", new object[] { input });
    }

    private static bool IsConfigurationName(string propertyName)
    {
        return (bool)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "i-KZnIsuf>", new object[] { propertyName });
    }

    /// <summary>
    /// Read-only name and value pair; the constructor stores its tag argument as name.
    /// </summary>
    private struct NamePair
    {
        internal readonly string name;
        internal readonly string value;

        internal NamePair(string tag, string value)
        {
            name = tag;
            this.value = value;
        }
    }
}
