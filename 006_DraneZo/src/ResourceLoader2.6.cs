/*
 * Exposes loading, lookup and matching operations, and every method body forwards to
 * Runtime2.GetCodec(). Each call passes Runtime2.GetStream(), a fixed key string and the arguments
 * packed into an object array. Instance methods put this first in the array and static ones do
 * not. Methods that return a value use Invoke and cast the result to their declared type, while
 * void methods use Execute. The only state handled directly in this class is the shared instance
 * behind GetInstance and SetInstance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceLoader2
{
    private bool loaded;
    internal static bool Ready;
    internal static readonly Dictionary<string, DocumentOption> Handlers;
    internal string[] Keys;
    internal string Path;
    internal DateTime Started;
    internal DateTime Expires;
    internal Config Config;
    private static ResourceLoader2 instance;
    internal static ResultSet<string> Primary;
    internal static ResultSet<string> Secondary;
    internal static readonly NameEntry[] Entries;

    /// <summary>
    /// Runs once, before the first use of any static member or the first instance, and makes one
    /// codec call with no arguments.
    /// </summary>
    static ResourceLoader2()
    {
        Runtime2.GetCodec().Execute(Runtime2.GetStream(), "7FT`6e^W1`", null);
    }

    /// <summary>
    /// This overload passes readOnly as a fourth argument and uses its own key, unlike the
    /// two-argument overload below.
    /// </summary>
    internal void Initialize(string path, Assembly assembly, bool readOnly)
    {
        object[] args = new object[] { this, path, assembly, readOnly };
        Runtime2.GetCodec().Execute(Runtime2.GetStream(), "$.IAOe^W1l", args);
    }

    internal void Initialize(string path, Assembly assembly)
    {
        object[] args = new object[] { this, path, assembly };
        Runtime2.GetCodec().Execute(Runtime2.GetStream(), "k0qf-e^W1m", args);
    }

    internal static void Bootstrap()
    {
        Runtime2.GetCodec().Execute(Runtime2.GetStream(), "=4>XHe^W1l", null);
    }

    /// <summary>
    /// The object returned by the codec is cast to Stream, so a result of another type throws
    /// InvalidCastException.
    /// </summary>
    private static Stream GetStream(string path, Assembly assembly)
    {
        object[] args = new object[] { path, assembly };
        return (Stream)Runtime2.GetCodec().Invoke(Runtime2.GetStream(), "Q.4:2e^W4$", args);
    }

    internal void Initialize(Stream stream)
    {
        object[] args = new object[] { this, stream };
        Runtime2.GetCodec().Execute(Runtime2.GetStream(), "W79;Ee^W4\"", args);
    }

    internal static Config GetPrimaryConfig()
    {
        return (Config)Runtime2.GetCodec().Invoke(Runtime2.GetStream(), "37QF*e^W4;", null);
    }

    internal static Config GetSecondaryConfig()
    {
        return (Config)Runtime2.GetCodec().Invoke(Runtime2.GetStream(), "LXaf$e^W49", null);
    }

    internal bool Verify(Stream stream)
    {
        object[] args = new object[] { this, stream };
        // The boxed result is unboxed to bool, so the codec must return a bool for this cast to
        // succeed.
        return (bool)Runtime2.GetCodec().Invoke(Runtime2.GetStream(), "'%GCYe^W4:", args);
    }

    internal static string ResolveName(string name)
    {
        object[] args = new object[] { name };
        return (string)Runtime2.GetCodec().Invoke(Runtime2.GetStream(), "K%/8te^W3<", args);
    }

    /// <summary>
    /// The three Matches overloads each use a separate key. They take two strings, two strings with
    /// LoadOptions, or two byte arrays with a name.
    /// </summary>
    internal static bool Matches(string first, string second)
    {
        object[] args = new object[] { first, second };
        return (bool)Runtime2.GetCodec().Invoke(Runtime2.GetStream(), "_UR&_e^W3=", args);
    }

    internal static bool Matches(string first, string second, LoadOptions options)
    {
        object[] args = new object[] { first, second, options };
        return (bool)Runtime2.GetCodec().Invoke(Runtime2.GetStream(), "[FE[Re^W30", args);
    }

    internal static bool Matches(byte[] data, byte[] pattern, string name)
    {
        object[] args = new object[] { data, pattern, name };
        return (bool)Runtime2.GetCodec().Invoke(Runtime2.GetStream(), "]@><Xe^W3W", args);
    }

    /// <summary>
    /// findInAssembly is passed through to the codec unchanged along with the path and assembly.
    /// </summary>
    private static Stream FindStream(string path, Assembly assembly, bool findInAssembly)
    {
        object[] args = new object[] { path, assembly, findInAssembly };
        return (Stream)Runtime2.GetCodec().Invoke(Runtime2.GetStream(), "o@27;e^W3]", args);
    }

    private static string GetFilePath(string path, Assembly assembly)
    {
        object[] args = new object[] { path, assembly };
        return (string)Runtime2.GetCodec().Invoke(Runtime2.GetStream(), "XOP_Ie^W3H", args);
    }

    private static string GetDefaultPath(Assembly assembly)
    {
        object[] args = new object[] { assembly };
        return (string)Runtime2.GetCodec().Invoke(Runtime2.GetStream(), ",Lk2je^W3H", args);
    }

    private static Stream GetResourceStream(Assembly assembly, string name)
    {
        object[] args = new object[] { assembly, name };
        return (Stream)Runtime2.GetCodec().Invoke(Runtime2.GetStream(), "n'oh7e^W3I", args);
    }

    private static Stream GetFileStream(string path)
    {
        object[] args = new object[] { path };
        return (Stream)Runtime2.GetCodec().Invoke(Runtime2.GetStream(), "g=4U\"e^W3F", args);
    }

    /// <summary>
    /// The result is cast to ResultSet&lt;string&gt;, the type of the static Primary and Secondary
    /// fields.
    /// </summary>
    internal static ResultSet<string> Lookup(string xpath, LoadOptions options)
    {
        object[] args = new object[] { xpath, options };
        return (ResultSet<string>)Runtime2.GetCodec().Invoke(Runtime2.GetStream(), "hUL$&e^W3G", args);
    }

    private static XmlNodeList SelectNodes(string xpath)
    {
        object[] args = new object[] { xpath };
        return (XmlNodeList)Runtime2.GetCodec().Invoke(Runtime2.GetStream(), "lI=;2e^W2K", args);
    }

    /// <summary>
    /// The xpath string goes to the codec alone, and the returned object is cast to LoadOptions.
    /// </summary>
    internal static LoadOptions CreateOptions(string xpath)
    {
        object[] args = new object[] { xpath };
        return (LoadOptions)Runtime2.GetCodec().Invoke(Runtime2.GetStream(), "\"k;#Le^W2K", args);
    }

    private static bool IsDefined(string xpath)
    {
        object[] args = new object[] { xpath };
        return (bool)Runtime2.GetCodec().Invoke(Runtime2.GetStream(), "$.RGPe^W2I", args);
    }

    /// <summary>
    /// Returns the shared field directly, with no lazy creation or locking.
    /// </summary>
    internal static ResourceLoader2 GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Overwrites the shared instance, and any value, null included, is stored as given.
    /// </summary>
    internal static void SetInstance(ResourceLoader2 value)
    {
        instance = value;
    }

    /// <summary>
    /// Immutable key/value pair: both fields are readonly and set only in the constructor.
    /// </summary>
    internal struct NameEntry
    {
        internal readonly string Key;
        internal readonly string Value;

        internal NameEntry(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}
