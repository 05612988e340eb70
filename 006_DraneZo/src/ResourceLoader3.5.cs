/*
 * Forwards every operation to a dynamic invoker. Each method packs its arguments into an object
 * array and passes it, along with the code stream from AssemblyHost and a method-specific key
 * string, to Invoke or InvokeResult; any result is cast to the declared return type. Instance
 * methods put this at index 0, so the invoked code receives the loader itself, while static
 * methods pass only their own arguments, or null when they have none. A single shared loader is
 * kept in a static slot that SetInstance writes and GetInstance reads.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

/// <summary>
/// None of the visible statements in this class assigns the instance fields or the static lists;
/// the instance methods hand this to the invoker instead.
/// </summary>
internal sealed class ResourceLoader3
{
    private bool initialized;

    internal string[] resourceNames;

    internal string sourcePath;

    internal DateTime createdAt;

    internal DateTime updatedAt;

    internal ConfigSettings settings;

    private static ResourceLoader3 instance;

    internal static ValueList<string> primaryList;

    internal static ValueList<string> secondaryList;

    internal static readonly ResourceEntry[] entries;

    /// <summary>
    /// Runs once, before the type is first used, and passes no arguments; the readonly entries
    /// array is not assigned in any visible statement of this class.
    /// </summary>
    static ResourceLoader3()
    {
        AssemblyHost.GetInvoker().Invoke(AssemblyHost.GetCodeStream(), ")C$RV+<_rp", null);
    }

    internal void LoadAssembly(string name, Assembly assembly, bool option)
    {
        // The array length matches the argument count, and the order is fixed: this, name,
        // assembly, then the flag boxed as an object. The invoked code gets them by position, so
        // changing the order changes what it receives.
        object[] args = new object[4];
        args[0] = this;
        args[1] = name;
        args[2] = assembly;
        args[3] = option;
        AssemblyHost.GetInvoker().Invoke(AssemblyHost.GetCodeStream(), "l6@W'+<_ro", args);
    }

    /// <summary>
    /// Takes the same arguments as the four-argument overload minus the flag, but uses its own key
    /// string, so it is a separate invoked operation rather than a call to the other overload with
    /// a default flag.
    /// </summary>
    internal void LoadAssembly(string name, Assembly assembly)
    {
        object[] args = new object[3];
        args[0] = this;
        args[1] = name;
        args[2] = assembly;
        AssemblyHost.GetInvoker().Invoke(AssemblyHost.GetCodeStream(), "#pUcE+<_rn", args);
    }

    internal static void Reset()
    {
        AssemblyHost.GetInvoker().Invoke(AssemblyHost.GetCodeStream(), "X<T&>+<_ro", null);
    }

    private static Stream OpenResource(string name, Assembly assembly)
    {
        object[] args = new object[2];
        args[0] = name;
        args[1] = assembly;
        // InvokeResult returns object, and the cast to Stream throws InvalidCastException for any
        // other type, while a null result passes through as null.
        return (Stream)AssemblyHost.GetInvoker().InvokeResult(AssemblyHost.GetCodeStream(), "i$'Kq+<_pW", args);
    }

    internal void LoadStream(Stream stream)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = stream;
        AssemblyHost.GetInvoker().Invoke(AssemblyHost.GetCodeStream(), "!?rj<+<_p\\", args);
    }

    internal static ConfigSettings ReadConfig()
    {
        return (ConfigSettings)AssemblyHost.GetInvoker().InvokeResult(AssemblyHost.GetCodeStream(), "5p@X'+<_qB", null);
    }

    internal static ConfigSettings ReadDefaults()
    {
        return (ConfigSettings)AssemblyHost.GetInvoker().InvokeResult(AssemblyHost.GetCodeStream(), "iZ]]s+<_qI", null);
    }

    internal bool IsValidStream(Stream stream)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = stream;
        // The result is unboxed to bool, so a null result here throws NullReferenceException
        // rather than yielding false.
        return (bool)AssemblyHost.GetInvoker().InvokeResult(AssemblyHost.GetCodeStream(), "\"!T'>+<_qG", args);
    }

    internal static string DecodeText(string text)
    {
        object[] args = new object[1];
        args[0] = text;
        return (string)AssemblyHost.GetInvoker().InvokeResult(AssemblyHost.GetCodeStream(), "#9kKB+<_pq", args);
    }

    internal static bool Matches(string first, string second)
    {
        object[] args = new object[2];
        args[0] = first;
        args[1] = second;
        return (bool)AssemblyHost.GetInvoker().InvokeResult(AssemblyHost.GetCodeStream(), "a!)iX+<_pq", args);
    }

    internal static bool MatchesOrdinal(string first, string second, string third)
    {
        object[] args = new object[3];
        args[0] = first;
        args[1] = second;
        args[2] = third;
        return (bool)AssemblyHost.GetInvoker().InvokeResult(AssemblyHost.GetCodeStream(), "Gp4R_+<_q&", args);
    }

    /// <summary>
    /// The arguments go in the order data, signature, key, and the bool result is unboxed in the
    /// same way as in IsValidStream.
    /// </summary>
    internal static bool VerifySignature(byte[] data, byte[] signature, string key)
    {
        object[] args = new object[3];
        args[0] = data;
        args[1] = signature;
        args[2] = key;
        return (bool)AssemblyHost.GetInvoker().InvokeResult(AssemblyHost.GetCodeStream(), "L*@rl+<_q9", args);
    }

    private static Stream OpenStream(string name, Assembly assembly, bool option)
    {
        object[] args = new object[3];
        args[0] = name;
        args[1] = assembly;
        args[2] = option;
        return (Stream)AssemblyHost.GetInvoker().InvokeResult(AssemblyHost.GetCodeStream(), "V]mH8+<_r*", args);
    }

    private static string GetResourceName(string name, Assembly assembly)
    {
        object[] args = new object[2];
        args[0] = name;
        args[1] = assembly;
        return (string)AssemblyHost.GetInvoker().InvokeResult(AssemblyHost.GetCodeStream(), "(*Y(Q+<_r.", args);
    }

    private static string GetAssemblyKey(Assembly assembly)
    {
        object[] args = new object[1];
        args[0] = assembly;
        return (string)AssemblyHost.GetInvoker().InvokeResult(AssemblyHost.GetCodeStream(), "T->U0+<_r.", args);
    }

    private static Stream GetManifestStream(Assembly assembly, string name)
    {
        object[] args = new object[2];
        args[0] = assembly;
        args[1] = name;
        return (Stream)AssemblyHost.GetInvoker().InvokeResult(AssemblyHost.GetCodeStream(), "2^0Rr+<_r-", args);
    }

    private static Stream OpenNamedStream(string name)
    {
        object[] args = new object[1];
        args[0] = name;
        return (Stream)AssemblyHost.GetInvoker().InvokeResult(AssemblyHost.GetCodeStream(), "a<DrY+<_r-", args);
    }

    internal static ValueList<string> BuildList(string first, string second)
    {
        object[] args = new object[2];
        args[0] = first;
        args[1] = second;
        return (ValueList<string>)AssemblyHost.GetInvoker().InvokeResult(AssemblyHost.GetCodeStream(), "/g;Vi+<_r3", args);
    }

    private static XmlNodeList SelectNodes(string text)
    {
        object[] args = new object[1];
        args[0] = text;
        return (XmlNodeList)AssemblyHost.GetInvoker().InvokeResult(AssemblyHost.GetCodeStream(), "3$K[s+<_rB", args);
    }

    internal static bool IsEnabled(string name)
    {
        object[] args = new object[1];
        args[0] = name;
        return (bool)AssemblyHost.GetInvoker().InvokeResult(AssemblyHost.GetCodeStream(), "\\0<7I+<_rB", args);
    }

    /// <summary>
    /// Returns whatever SetInstance last stored; this is null until SetInstance is first called.
    /// </summary>
    private static ResourceLoader3 GetInstance()
    {
        return ResourceLoader3.instance;
    }

    internal static void SetInstance(ResourceLoader3 loader)
    {
        // Overwrites the shared slot without any check, so the last call wins, and passing null
        // clears it.
        ResourceLoader3.instance = loader;
    }

    /// <summary>
    /// Immutable key/value pair: both fields are readonly and set only by the constructor, which
    /// accepts null values without a check.
    /// </summary>
    internal struct ResourceEntry
    {
        internal readonly string Key;

        internal readonly string Value;

        internal ResourceEntry(string key, string value)
        {
            this.Key = key;
            this.Value = value;
        }
    }
}
