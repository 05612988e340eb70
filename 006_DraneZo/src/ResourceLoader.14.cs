/*
 * Forwards every call, except the two accessors for the shared current instance, to an invoker
 * returned by Host2, passing Host2.enje(), a fixed string key and an object array of arguments.
 * Instance methods put the object itself first in that array and static methods do not. Methods
 * with no result call hcmq. Methods with a result call hcko and cast the returned object to their
 * declared type, so a result of another type makes that cast throw. The static constructor makes
 * one such call before any other static member is reached, while GetCurrent and SetCurrent read
 * and replace one static field directly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceLoader
{
    /// <summary>
    /// Immutable pair: the constructor's name argument becomes Key and its version argument becomes
    /// Value, and neither can change afterwards because both fields are readonly.
    /// </summary>
    internal struct ResourceEntry
    {
        internal readonly string Key;

        internal readonly string Value;

        internal ResourceEntry(string name, string version)
        {
            Key = name;
            Value = version;
        }
    }

    private bool enabled;

    internal string[] names;

    internal string name;

    internal DateTime startDate;

    internal DateTime endDate;

    internal hij settings;

    /// <summary>
    /// One instance shared by the whole process, read by GetCurrent and replaced by SetCurrent with
    /// no locking, so concurrent callers see whichever assignment happened last.
    /// </summary>
    private static ResourceLoader current;

    internal static gvl<string> primaryNames;

    internal static gvl<string> secondaryNames;

    internal static readonly ResourceEntry[] entries;

    /// <summary>
    /// The runtime runs this once, before the first instance is created or any static member is
    /// used, so this invoker call comes ahead of every other call in the class.
    /// </summary>
    static ResourceLoader()
    {
        ResourceInvoker invoker = Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd();
        invoker.hcmq(Host2.enje(), "Dk<SmR@'Hb", null);
    }

    internal void RegisterAssemblyFlagged(string name, Assembly assembly, bool flag)
    {
        // The element order here is this object, the name, the assembly and then the flag, and the
        // invoked code receives them in that order.
        object[] args = new object[] { this, name, assembly, flag };
        ResourceInvoker invoker = Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd();
        invoker.hcmq(Host2.enje(), "+.f*rR@'H`", args);
    }

    internal void RegisterAssemblyName(string name, Assembly assembly)
    {
        object[] args = new object[] { this, name, assembly };
        ResourceInvoker invoker = Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd();
        invoker.hcmq(Host2.enje(), "I%Ht%R@'H`", args);
    }

    internal static void Setup()
    {
        ResourceInvoker invoker = Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd();
        invoker.hcmq(Host2.enje(), "Tq7mJR@'H`", null);
    }

    private static Stream OpenStream(string name, Assembly assembly)
    {
        object[] args = new object[] { name, assembly };
        // A null result passes through the cast as null, while a non-Stream object throws
        // InvalidCastException here rather than inside the invoker.
        return (Stream)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "jdr*9R@'IA", args);
    }

    internal void RegisterStream(Stream stream)
    {
        object[] args = new object[] { this, stream };
        ResourceInvoker invoker = Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd();
        invoker.hcmq(Host2.enje(), "7%U$BR@'I?", args);
    }

    internal static hij GetSettings()
    {
        // The result is cast to hij, so callers get null back if the invoker returns null.
        return (hij)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "LS(31R@'J,", null);
    }

    internal static hij GetDefaultSettings()
    {
        return (hij)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "k+A9;R@'J-", null);
    }

    internal bool IsValidStream(Stream stream)
    {
        object[] args = new object[] { this, stream };
        // Unboxing to bool throws NullReferenceException if the invoker returns null and
        // InvalidCastException if it returns any other type, so the call either yields a real bool
        // or fails.
        return (bool)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "6(ad@R@'J*", args);
    }

    internal static string ResolveName(string name)
    {
        object[] args = new object[] { name };
        return (string)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "7A$3DR@'J!", args);
    }

    internal static bool MatchesName(string first, string second)
    {
        object[] args = new object[] { first, second };
        return (bool)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "\"eVEYR@'Is", args);
    }

    internal static bool MatchesNameAndValue(string first, string second, string third)
    {
        object[] args = new object[] { first, second, third };
        return (bool)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "O.W&9R@'JP", args);
    }

    internal static bool MatchesHash(byte[] first, byte[] second, string name)
    {
        object[] args = new object[] { first, second, name };
        return (bool)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "b+G;tR@'J=", args);
    }

    private static Stream OpenStreamFlagged(string name, Assembly assembly, bool flag)
    {
        object[] args = new object[] { name, assembly, flag };
        return (Stream)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "V4XBOR@'Js", args);
    }

    private static string GetResourceName(string name, Assembly assembly)
    {
        object[] args = new object[] { name, assembly };
        return (string)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "HCph$R@'K!", args);
    }

    private static string GetAssemblyName(Assembly assembly)
    {
        object[] args = new object[] { assembly };
        return (string)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "m@U#BR@'K\"", args);
    }

    private static Stream OpenAssemblyStream(Assembly assembly, string name)
    {
        object[] args = new object[] { assembly, name };
        return (Stream)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "<M,nTR@'K\"", args);
    }

    private static Stream OpenNamedStream(string name)
    {
        object[] args = new object[] { name };
        return (Stream)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "4J/7;R@'Jl", args);
    }

    internal static gvl<string> GetNameList(string first, string second)
    {
        object[] args = new object[] { first, second };
        // Both strings go into the array in the order given, first and then second.
        return (gvl<string>)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), ",+kL!R@'Jm", args);
    }

    private static XmlNodeList SelectNodes(string path)
    {
        object[] args = new object[] { path };
        return (XmlNodeList)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "9V7rKR@'JZ", args);
    }

    internal static bool IsSupported(string name)
    {
        object[] args = new object[] { name };
        return (bool)Host2.dje_zWBJ44K9TTB7PJYPB2SHCCYNDR5Y7BHF6P6CTVRPZ7PZ3HT7KF2PVPANQ2LUQ_ejd().hcko(Host2.enje(), "bb(N!R@'J[", args);
    }

    /// <summary>
    /// Returns the value last stored in current, which stays null until something assigns it.
    /// </summary>
    private static ResourceLoader GetCurrent()
    {
        return current;
    }

    /// <summary>
    /// Overwrites the shared instance for every caller and accepts null, which clears it.
    /// </summary>
    internal static void SetCurrent(ResourceLoader f)
    {
        current = f;
    }
}
