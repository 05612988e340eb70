/*
 * Handles licence loading and font lookups. Each method packs its arguments into an object array,
 * with this first in instance methods. It hands that array to the ResourceHost invoker together
 * with the ResourceHost stream and a key string of its own, then casts the returned object to the
 * declared type. The static constructor makes one such call with no arguments, so the type cannot
 * initialize unless ResourceHost does.
 */
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceLoader3
{
    private string[] _licencePaths;
    private string _licenceser;
    private System.DateTime _entryDate;
    private System.DateTime _expireOn;
    private bool _isFileDecrypted;
    private static ResourceLoader3 instance;
    private static Optional<string> licenceKeyPath;
    private static Optional<string> licenceKey;
    private static readonly ResourceEntry[] installedFaces;

    /// <summary>
    /// Runs once, before the type is first used. If the invoked call throws, each later use of the
    /// type throws TypeInitializationException.
    /// </summary>
    static ResourceLoader3()
    {
        Invoker invoker = ResourceHost.GetInvoker();
        Stream stream = ResourceHost.GetStream();
        invoker.Execute(stream, "7>[\"_Mi*A?", null);
    }

    /// <summary>
    /// Passes this as args[0] so the invoked code works on this instance, followed by the path and
    /// the assembly.
    /// </summary>
    internal void Initialize(string licencePath, Assembly asm)
    {
        object[] args = new object[3];
        args[0] = this;
        args[1] = licencePath;
        args[2] = asm;
        Invoker invoker = ResourceHost.GetInvoker();
        Stream stream = ResourceHost.GetStream();
        invoker.Execute(stream, "aGGn8Mi*AC", args);
    }

    /// <summary>
    /// Stream-based counterpart of the overload above; the caller's stream goes in args[1] after
    /// this.
    /// </summary>
    internal void Initialize(System.IO.Stream licencePath)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = licencePath;
        Invoker invoker = ResourceHost.GetInvoker();
        Stream stream = ResourceHost.GetStream();
        invoker.Execute(stream, "\"Gr+sMi*AS", args);
    }

    /// <summary>
    /// Both loaders pass null instead of an argument array. A returned object of another type makes
    /// the LicenceLoader cast throw InvalidCastException.
    /// </summary>
    internal static LicenceLoader LoadSettings()
    {
        return (LicenceLoader)ResourceHost.GetInvoker().Invoke(ResourceHost.GetStream(), "eVT9EMi*?7", null);
    }

    internal static LicenceLoader LoadDefaults()
    {
        return (LicenceLoader)ResourceHost.GetInvoker().Invoke(ResourceHost.GetStream(), ".#EqBMi*?8", null);
    }

    /// <summary>
    /// The boxed bool result is unboxed, and that throws if the invoked code returns null.
    /// </summary>
    private bool assignLicenceContentIfFound(System.IO.Stream stream)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = stream;
        return (bool)ResourceHost.GetInvoker().Invoke(ResourceHost.GetStream(), "H\\m`@Mi*?9", args);
    }

    private static string updateInstalledFontNames(string fontName)
    {
        object[] args = new object[1];
        args[0] = fontName;
        return (string)ResourceHost.GetInvoker().Invoke(ResourceHost.GetStream(), "abc\"9Mi*?L", args);
    }

    /// <summary>
    /// The three IsFontAdded overloads each have their own key string, so the overload picked at
    /// compile time decides which invoked routine runs.
    /// </summary>
    private static bool IsFontAdded(string fontName, string fontStyle)
    {
        object[] args = new object[2];
        args[0] = fontName;
        args[1] = fontStyle;
        return (bool)ResourceHost.GetInvoker().Invoke(ResourceHost.GetStream(), "M2@4NMi*?M", args);
    }

    private static bool IsFontAdded(string fontName, string fontStyle, string fontType)
    {
        object[] args = new object[3];
        args[0] = fontName;
        args[1] = fontStyle;
        args[2] = fontType;
        return (bool)ResourceHost.GetInvoker().Invoke(ResourceHost.GetStream(), "R>Ho^Mi*?Z", args);
    }

    /// <summary>
    /// This overload takes the name and postscript values as raw byte arrays instead of strings.
    /// </summary>
    private static bool IsFontAdded(byte[] name, byte[] postscript, string _weight)
    {
        object[] args = new object[3];
        args[0] = name;
        args[1] = postscript;
        args[2] = _weight;
        return (bool)ResourceHost.GetInvoker().Invoke(ResourceHost.GetStream(), "IYj&CMi*?f", args);
    }

    /// <summary>
    /// This overload and the one after GetAssemblyLocation take the same two values in opposite
    /// order and use different key strings.
    /// </summary>
    private static System.IO.Stream GetEmbededLicenceFile(string licPath, Assembly asm)
    {
        object[] args = new object[2];
        args[0] = licPath;
        args[1] = asm;
        return (Stream)ResourceHost.GetInvoker().Invoke(ResourceHost.GetStream(), "-Ad_@Mi*@+", args);
    }

    private static string GetLicenceContentForDotNetSqr(string licPath, Assembly asm)
    {
        object[] args = new object[2];
        args[0] = licPath;
        args[1] = asm;
        return (string)ResourceHost.GetInvoker().Invoke(ResourceHost.GetStream(), "5`(JZMi*@0", args);
    }

    /// <summary>
    /// A null result passes through the string cast unchanged.
    /// </summary>
    private static string GetAssemblyLocation(Assembly asm)
    {
        object[] args = new object[1];
        args[0] = asm;
        return (string)ResourceHost.GetInvoker().Invoke(ResourceHost.GetStream(), "bDD4;Mi*@!", args);
    }

    private static System.IO.Stream GetEmbededLicenceFile(System.Reflection.Assembly asm, string licPath)
    {
        object[] args = new object[2];
        args[0] = asm;
        args[1] = licPath;
        return (Stream)ResourceHost.GetInvoker().Invoke(ResourceHost.GetStream(), "+,Pu9Mi*@!", args);
    }

    private static System.IO.Stream FetchLicenceForClassic(string licPath)
    {
        object[] args = new object[1];
        args[0] = licPath;
        return (Stream)ResourceHost.GetInvoker().Invoke(ResourceHost.GetStream(), "-]*hAMi*@\"", args);
    }

    /// <summary>
    /// Returns the same Optional&lt;string&gt; type as the static licenceKey and licenceKeyPath
    /// fields.
    /// </summary>
    private static Optional<string> GetNode(string licPath, string _node)
    {
        object[] args = new object[2];
        args[0] = licPath;
        args[1] = _node;
        return (Optional<string>)ResourceHost.GetInvoker().Invoke(ResourceHost.GetStream(), "J;K8EMi*@$", args);
    }

    /// <summary>
    /// Returns a System.Xml XmlNodeList, while CheckNode returns only a bool for a node-name
    /// argument of the same kind.
    /// </summary>
    private static XmlNodeList LookForLicenceNode(string node)
    {
        object[] args = new object[1];
        args[0] = node;
        return (XmlNodeList)ResourceHost.GetInvoker().Invoke(ResourceHost.GetStream(), "DMa@3Mi*@4", args);
    }

    private static bool CheckNode(string node)
    {
        object[] args = new object[1];
        args[0] = node;
        return (bool)ResourceHost.GetInvoker().Invoke(ResourceHost.GetStream(), "KT;%NMi*@C", args);
    }

    /// <summary>
    /// Key/value pair whose readonly fields are set once, in the constructor.
    /// </summary>
    private struct ResourceEntry
    {
        internal readonly string Key;
        internal readonly string Value;

        internal ResourceEntry(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}
