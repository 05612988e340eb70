/*
 * Loads named resources from assemblies or streams and answers matching and lookup queries, with
 * every method body handing its work to one runtime dispatcher. Each member gets the dispatcher
 * from HostRuntime and passes it HostRuntime.fpnj(), a constant string key and an object array of
 * its arguments, with this first for instance members. Members returning nothing call hfyd, and
 * those returning a value call hfxz and cast the result. The static constructor runs the same way,
 * and one shared instance is kept through SetInstance.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceLoader
{
    internal string[]                               Names;
    internal string                                 AssemblyName;
    internal DateTime                               LoadedAt;
    internal DateTime                               LastAccessed;

    internal Settings2                              Defaults;

    private bool                                    loaded;

    private static     ResourceLoader           instance;
    internal static    StringList<string>       PrimaryList;
    internal static    StringList<string>       SecondaryList;

    internal static readonly ResourceEntry[]    Entries;

    /// <summary>
    /// Runs once, before the type's first use; if it throws, the type becomes unusable behind
    /// TypeInitializationException.
    /// </summary>
    static ResourceLoader() => HostRuntime.dje_zMPZFRZX2XTGDWB6VHGRBXKQNNCQ2DTCFJP9M9NVM79SFVDE4G92CW5JJ5XEQ_ejd().hfyd(HostRuntime.fpnj(), "NLcT1R[][$", null);

    /// <summary>
    /// The three Load overloads differ only in their arguments and key; each passes this first so
    /// the dispatcher receives the calling instance.
    /// </summary>
    internal void  Load(string name, Assembly assembly, bool flag) => HostRuntime.dje_zMPZFRZX2XTGDWB6VHGRBXKQNNCQ2DTCFJP9M9NVM79SFVDE4G92CW5JJ5XEQ_ejd().hfyd(HostRuntime.fpnj(), "4e8+6R[]['", new object[] { this, name, assembly, flag });

    internal void  Load(string name, Assembly assembly) => HostRuntime.dje_zMPZFRZX2XTGDWB6VHGRBXKQNNCQ2DTCFJP9M9NVM79SFVDE4G92CW5JJ5XEQ_ejd().hfyd(HostRuntime.fpnj(), "S=Q1@R[][&", new object[] { this, name, assembly });

    internal static void  Bootstrap() => HostRuntime.dje_zMPZFRZX2XTGDWB6VHGRBXKQNNCQ2DTCFJP9M9NVM79SFVDE4G92CW5JJ5XEQ_ejd().hfyd(HostRuntime.fpnj(), "_k!<gR[]['", null);

    /// <summary>
    /// The cast throws InvalidCastException if the dispatcher returns a non-Stream object, while a
    /// null result passes through the cast as null.
    /// </summary>
    private static Stream  OpenResource(string name, Assembly assembly) => (Stream)HostRuntime.dje_zMPZFRZX2XTGDWB6VHGRBXKQNNCQ2DTCFJP9M9NVM79SFVDE4G92CW5JJ5XEQ_ejd().hfxz(HostRuntime.fpnj(), "#G%BUR[][Y", new object[] { name, assembly });

    internal void  Load(Stream stream) => HostRuntime.dje_zMPZFRZX2XTGDWB6VHGRBXKQNNCQ2DTCFJP9M9NVM79SFVDE4G92CW5JJ5XEQ_ejd().hfyd(HostRuntime.fpnj(), "A=]6]R[][[", new object[] { this, stream });

    internal static Settings2  GetDefaults() => (Settings2)HostRuntime.dje_zMPZFRZX2XTGDWB6VHGRBXKQNNCQ2DTCFJP9M9NVM79SFVDE4G92CW5JJ5XEQ_ejd().hfxz(HostRuntime.fpnj(), "Un!sGR[]\\D", null);

    internal static Settings2  GetOverrides() => (Settings2)HostRuntime.dje_zMPZFRZX2XTGDWB6VHGRBXKQNNCQ2DTCFJP9M9NVM79SFVDE4G92CW5JJ5XEQ_ejd().hfxz(HostRuntime.fpnj(), "\"e;*RR[]\\C", null);

    /// <summary>
    /// The boxed result is unboxed to bool, so a null result would throw NullReferenceException
    /// instead of giving false.
    /// </summary>
    internal bool  HasValidSignature(Stream stream) => (bool)HostRuntime.dje_zMPZFRZX2XTGDWB6VHGRBXKQNNCQ2DTCFJP9M9NVM79SFVDE4G92CW5JJ5XEQ_ejd().hfxz(HostRuntime.fpnj(), "@[rsZR[]\\F", new object[] { this, stream });

    internal static string  ResolveString(string value) => (string)HostRuntime.dje_zMPZFRZX2XTGDWB6VHGRBXKQNNCQ2DTCFJP9M9NVM79SFVDE4G92CW5JJ5XEQ_ejd().hfxz(HostRuntime.fpnj(), "At5B^R[]]\"", new object[] { value });

    /// <summary>
    /// The three Matches overloads are chosen by argument types, so two strings, three strings, or
    /// two byte arrays plus a string each reach a different key.
    /// </summary>
    internal static bool  Matches(string first, string second) => (bool)HostRuntime.dje_zMPZFRZX2XTGDWB6VHGRBXKQNNCQ2DTCFJP9M9NVM79SFVDE4G92CW5JJ5XEQ_ejd().hfxz(HostRuntime.fpnj(), "-CgTsR[]]%", new object[] { first, second });

    internal static bool  Matches(string first, string second, string third) => (bool)HostRuntime.dje_zMPZFRZX2XTGDWB6VHGRBXKQNNCQ2DTCFJP9M9NVM79SFVDE4G92CW5JJ5XEQ_ejd().hfxz(HostRuntime.fpnj(), "XIPfOR[]\\h", new object[] { first, second, third });

    internal static bool  Matches(byte[] first, byte[] second, string text) => (bool)HostRuntime.dje_zMPZFRZX2XTGDWB6VHGRBXKQNNCQ2DTCFJP9M9NVM79SFVDE4G92CW5JJ5XEQ_ejd().hfxz(HostRuntime.fpnj(), "l(\"97R[]]>", new object[] { first, second, text });

    /// <summary>
    /// Differs from the two-argument OpenResource only by the extra flag and its own key.
    /// </summary>
    private static Stream  OpenResource(string name, Assembly assembly, bool flag) => (Stream)HostRuntime.dje_zMPZFRZX2XTGDWB6VHGRBXKQNNCQ2DTCFJP9M9NVM79SFVDE4G92CW5JJ5XEQ_ejd().hfxz(HostRuntime.fpnj(), "`giQiR[]]8", new object[] { name, assembly, flag });

    private static string  GetResourceName(string name, Assembly assembly) => (string)HostRuntime.dje_zMPZFRZX2XTGDWB6VHGRBXKQNNCQ2DTCFJP9M9NVM79SFVDE4G92CW5JJ5XEQ_ejd().hfxz(HostRuntime.fpnj(), "R@Ke<R[]]<", new object[] { name, assembly });

    private static string  GetAssemblyKey(Assembly assembly) => (string)HostRuntime.dje_zMPZFRZX2XTGDWB6VHGRBXKQNNCQ2DTCFJP9M9NVM79SFVDE4G92CW5JJ5XEQ_ejd().hfxz(HostRuntime.fpnj(), "%\\0&[R[]]<", new object[] { assembly });

    private static Stream  OpenManifestResource(Assembly assembly, string name) => (Stream)HostRuntime.dje_zMPZFRZX2XTGDWB6VHGRBXKQNNCQ2DTCFJP9M9NVM79SFVDE4G92CW5JJ5XEQ_ejd().hfxz(HostRuntime.fpnj(), "G+>(nR[]]<", new object[] { assembly, name });

    private static Stream  OpenStream(string name) => (Stream)HostRuntime.dje_zMPZFRZX2XTGDWB6VHGRBXKQNNCQ2DTCFJP9M9NVM79SFVDE4G92CW5JJ5XEQ_ejd().hfxz(HostRuntime.fpnj(), "?_!XWR[]]/", new object[] { name });

    /// <summary>
    /// The result is cast to StringList&lt;string&gt;, the same type as PrimaryList and
    /// SecondaryList.
    /// </summary>
    internal static StringList<string>  GetList(string first, string second) => (StringList<string>)HostRuntime.dje_zMPZFRZX2XTGDWB6VHGRBXKQNNCQ2DTCFJP9M9NVM79SFVDE4G92CW5JJ5XEQ_ejd().hfxz(HostRuntime.fpnj(), "6(FI9R[]].", new object[] { first, second });

    /// <summary>
    /// The path string is passed to the dispatcher as given, and the result is cast to XmlNodeList.
    /// </summary>
    private static XmlNodeList  SelectNodes(string path) => (XmlNodeList)HostRuntime.dje_zMPZFRZX2XTGDWB6VHGRBXKQNNCQ2DTCFJP9M9NVM79SFVDE4G92CW5JJ5XEQ_ejd().hfxz(HostRuntime.fpnj(), "Dk*>gR[]Z`", new object[] { path });

    internal static bool  Exists(string name) => (bool)HostRuntime.dje_zMPZFRZX2XTGDWB6VHGRBXKQNNCQ2DTCFJP9M9NVM79SFVDE4G92CW5JJ5XEQ_ejd().hfxz(HostRuntime.fpnj(), "n!oo=R[]Z_", new object[] { name });

    /// <summary>
    /// Both accessors work directly on the shared static field. SetInstance makes no check, so a
    /// later call replaces an earlier loader and null is accepted.
    /// </summary>
    private static ResourceLoader           GetInstance()=> instance;
    internal static void                    SetInstance(ResourceLoader loader)=> instance = loader;

    /// <summary>
    /// Key and value pair used as the element type of Entries; both fields are readonly and set
    /// only by the constructor.
    /// </summary>
    internal struct  ResourceEntry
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
