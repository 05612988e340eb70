/*
 * Holds resource-loading state and exposes registration, manifest, stream, name-lookup and
 * comparison operations. Every one of those operations forwards to the engine from ScriptHost3,
 * together with ScriptHost3's resource stream, a key string and an argument array. Methods that
 * return a value use Invoke and cast its result. The others use Execute. Only the singleton
 * accessors and the ResourceEntry struct do their work in the code itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceLoader5
{
    private bool isUsed;
    internal static bool IsInitialized;
    internal static readonly Dictionary<string, BindFlags> Cache;
    internal string[] Paths;
    internal string Location;
    internal DateTime LoadedAt;
    internal DateTime ExpiresAt;
    internal ResourceManifest Manifest;
    internal List<BindFlags> Items;
    private static ResourceLoader5 instance;
    internal static NameCollection<string> PrimaryNames;
    internal static NameCollection<string> SecondaryNames;
    internal static readonly ResourceEntry[] Entries;

    public ResourceLoader5()
    {
        // Items is passed by ref so the list the engine leaves in the argument array becomes this
        // instance's Items.
        InitializeItems(ref Items);
    }

    static ResourceLoader5()
    {
        // Runs once, before the type is first used. Its only work is an engine call with no
        // arguments, so any static setup happens inside that call.
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "5/tLW`Pfg?", null);
    }

    internal void Register(string name, Assembly assembly, bool required)
    {
        // Instance overloads pass this as the first argument so the engine can act on this
        // loader's fields. The overloads differ in their key and in whether the required flag is
        // sent.
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "NlJuR`Pfg=", new object[4] { this, name, assembly, required });
    }

    internal void Register(string name, Assembly assembly)
    {
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "DoT]3`Pfg=", new object[3] { this, name, assembly });
    }

    internal static void ClearState()
    {
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "4N>:U`Pfg<", null);
    }

    private static Stream OpenStream(string name, Assembly assembly)
    {
        // The cast means an engine result of another type throws InvalidCastException. In the
        // bool-returning methods below, a null result would throw on unboxing.
        return (Stream)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "EQ5o5`PffU", new object[2] { name, assembly });
    }

    internal void Register(Stream value)
    {
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), ",f[a=`PffS", new object[2] { this, value });
    }

    internal static ResourceManifest GetManifest()
    {
        return (ResourceManifest)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "S]8Ra`Pfec", null);
    }

    internal static ResourceManifest GetRootManifest()
    {
        return (ResourceManifest)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "#fad!`Pfe`", null);
    }

    internal static ResourceManifest CreateManifest(BindFlags flags)
    {
        return (ResourceManifest)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "OiG;U`Pfe^", new object[1] { flags });
    }

    internal bool Validate(Stream value)
    {
        return (bool)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "&&uN(`Pfe_", new object[2] { this, value });
    }

    internal static string ReadResourceText(string name)
    {
        return (string)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "9ub)f`Pff'", new object[1] { name });
    }

    internal static bool SameContent(string first, string second)
    {
        return (bool)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "NQ/lQ`Pff(", new object[2] { first, second });
    }

    internal static bool SameContent(string first, string second, ItemKind kind)
    {
        return (bool)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "$c^*$`Pff+", new object[3] { first, second, kind });
    }

    internal static bool SameContent(byte[] first, byte[] second, string name)
    {
        return (bool)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "4iYCV`Pff2", new object[3] { first, second, name });
    }

    private static Stream OpenStream(string name, Assembly assembly, bool required)
    {
        // OpenStream overloads are distinguished by parameter count and order. The (string,
        // Assembly) and (Assembly, string) forms use different keys, so swapping the arguments
        // selects a different engine entry.
        return (Stream)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "FiM>9`PffH", new object[3] { name, assembly, required });
    }

    private static string GetResourceName(string name, Assembly assembly)
    {
        return (string)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "cGmc=`PffD", new object[2] { name, assembly });
    }

    private static string GetResourcePrefix(Assembly assembly)
    {
        return (string)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "7E36^`PffD", new object[1] { assembly });
    }

    private static Stream OpenStream(Assembly assembly, string name)
    {
        return (Stream)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), ")8O/,`PfeS", new object[2] { assembly, name });
    }

    private static Stream OpenStream(string name)
    {
        return (Stream)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "AAH+\"`PfeP", new object[1] { name });
    }

    internal static NameCollection<string> LoadNames(string name, ItemKind kind)
    {
        return (NameCollection<string>)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), ";o$;f`PfeX", new object[2] { name, kind });
    }

    private static XmlNodeList SelectNodes(string name)
    {
        return (XmlNodeList)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "/A]6@`PfgA", new object[1] { name });
    }

    internal static ItemKind FindItem(string name)
    {
        return (ItemKind)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "\"2Vml`Pfg?", new object[1] { name });
    }

    private static bool HasResource(string name)
    {
        return (bool)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "8\\r<]`PfgK", new object[1] { name });
    }

    private static bool IsEmbedded(string name)
    {
        return (bool)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "qn^1e`PfgI", new object[1] { name });
    }

    private static ResourceLoader5 GetInstance()
    {
        // A plain static field with no locking. It is null until SetInstance is called, and the
        // constructor never sets it.
        return instance;
    }

    internal static void SetInstance(ResourceLoader5 value)
    {
        instance = value;
    }

    private static void InitializeItems(ref List<BindFlags> items)
    {
        // The list is boxed into the argument array because the engine can only return a
        // replacement through that array.
        object[] args = new object[1] { items };
        ScriptEngine engine = ScriptHost3.GetEngine();
        Stream stream = ScriptHost3.GetResourceStream();
        try
        {
            engine.Execute(stream, "\\]2P(`Pfg?", args);
        }
        finally
        {
            // Copying back in finally means Items reflects whatever the engine left in args[0]
            // even when Execute throws.
            items = (List<BindFlags>)args[0];
        }
    }

    internal struct ResourceEntry
    {
        internal readonly string Name;
        internal readonly string Value;

        internal ResourceEntry(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}
