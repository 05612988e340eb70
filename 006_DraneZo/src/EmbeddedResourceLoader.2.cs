/*
 * Each member hands its work to the engine from ScriptHost3.GetEngine(). Each call passes the
 * stream from GetResourceStream, a routine identifier string and an argument array. The static
 * constructor and both Initialize overloads use Run and ignore any result. The rest use Call and
 * cast the returned object to their declared type. The instance methods pass this as the first
 * argument, so the routine runs against this object.
 */
using System;
using System.Reflection;
using System.IO;
using System.Xml;

internal sealed class EmbeddedResourceLoader
{
    /// <summary>
    /// No C# line in this class reads or writes these fields, including the static caches and
    /// replacement table.
    /// </summary>
    private string[] _names;
    private string _name;
    private DateTime _startDate;
    private DateTime _endDate;
    private bool _loaded;
    private static EmbeddedResourceLoader _instance;
    private static ResourceCache4<string> _primaryCache;
    private static ResourceCache4<string> _secondaryCache;
    private static readonly ReplacementPair[] _replacements;
    /// <summary>
    /// Runs once, before the type is first used, invoking its routine with no arguments.
    /// </summary>
    static EmbeddedResourceLoader()
    {
        ScriptHost3.GetEngine().Run(ScriptHost3.GetResourceStream(), "?c0du`Pfg^", null);
    }

    /// <summary>
    /// Passes this instance together with the name and assembly; nothing is returned to the caller.
    /// </summary>
    internal void Initialize(string resourceName, Assembly assembly)
    {
        ScriptHost3.GetEngine().Run(ScriptHost3.GetResourceStream(), "`l#^2`Pfgj", new object[]
        {
            this,
            resourceName,
            assembly
        });
    }

    internal void Initialize(Stream stream)
    {
        ScriptHost3.GetEngine().Run(ScriptHost3.GetResourceStream(), "pqt\"d`PffM", new object[] {this, stream});
    }

    internal static Settings LoadSettings()
    {
        // A result that is not a Settings throws InvalidCastException here, while a null result
        // passes through as null.
        return (Settings) ScriptHost3.GetEngine().Call(ScriptHost3.GetResourceStream(), "W5HNi`Pfg.", null);
    }

    internal static Settings LoadDefaults()
    {
        return (Settings) ScriptHost3.GetEngine().Call(ScriptHost3.GetResourceStream(), "GJh>8`Pfg/", null);
    }

    private bool TryLoad(Stream stream)
    {
        // Unboxing to bool throws NullReferenceException if the engine returns null, and
        // InvalidCastException for any other type; the same holds for every Verify overload and
        // IsValid.
        return (bool) ScriptHost3.GetEngine().Call(ScriptHost3.GetResourceStream(), "_Sa:.`Pfg-", new object[] {this, stream});
    }

    private static string Normalize(string value)
    {
        return (string) ScriptHost3.GetEngine().Call(ScriptHost3.GetResourceStream(), "[)9eu`Pfeu", new object[] {value});
    }

    private static bool Verify(string first, string second)
    {
        return (bool) ScriptHost3.GetEngine().Call(ScriptHost3.GetResourceStream(), "oY\\S``Pfer", new object[] {first, second});
    }

    private static bool Verify(string first, string second, string third)
    {
        return (bool) ScriptHost3.GetEngine().Call(ScriptHost3.GetResourceStream(), "Pf(DU`Pff\"", new object[] {first, second, third});
    }

    private static bool Verify(byte[] data, byte[] signature, string key)
    {
        return (bool) ScriptHost3.GetEngine().Call(ScriptHost3.GetResourceStream(), "J]#CB`Pff3", new object[] {data, signature, key});
    }

    private static Stream OpenResource(string resourceName, Assembly assembly)
    {
        return (Stream) ScriptHost3.GetEngine().Call(ScriptHost3.GetResourceStream(), "3Q&bO`Pff<", new object[] {resourceName, assembly});
    }

    private static string FindResourceName(string resourceName, Assembly assembly)
    {
        return (string) ScriptHost3.GetEngine().Call(ScriptHost3.GetResourceStream(), "ho!@K`PffF", new object[] {resourceName, assembly});
    }

    private static string GetAssemblyKey(Assembly assembly)
    {
        return (string) ScriptHost3.GetEngine().Call(ScriptHost3.GetResourceStream(), ";T$Dh`PffF", new object[] {assembly});
    }

    private static Stream OpenManifestStream(Assembly assembly, string resourceName)
    {
        return (Stream) ScriptHost3.GetEngine().Call(ScriptHost3.GetResourceStream(), "*lGn4`PffF", new object[] {assembly, resourceName});
    }

    private static Stream OpenStream(string name)
    {
        return (Stream) ScriptHost3.GetEngine().Call(ScriptHost3.GetResourceStream(), "2T*GL`PffC", new object[] {name});
    }

    private static ResourceCache4<string> CreateCache(string first, string second)
    {
        return (ResourceCache4<string>) ScriptHost3.GetEngine().Call(ScriptHost3.GetResourceStream(), "T>SR``PffA", new object[] {first, second});
    }

    private static XmlNodeList SelectNodes(string xml)
    {
        return (XmlNodeList) ScriptHost3.GetEngine().Call(ScriptHost3.GetResourceStream(), "Oi,)R`Pfe'", new object[] {xml});
    }

    private static bool IsValid(string value)
    {
        return (bool) ScriptHost3.GetEngine().Call(ScriptHost3.GetResourceStream(), "'uRr+`Pfe'", new object[] {value});
    }

    /// <summary>
    /// Immutable pair of strings, fixed once by the constructor.
    /// </summary>
    private struct ReplacementPair
    {
        internal readonly string Source;
        internal readonly string Target;
        internal ReplacementPair(string source, string target)
        {
            Source = source;
            Target = target;
        }
    }
}
