/*
 * Every operation of the loader is carried out by the shared ResourceCodec from ResourceHost. Each
 * method packs its arguments into an object array, with the loader itself first for instance
 * methods, and passes it along with the resource stream and a fixed key string. Execute is used
 * when there is no result; for the rest, Evaluate's result is cast to the declared return type.
 * The static constructor makes one such call before the type is first used, and each new instance
 * fills Entries the same way. A single shared instance is kept through SetInstance and GetCurrent.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Xml;

internal sealed class ResourceLoader
{
    private bool isLoaded;

    internal static bool IsEnabled;

    internal static readonly Dictionary<string, Handle> Handles;

    internal string[] Names;

    internal string RootPath;

    internal DateTime FirstDate;

    internal DateTime SecondDate;

    internal Descriptor CurrentDescriptor;

    internal List<Handle> Entries;

    /// <summary>
    /// Shared instance written by SetInstance and read by GetCurrent with no locking, so the last
    /// call wins.
    /// </summary>
    private static ResourceLoader current;

    internal static ResultSet<string> Primary;

    internal static ResultSet<string> Secondary;

    internal static readonly ResourceLoader.Binding[] Bindings;

    public ResourceLoader()
    {
        // Entries is passed by ref so the list the codec leaves in its argument array replaces the
        // field.
        InitializeEntries(ref this.Entries);
    }

    /// <summary>
    /// Runs once, before the first use of the type. If the codec throws here, the failure surfaces
    /// as a TypeInitializationException and the type stays unusable for the rest of the process.
    /// </summary>
    static ResourceLoader()
    {
        ResourceCodec codec = ResourceHost.GetInstance();
        Stream stream = ResourceHost.GetResourceStream();
        string key = "em2Nd>$G*M";
        codec.Execute(stream, key, null);
    }

    /// <summary>
    /// The three Initialize overloads each send a different key and argument shape: name, assembly
    /// and strict flag; name and assembly; or a stream.
    /// </summary>
    internal void Initialize(string name, Assembly assembly, bool strict)
    {
        object[] args = new object[4] { this, name, assembly, strict };
        ResourceHost.GetInstance().Execute(ResourceHost.GetResourceStream(), "L0\\%i>$G*L", args);
    }

    internal void Initialize(string name, Assembly assembly)
    {
        object[] args = new object[3] { this, name, assembly };
        ResourceHost.GetInstance().Execute(ResourceHost.GetResourceStream(), "BjFtL>$G*O", args);
    }

    internal static void Prepare()
    {
        ResourceHost.GetInstance().Execute(ResourceHost.GetResourceStream(), "fNh`f>$G*L", null);
    }

    /// <summary>
    /// Evaluate returns object, and the casts in this and the other returning methods throw
    /// InvalidCastException when the codec yields a value of another type.
    /// </summary>
    private static Stream FindStream(string name, Assembly assembly)
    {
        object[] args = new object[2] { name, assembly };
        return (Stream)ResourceHost.GetInstance().Evaluate(ResourceHost.GetResourceStream(), "B3ebJ>$G)m", args);
    }

    internal void Initialize(Stream stream)
    {
        object[] args = new object[2] { this, stream };
        ResourceHost.GetInstance().Execute(ResourceHost.GetResourceStream(), "0O7ph>$G)_", args);
    }

    internal static Descriptor LoadRootDescriptor()
    {
        return (Descriptor)ResourceHost.GetInstance().Evaluate(ResourceHost.GetResourceStream(), "]3SZI>$G+K", null);
    }

    internal static Descriptor LoadDefaultDescriptor()
    {
        return (Descriptor)ResourceHost.GetInstance().Evaluate(ResourceHost.GetResourceStream(), "$sd+D>$G,(", null);
    }

    internal static Descriptor LoadDescriptor(Handle handle)
    {
        object[] args = new object[1] { handle };
        return (Descriptor)ResourceHost.GetInstance().Evaluate(ResourceHost.GetResourceStream(), "LL\".j>$G,+", args);
    }

    internal bool ReadFrom(Stream stream)
    {
        object[] args = new object[2] { this, stream };
        // Unboxing to bool here, and in Compare, IsValid and IsKnown, throws
        // NullReferenceException on a null result rather than reading it as false.
        return (bool)ResourceHost.GetInstance().Evaluate(ResourceHost.GetResourceStream(), "$!geA>$G,-", args);
    }

    internal static string Resolve(string name)
    {
        object[] args = new object[1] { name };
        return (string)ResourceHost.GetInstance().Evaluate(ResourceHost.GetResourceStream(), "93ke.>$G+q", args);
    }

    /// <summary>
    /// Each Compare overload sends its own key, so the string, options and byte-array forms are
    /// separate operations, not one routed by argument type.
    /// </summary>
    internal static bool Compare(string first, string second)
    {
        object[] args = new object[2] { first, second };
        return (bool)ResourceHost.GetInstance().Evaluate(ResourceHost.GetResourceStream(), "Md9Rn>$G+q", args);
    }

    internal static bool Compare(string first, string second, Options options)
    {
        object[] args = new object[3] { first, second, options };
        return (bool)ResourceHost.GetInstance().Evaluate(ResourceHost.GetResourceStream(), "%:*4E>$G*r", args);
    }

    internal static bool Compare(byte[] first, byte[] second, string name)
    {
        object[] args = new object[3] { first, second, name };
        return (bool)ResourceHost.GetInstance().Evaluate(ResourceHost.GetResourceStream(), "gKe&i>$G*o", args);
    }

    private static Stream OpenResource(string name, Assembly assembly, bool strict)
    {
        object[] args = new object[3] { name, assembly, strict };
        return (Stream)ResourceHost.GetInstance().Evaluate(ResourceHost.GetResourceStream(), "@pN>F>$G*i", args);
    }

    private static string GetResourceName(string name, Assembly assembly)
    {
        object[] args = new object[2] { name, assembly };
        return (string)ResourceHost.GetInstance().Evaluate(ResourceHost.GetResourceStream(), "`a)hT>$G*Z", args);
    }

    private static string GetAssemblyKey(Assembly assembly)
    {
        object[] args = new object[1] { assembly };
        return (string)ResourceHost.GetInstance().Evaluate(ResourceHost.GetResourceStream(), ";dEX6>$G*]", args);
    }

    private static Stream OpenManifestStream(Assembly assembly, string name)
    {
        object[] args = new object[2] { assembly, name };
        return (Stream)ResourceHost.GetInstance().Evaluate(ResourceHost.GetResourceStream(), "#@1S?>$G*]", args);
    }

    private static Stream OpenNamedStream(string name)
    {
        object[] args = new object[1] { name };
        return (Stream)ResourceHost.GetInstance().Evaluate(ResourceHost.GetResourceStream(), "G[4Q[>$G*\\", args);
    }

    internal static ResultSet<string> LoadStringTable(string name, Options options)
    {
        object[] args = new object[2] { name, options };
        return (ResultSet<string>)ResourceHost.GetInstance().Evaluate(ResourceHost.GetResourceStream(), "FBr-W>$G*_", args);
    }

    private static XmlNodeList SelectNodes(string text)
    {
        object[] args = new object[1] { text };
        return (XmlNodeList)ResourceHost.GetInstance().Evaluate(ResourceHost.GetResourceStream(), "g0Irh>$G+7", args);
    }

    internal static Options LoadSettings(string text)
    {
        object[] args = new object[1] { text };
        return (Options)ResourceHost.GetInstance().Evaluate(ResourceHost.GetResourceStream(), "6X<r&>$G+:", args);
    }

    private static bool IsValid(string text)
    {
        object[] args = new object[1] { text };
        return (bool)ResourceHost.GetInstance().Evaluate(ResourceHost.GetResourceStream(), "]j4lK>$G+;", args);
    }

    private static bool IsKnown(string text)
    {
        object[] args = new object[1] { text };
        return (bool)ResourceHost.GetInstance().Evaluate(ResourceHost.GetResourceStream(), "b?\\@Y>$G+-", args);
    }

    private static ResourceLoader GetCurrent()
    {
        return current;
    }

    /// <summary>
    /// Replaces the shared instance; passing null clears it.
    /// </summary>
    internal static void SetInstance(ResourceLoader loader)
    {
        current = loader;
    }

    private static void InitializeEntries(ref List<Handle> entries)
    {
        object[] args = new object[1] { entries };
        ResourceCodec codec = ResourceHost.GetInstance();
        Stream stream = ResourceHost.GetResourceStream();
        // The finally block copies args[0] back even when Execute throws, so whatever the codec
        // placed in the array reaches the caller's reference. The exception still propagates.
        try
        {
            codec.Execute(stream, "?X6oB>$G*M", args);
        }
        finally
        {
            entries = (List<Handle>)args[0];
        }
    }

    /// <summary>
    /// Immutable pair of strings whose fields are set only by the constructor.
    /// </summary>
    internal struct Binding
    {
        internal readonly string Key;

        internal readonly string Value;

        internal Binding(string key, string value)
        {
            this.Key = key;
            this.Value = value;
        }
    }
}
