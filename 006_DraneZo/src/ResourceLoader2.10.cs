/*
 * Forwards every operation to an invoker obtained from ResourceLoader3. Each method packs its
 * arguments into an object array and passes it to the invoker, together with a newly opened
 * resource stream and a string key. Methods with no result call Execute. The others call Evaluate
 * and cast its object result to their declared return type. Instance methods place the instance
 * itself first in the array, and the static constructor runs one such call, with no arguments,
 * before the type is first used.
 */
using System;
using System.IO;
using System.Reflection;

internal sealed class ResourceLoader2
{
    /// <summary>
    /// Immutable pair whose two strings are set only through its constructor.
    /// </summary>
    private struct StringPair
    {
        internal readonly string First;
        internal readonly string Second;
        internal StringPair(string first, string second)
        {
            First = first;
            Second = second;
        }
    }

    private string[] names;
    private string path;
    private DateTime startTime;
    private DateTime endTime;
    private bool loaded;

    private static ResourceLoader2 instance;
    private static Registry<string> primaryRegistry;
    private static Registry<string> secondaryRegistry;
    private static readonly StringPair[] pairs;

    static ResourceLoader2()
    {
        // A new resource stream is opened for every call rather than kept and reused.
        NativeInvoker invoker = ResourceLoader3.GetInvoker();
        Stream stream = ResourceLoader3.OpenResourceStream();
        invoker.Execute(stream, "b^4_cH@'o,", null);
    }

    /// <summary>
    /// The array slots fix the argument order: the instance, then the name, then the assembly.
    /// </summary>
    internal void Dispatch(string name, Assembly assembly)
    {
        object[] args = new object[3];
        args[0] = this;
        args[1] = name;
        args[2] = assembly;
        ResourceLoader3.GetInvoker().Execute(ResourceLoader3.OpenResourceStream(), "VL*]=H@'o0", args);
    }

    /// <summary>
    /// Same pattern with the instance and a stream, under a different key.
    /// </summary>
    internal void Dispatch(Stream stream)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = stream;
        ResourceLoader3.GetInvoker().Execute(ResourceLoader3.OpenResourceStream(), "om;(7H@'nt", args);
    }

    /// <summary>
    /// Evaluate returns object. The cast throws InvalidCastException for a result of another type,
    /// and a null result passes through as null.
    /// </summary>
    internal static ConfigSection GetConfig()
    {
        return (ConfigSection)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "A:&]PH@'n3", null);
    }

    internal static ConfigSection GetDefaultConfig()
    {
        return (ConfigSection)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "]mG-TH@'n2", null);
    }

    /// <summary>
    /// Casting to bool unboxes the result: a null result throws NullReferenceException and a
    /// non-bool throws InvalidCastException.
    /// </summary>
    private bool IsSupported(Stream stream)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = stream;
        return (bool)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "/UMknH@'n4", args);
    }

    private static string Normalize(string value)
    {
        object[] args = new object[1];
        args[0] = value;
        return (string)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "i-Tj\"H@'mn", args);
    }

    /// <summary>
    /// The three Matches overloads differ in argument count and types, and each one sends its own
    /// key.
    /// </summary>
    private static bool Matches(string first, string second)
    {
        object[] args = new object[2];
        args[0] = first;
        args[1] = second;
        return (bool)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "97)&7H@'mr", args);
    }

    private static bool Matches(string first, string second, string third)
    {
        object[] args = new object[3];
        args[0] = first;
        args[1] = second;
        args[2] = third;
        return (bool)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "PBqV)H@'mc", args);
    }

    private static bool Matches(byte[] first, byte[] second, string third)
    {
        object[] args = new object[3];
        args[0] = first;
        args[1] = second;
        args[2] = third;
        return (bool)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "?[@*JH@'mQ", args);
    }

    /// <summary>
    /// Like the other stream-returning methods, the stream comes straight from Evaluate; nothing
    /// here opens or disposes it.
    /// </summary>
    private static Stream OpenResource(string name, Assembly assembly)
    {
        object[] args = new object[2];
        args[0] = name;
        args[1] = assembly;
        return (Stream)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), ">C([FH@'mK", args);
    }

    private static string ReadResourceText(string name, Assembly assembly)
    {
        object[] args = new object[2];
        args[0] = name;
        args[1] = assembly;
        return (string)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "p3M+7H@'mB", args);
    }

    private static string GetResourcePrefix(Assembly assembly)
    {
        object[] args = new object[1];
        args[0] = assembly;
        return (string)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "\\9`ONH@'mA", args);
    }

    private static Stream OpenManifestStream(Assembly assembly, string name)
    {
        object[] args = new object[2];
        args[0] = assembly;
        args[1] = name;
        return (Stream)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "\"F>HDH@'mD", args);
    }

    private static Stream OpenStream(string name)
    {
        object[] args = new object[1];
        args[0] = name;
        return (Stream)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "TR)!6H@'mC", args);
    }

    /// <summary>
    /// The result is cast to Registry&lt;string&gt;, the type of the two static registry fields.
    /// </summary>
    private static Registry<string> LoadRegistry(string first, string second)
    {
        object[] args = new object[2];
        args[0] = first;
        args[1] = second;
        return (Registry<string>)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "-$jreH@'m8", args);
    }

    /// <summary>
    /// A null result from Evaluate passes the reference cast unchanged.
    /// </summary>
    private static System.Xml.XmlNodeList SelectNodes(string query)
    {
        object[] args = new object[1];
        args[0] = query;
        return (System.Xml.XmlNodeList)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "d<^1gH@'m'", args);
    }

    private static bool Exists(string name)
    {
        object[] args = new object[1];
        args[0] = name;
        return (bool)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "np>b4H@'o8", args);
    }
}
