/*
 * None of the methods has logic of its own. Each one packs its arguments into an object array and
 * passes them, together with Host2.enje() and its own fixed string key, to the invoker returned by
 * Host2's long-named accessor. Calls with a result go through hcko and cast the returned object to
 * the declared type, while void calls go through hcmq. Instance methods put this first in the
 * array. A single shared instance is kept through GetInstance and SetInstance, and the static
 * constructor makes one forwarding call when the type is first used.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceLoader2
{
    /// <summary>
    /// This is only assigned by SetInstance, so GetInstance returns null until a caller has set it.
    /// </summary>
    private static ResourceLoader2 instance;

    internal static LookupTable<string> primaryTable;
    internal static LookupTable<string> secondaryTable;

    internal static readonly ResourceEntry[] entries;

    internal static bool isChecked;
    internal string[] names;
    internal string name;
    internal DateTime startDate, endDate;
    private bool isActive;
    internal SettingsData settings;

    /// <summary>
    /// This runs once, before the first use of any static member or the first instance is created.
    /// An exception here surfaces as TypeInitializationException, and the type stays unusable for
    /// the rest of the application domain.
    /// </summary>
    static ResourceLoader2()
    {
        ResourceInvoker invoker = Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd();
        // The string key is passed as it is and is not interpreted in this class.
        invoker.hcmq(Host2.enje(), "3glV3R@'IO", null);
    }

    internal void RunInitializer(string resourceName, Assembly assembly, bool flag)
    {
        // The order and count of the array elements are what the invoker receives; flag is boxed
        // as a bool.
        object[] args = new object[4] { this, resourceName, assembly, flag };
        Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcmq(Host2.enje(), "d[?`!R@'IU", args);
    }

    internal void RunNamedInitializer(string resourceName, Assembly assembly)
    {
        object[] args = new object[3] { this, resourceName, assembly };
        Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcmq(Host2.enje(), "1RXl,R@'IU", args);
    }

    internal static void Initialize()
    {
        Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcmq(Host2.enje(), "@%!XYR@'IP", null);
    }

    private static Stream OpenStream(string resourceName, Assembly assembly)
    {
        object[] args = new object[2] { resourceName, assembly };
        // A null result passes through the cast unchanged, while an object that is not a Stream
        // throws InvalidCastException.
        return (Stream)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "R$sY=R@'JG", args);
    }

    internal void RunFromStream(Stream stream)
    {
        object[] args = new object[2] { this, stream };
        Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcmq(Host2.enje(), "Vja6LR@'J=", args);
    }

    internal static SettingsData LoadConfig()
    {
        return (SettingsData)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "Lmjs-R@'K:", null);
    }

    internal static SettingsData LoadDefaults()
    {
        return (SettingsData)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "+.AgnR@'K/", null);
    }

    internal bool Validate(Stream stream)
    {
        object[] args = new object[2] { this, stream };
        // Unboxing to bool throws NullReferenceException when the result is null, and
        // InvalidCastException when it is not a bool; the same holds for every bool-returning
        // method here.
        return (bool)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "EgiVlR@'K0", args);
    }

    internal static string DecodeText(string text)
    {
        object[] args = new object[1] { text };
        return (string)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "0UeW*R@'H\\", args);
    }

    internal static bool Matches(string first, string second)
    {
        object[] args = new object[2] { first, second };
        return (bool)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "n=#u@R@'H]", args);
    }

    internal static bool MatchesWithContext(string first, string second, ContextInfo context)
    {
        object[] args = new object[3] { first, second, context };
        return (bool)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "G+,%pR@'HX", args);
    }

    internal static bool VerifySignature(byte[] data, byte[] signature, string key)
    {
        object[] args = new object[3] { data, signature, key };
        return (bool)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "J=<+%R@'HD", args);
    }

    /// <summary>
    /// This overload adds a flag to the arguments and uses a different key from the two-argument
    /// OpenStream.
    /// </summary>
    private static Stream OpenStream(string resourceName, Assembly assembly, bool flag)
    {
        object[] args = new object[3] { resourceName, assembly, flag };
        return (Stream)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "8=H0BR@'I(", args);
    }

    private static string GetResourceName(string resourceName, Assembly assembly)
    {
        object[] args = new object[2] { resourceName, assembly };
        return (string)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "XdYlRR@'I,", args);
    }

    private static string GetAssemblyName(Assembly assembly)
    {
        object[] args = new object[1] { assembly };
        return (string)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "31?J2R@'I,", args);
    }

    private static Stream OpenResource(Assembly assembly, string resourceName)
    {
        object[] args = new object[2] { assembly, resourceName };
        return (Stream)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "CmpufR@'I,", args);
    }

    private static Stream OpenFile(string path)
    {
        object[] args = new object[1] { path };
        return (Stream)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), ",FY6rR@'I!", args);
    }

    internal static LookupTable<string> LoadMap(string text, ContextInfo context)
    {
        object[] args = new object[2] { text, context };
        return (LookupTable<string>)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "?^dUYR@'I\"", args);
    }

    private static XmlNodeList SelectNodes(string text)
    {
        object[] args = new object[1] { text };
        return (XmlNodeList)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "J=<+%R@'Hg", args);
    }

    internal static ContextInfo LoadPolicy(string text)
    {
        object[] args = new object[1] { text };
        return (ContextInfo)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "/\"3*%R@'Hg", args);
    }

    private static bool IsKnown(string text)
    {
        object[] args = new object[1] { text };
        return (bool)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "eXE,%R@'Hj", args);
    }

    private static bool IsAllowed(string text)
    {
        object[] args = new object[1] { text };
        return (bool)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "B:>HaR@'Hk", args);
    }

    internal static ResourceLoader2 GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Passing null clears the shared instance.
    /// </summary>
    internal static void SetInstance(ResourceLoader2 value)
    {
        instance = value;
    }

    /// <summary>
    /// An immutable pair of strings; default(ResourceEntry) has both Key and Data set to null.
    /// </summary>
    internal struct ResourceEntry
    {
        internal readonly string Key, Data;

        internal ResourceEntry(string key, string data)
        {
            Key = key;
            Data = data;
        }
    }
}
