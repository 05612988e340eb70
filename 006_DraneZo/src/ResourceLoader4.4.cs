/*
 * Gathers resource loading, configuration lookup and signature checks in one class. Nearly every
 * member only packs its arguments into an object array and hands them to the codec and stream
 * returned by Runtime2, together with a short key string that names the routine. Instance members
 * put this first in the array so the routine can act on the loader; static members pass only their
 * own arguments, or null when they have none. Evaluate results are cast to each method's return
 * type, and Run is used where nothing comes back. GetCurrent and SetCurrent read and write a
 * static field directly instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceLoader4 {
    /// <summary>
    /// An immutable pair of strings; both fields are set only by the constructor.
    /// </summary>
    internal struct NamePair {
        internal readonly string Name;
        internal readonly string Value;
        internal NamePair(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    private bool loaded;
    internal static bool debugMode;
    internal static readonly Dictionary<string, Record2> records;
    internal string[] names;
    internal string fileName;
    internal DateTime startDate;
    internal DateTime endDate;
    internal Info info;
    internal List<Record2> entries;
    private static ResourceLoader4 current;
    internal static Cache<string> cache1;
    internal static Cache<string> cache2;
    internal static readonly ResourceLoader4.NamePair[] pairs;

    public ResourceLoader4()
    {
        // Passes loaded, info and entries to InitFields by reference, so whatever the codec
        // routine leaves in its array becomes their starting values.
        InitFields(ref loaded, ref info, ref entries);
    }

    static ResourceLoader4()
    {
        // Runs once, before the type is first used, and passes a null argument array. If this
        // routine throws, every later use of the type throws TypeInitializationException.
        Runtime2.GetCodec().Run(Runtime2.GetStream(), "YgLqJe^W2>", null);
    }

    /// <summary>
    /// The three Initialize overloads take a name, an assembly and a flag; a name and an assembly;
    /// or a stream. They differ only in the array they build and the key they pass.
    /// </summary>
    internal void Initialize(string name, Assembly assembly, bool flag)
    {
        object[] args = new object[4];
        args[0] = this;
        args[1] = name;
        args[2] = assembly;
        args[3] = flag;
        Runtime2.GetCodec().Run(Runtime2.GetStream(), "@+!HOe^W2;", args);
    }

    internal void Initialize(string name, Assembly assembly)
    {
        object[] args = new object[3];
        args[0] = this;
        args[1] = name;
        args[2] = assembly;
        Runtime2.GetCodec().Run(Runtime2.GetStream(), "_9p`[e^W2<", args);
    }

    internal static void Setup()
    {
        Runtime2.GetCodec().Run(Runtime2.GetStream(), "NmZ>(e^W2;", null);
    }

    /// <summary>
    /// Evaluate returns object, so a result of another type makes this cast throw
    /// InvalidCastException, while a null result comes back as a null stream.
    /// </summary>
    private static Stream OpenResource(string name, Assembly assembly)
    {
        object[] args = new object[2];
        args[0] = name;
        args[1] = assembly;
        Stream stream = (Stream)Runtime2.GetCodec().Evaluate(Runtime2.GetStream(), "S'f^5e^W2/", args);
        return stream;
    }

    internal void Initialize(Stream stream)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = stream;
        Runtime2.GetCodec().Run(Runtime2.GetStream(), "Us[Z>e^W2.", args);
    }

    internal static Info GetConfig()
    {
        // GetConfig and GetDefaults take no arguments, so they give the routine null instead of an
        // array.
        return (Info)Runtime2.GetCodec().Evaluate(Runtime2.GetStream(), "Cspe\\e^W4@", null);
    }

    internal static Info GetDefaults()
    {
        return (Info)Runtime2.GetCodec().Evaluate(Runtime2.GetStream(), "YgV\"Ke^W4N", null);
    }

    internal static Info GetSettings(Record2 record)
    {
        object[] args = new object[1];
        args[0] = record;
        Info result = (Info)Runtime2.GetCodec().Evaluate(Runtime2.GetStream(), "cI11ie^W4L", args);
        return result;
    }

    internal bool Validate(Stream stream)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = stream;
        // The result is unboxed to bool, so a null result throws NullReferenceException rather
        // than reading as false.
        bool result = (bool)Runtime2.GetCodec().Evaluate(Runtime2.GetStream(), "ajSYde^W4J", args);
        return result;
    }

    internal static string ResolvePath(string path)
    {
        object[] args = new object[1];
        args[0] = path;
        string result = (string)Runtime2.GetCodec().Evaluate(Runtime2.GetStream(), "imQ<(e^W3;", args);
        return result;
    }

    /// <summary>
    /// Three Verify overloads check data against a signature: string data against a string
    /// signature, the same with a Config2, or bytes against a byte signature with a key string.
    /// Each returns the routine's bool unchanged.
    /// </summary>
    internal static bool Verify(string data, string signature)
    {
        object[] args = new object[2];
        args[0] = data;
        args[1] = signature;
        bool result = (bool)Runtime2.GetCodec().Evaluate(Runtime2.GetStream(), "o$Z\"8e^W38", args);
        return result;
    }

    internal static bool Verify(string data, string signature, Config2 config)
    {
        object[] args = new object[3];
        args[0] = data;
        args[1] = signature;
        args[2] = config;
        bool result = (bool)Runtime2.GetCodec().Evaluate(Runtime2.GetStream(), ".FQ\\ne^W3=", args);
        return result;
    }

    internal static bool Verify(byte[] data, byte[] signature, string key)
    {
        object[] args = new object[3];
        args[0] = data;
        args[1] = signature;
        args[2] = key;
        bool result = (bool)Runtime2.GetCodec().Evaluate(Runtime2.GetStream(), "L=4Q!e^W3/", args);
        return result;
    }

    private static Stream OpenResourceStream(string name, Assembly assembly, bool flag)
    {
        object[] args = new object[3];
        args[0] = name;
        args[1] = assembly;
        args[2] = flag;
        Stream stream = (Stream)Runtime2.GetCodec().Evaluate(Runtime2.GetStream(), ".FQ\\ne^W3b", args);
        return stream;
    }

    private static string GetResourceName(string name, Assembly assembly)
    {
        object[] args = new object[2];
        args[0] = name;
        args[1] = assembly;
        string result = (string)Runtime2.GetCodec().Evaluate(Runtime2.GetStream(), "cI11ie^W3\\", args);
        return result;
    }

    private static string GetAssemblyName(Assembly assembly)
    {
        object[] args = new object[1];
        args[0] = assembly;
        string result = (string)Runtime2.GetCodec().Evaluate(Runtime2.GetStream(), "):I!^e^W3\\", args);
        return result;
    }

    private static Stream GetManifestStream(Assembly assembly, string name)
    {
        object[] args = new object[2];
        args[0] = assembly;
        args[1] = name;
        Stream stream = (Stream)Runtime2.GetCodec().Evaluate(Runtime2.GetStream(), "rR00Ce^W3]", args);
        return stream;
    }

    private static Stream OpenFile(string path)
    {
        object[] args = new object[1];
        args[0] = path;
        Stream stream = (Stream)Runtime2.GetCodec().Evaluate(Runtime2.GetStream(), "jO2N*e^W3J", args);
        return stream;
    }

    internal static Cache<string> LoadList(string name, Config2 config)
    {
        object[] args = new object[2];
        args[0] = name;
        args[1] = config;
        Cache<string> result = (Cache<string>)Runtime2.GetCodec().Evaluate(Runtime2.GetStream(), ":=@V>e^W3K", args);
        return result;
    }

    private static XmlNodeList SelectNodes(string xml)
    {
        object[] args = new object[1];
        args[0] = xml;
        XmlNodeList result = (XmlNodeList)Runtime2.GetCodec().Evaluate(Runtime2.GetStream(), "S^Q!8e^W2K", args);
        return result;
    }

    internal static Config2 LoadDescriptor(string name)
    {
        object[] args = new object[1];
        args[0] = name;
        Config2 result = (Config2)Runtime2.GetCodec().Evaluate(Runtime2.GetStream(), "aO8Pce^W2L", args);
        return result;
    }

    private static bool IsMatch(string value)
    {
        object[] args = new object[1];
        args[0] = value;
        bool result = (bool)Runtime2.GetCodec().Evaluate(Runtime2.GetStream(), "GLFsge^W2U", args);
        return result;
    }

    private static bool IsKnown(string value)
    {
        object[] args = new object[1];
        args[0] = value;
        bool result = (bool)Runtime2.GetCodec().Evaluate(Runtime2.GetStream(), ",LY&he^W2S", args);
        return result;
    }

    /// <summary>
    /// Reads the static field directly, without going through the codec.
    /// </summary>
    private static ResourceLoader4 GetCurrent()
    {
        ResourceLoader4 result = current;
        return result;
    }

    internal static void SetCurrent(ResourceLoader4 value)
    {
        current = value;
    }

    /// <summary>
    /// Boxes the three values into an array, runs the routine on it, then copies the entries back
    /// into the caller's variables in a finally block. This means the values are written back even
    /// when the routine throws. If an entry has the wrong type, the cast there throws and replaces
    /// the original exception.
    /// </summary>
    private static void InitFields(ref bool flag, ref Info value, ref List<Record2> list)
    {
        object[] array = new object[3];
        array[0] = flag;
        array[1] = value;
        array[2] = list;
        BinaryCodec codec = Runtime2.GetCodec();
        Stream stream = Runtime2.GetStream();
        try
        {
            codec.Run(stream, "8^Z#8e^W2=", array);
        }
        finally
        {
            // The bool went in boxed, so the routine can change it only by storing a new value in
            // array[0].
            flag = (bool)array[0];
            value = (Info)array[1];
            list = (List<Record2>)array[2];
        }
    }
}
