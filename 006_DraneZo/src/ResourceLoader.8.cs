using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

/// <summary>
/// Every member forwards to the shared DynamicInvoker. An opaque string selects the target, and
/// arguments are packed into object[], with this first for instance members.
/// </summary>
internal sealed class ResourceLoader
{
    internal void RegisterResource(string a, Assembly b, bool c)
    {
        // adzf is used where no result is needed.
        ResourceLoader2.GetInstance().adzf(ResourceLoader2.OpenResourceStream(), "gr$tDa2Z*d", new object[] { this, a, b, c });
    }

    internal void RegisterAssemblyResource(string a, Assembly b)
    {
        ResourceLoader2.GetInstance().adzf(ResourceLoader2.OpenResourceStream(), "El5`/a2Z*_", new object[] { this, a, b });
    }

    internal void RegisterStream(Stream a)
    {
        ResourceLoader2.GetInstance().adzf(ResourceLoader2.OpenResourceStream(), "5f:FRa2Z)t", new object[] { this, a });
    }

    internal static syk CreateSettings()
    {
        // adyr's result is cast to the declared return type. A result of another type throws
        // InvalidCastException, and a null where bool is expected throws NullReferenceException on
        // unboxing.
        return (syk)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "cGRK6a2Z)-", null);
    }

    internal static syk CreateFallbackSettings()
    {
        return (syk)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "\\\\l8!a2Z).", null);
    }

    internal bool Validate(Stream a)
    {
        // OpenResourceStream is called afresh for every forwarded call.
        return (bool)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), ",f@I6a2Z)7", new object[] { this, a });
    }

    internal static string Resolve(string a)
    {
        return (string)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "fu(YAa2Z)C", new object[] { a });
    }

    internal static bool Matches(string a, string b)
    {
        return (bool)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), ")8j;+a2Z)C", new object[] { a, b });
    }

    internal static bool MatchesWith(string a, string b, sri c)
    {
        return (bool)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "kek6Pa2Z(,", new object[] { a, b, c });
    }

    internal static bool CompareBytes(byte[] a, byte[] b, string c)
    {
        return (bool)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "o#&;Za2Z(7", new object[] { a, b, c });
    }

    private static Stream OpenResource(string a, Assembly b)
    {
        return (Stream)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "NPiTJa2Z*%", new object[] { a, b });
    }

    private static Stream OpenResourceFrom(string a, Assembly b, bool c)
    {
        return (Stream)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), ".`9*<a2Z(8", new object[] { a, b, c });
    }

    private static string GetResourceName(string a, Assembly b)
    {
        return (string)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "LVpsDa2Z(D", new object[] { a, b });
    }

    private static string GetAssemblyName(Assembly a)
    {
        return (string)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "HGdS7a2Z(D", new object[] { a });
    }

    private static Stream GetManifestStream(Assembly a, string b)
    {
        return (Stream)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "`l#X.a2Z(E", new object[] { a, b });
    }

    private static Stream OpenStream(string a)
    {
        return (Stream)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "&];H#a2Z(E", new object[] { a });
    }

    internal static enz<string> ReadStrings(string a, sri b)
    {
        return (enz<string>)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "'uRl'a2Z(F", new object[] { a, b });
    }

    private static XmlNodeList SelectNodes(string a)
    {
        return (XmlNodeList)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "K#>F?a2Z(V", new object[] { a });
    }

    internal static sri LoadConfig(string a)
    {
        return (sri)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), ".Ds!;a2Z(W", new object[] { a });
    }

    private static bool CheckValue(string a)
    {
        return (bool)ResourceLoader2.GetInstance().adyr(ResourceLoader2.OpenResourceStream(), "/]5E?a2Z(Q", new object[] { a });
    }

    /// <summary>
    /// formatKinds and entries are readonly and have no initializer, so C# code cannot reassign
    /// them after type initialization.
    /// </summary>
    private bool loaded;
    internal string[] names;
    internal string text;
    internal DateTime startDate;
    internal DateTime endDate;
    internal syk settings;
    internal static bool enabled;
    internal static readonly Dictionary<string, DocumentFormatKind> formatKinds;
    internal static readonly ResourceEntry[] entries;
    private DraneZo.LicenseInfo license;
    private static ResourceLoader instance;
    internal static enz<string> firstList;
    internal static enz<string> secondList;

    internal DraneZo.LicenseInfo GetLicense()
    {
        return license;
    }

    internal void SetLicense(DraneZo.LicenseInfo a)
    {
        license = a;
    }

    /// <summary>
    /// This runs once, before the first use of any static member or instance. Warmup triggers it if
    /// it has not run yet.
    /// </summary>
    static ResourceLoader()
    {
        DynamicInvoker a = ResourceLoader2.GetInstance();
        Stream b = ResourceLoader2.OpenResourceStream();
        a.adzf(b, "(rO2*a2Z*W", null);
    }

    internal static void Warmup()
    {
        DynamicInvoker a = ResourceLoader2.GetInstance();
        Stream b = ResourceLoader2.OpenResourceStream();
        a.adzf(b, "%`?,ua2Z*c", null);
    }

    /// <summary>
    /// This returns null until SetInstance has been called.
    /// </summary>
    internal static ResourceLoader GetInstance()
    {
        return instance;
    }

    internal static void SetInstance(ResourceLoader a)
    {
        instance = a;
    }

    /// <summary>
    /// Immutable name and value pair.
    /// </summary>
    internal struct ResourceEntry
    {
        internal readonly string Name;
        internal readonly string Value;
        internal ResourceEntry(string a, string b)
        {
            Name = a;
            Value = b;
        }
    }
}
