/*
 * Holds resource-loading state (search paths, a default name, load and modification times,
 * metadata, two shared string sets and a table of name/path entries) and exposes operations for
 * opening, resolving, naming and checking embedded resources. Except for ResourceEntry and the
 * instance accessors, every member hands its work to the context returned by
 * ResourceLoader2.GetContext(), passing the stream from ResourceLoader2.GetResourceStream(), a
 * string key and its arguments packed into an object array. Instance members put this first in
 * that array. Void members use InvokeFromStream, and members with results call bxs and cast the
 * returned object to the declared type.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class EmbeddedResources
{
    /// <summary>
    /// Immutable pair of a resource name and its path; both fields are set only by the constructor.
    /// </summary>
    internal struct ResourceEntry
    {
        internal readonly string Name;
        internal readonly string Path;

        internal ResourceEntry(string name, string path)
        {
            Name = name;
            Path = path;
        }
    }

    private bool initialized;
    internal string[] SearchPaths;
    internal string DefaultName;
    internal DateTime LoadedAt;
    internal DateTime ModifiedAt;
    internal adf Metadata;
    /// <summary>
    /// Only SetInstance assigns this within the class, so GetInstance returns null until
    /// SetInstance has run.
    /// </summary>
    private static EmbeddedResources instance;
    internal static KeySet<string> StringCache;
    internal static KeySet<string> TextCache;
    /// <summary>
    /// Declared readonly without an initializer here, so it can only be assigned inside the static
    /// constructor.
    /// </summary>
    internal static readonly ResourceEntry[] ResourceEntries;

    /// <summary>
    /// The runtime runs this once, before the first static member access or instance creation, so
    /// the dispatched call finishes before any other member of the class is used.
    /// </summary>
    static EmbeddedResources()
    {
        ResourceLoader2.GetContext().InvokeFromStream(ResourceLoader2.GetResourceStream(), "/1iL1-n.D2", null);
    }

    /// <summary>
    /// Forwards this together with the name, assembly and flag, and returns nothing.
    /// </summary>
    internal void InitializeFromAssemblyFlag(string name, Assembly assembly, bool flag)
    {
        ResourceLoader2.GetContext().InvokeFromStream(ResourceLoader2.GetResourceStream(), "/1iJ>-n.V8", new object[] { this, name, assembly, flag });
    }

    internal void InitializeFromAssembly(string name, Assembly assembly)
    {
        ResourceLoader2.GetContext().InvokeFromStream(ResourceLoader2.GetResourceStream(), "/1iKW-n2>M", new object[] { this, name, assembly });
    }

    internal static void InitializeStatic()
    {
        ResourceLoader2.GetContext().InvokeFromStream(ResourceLoader2.GetResourceStream(), "/1iIf-n.V8", null);
    }

    private static Stream OpenResource(string name, Assembly assembly)
    {
        // The object returned by the context is cast to Stream; a result of any other reference
        // type makes this cast throw InvalidCastException.
        return (Stream)ResourceLoader2.GetContext().bxs(ResourceLoader2.GetResourceStream(), "/1iKS-n1B2", new object[] { name, assembly });
    }

    internal void InitializeFromStream(Stream stream)
    {
        ResourceLoader2.GetContext().InvokeFromStream(ResourceLoader2.GetResourceStream(), "/1iJO-n4F3", new object[] { this, stream });
    }

    internal static adf LoadMetadata()
    {
        return (adf)ResourceLoader2.GetContext().bxs(ResourceLoader2.GetResourceStream(), "/1iKO-n4%(", null);
    }

    internal static adf LoadSettings()
    {
        return (adf)ResourceLoader2.GetContext().bxs(ResourceLoader2.GetResourceStream(), "/1iLE-n3q%", null);
    }

    internal bool ValidateStream(Stream stream)
    {
        // Unboxing to bool throws if the context returns null or a value that is not a bool; the
        // same holds for the other bool-returning members.
        return (bool)ResourceLoader2.GetContext().bxs(ResourceLoader2.GetResourceStream(), "/1iIo-n3Rp", new object[] { this, stream });
    }

    internal static string ResolveResourcePath(string path)
    {
        return (string)ResourceLoader2.GetContext().bxs(ResourceLoader2.GetResourceStream(), "/1iJL-n-Aj", new object[] { path });
    }

    internal static bool MatchResourceNames(string first, string second)
    {
        return (bool)ResourceLoader2.GetContext().bxs(ResourceLoader2.GetResourceStream(), "/1iIa-n-8g", new object[] { first, second });
    }

    internal static bool VerifyResourceName(string first, string second, string third)
    {
        return (bool)ResourceLoader2.GetContext().bxs(ResourceLoader2.GetResourceStream(), "/1iJ2-n.8.", new object[] { first, second, third });
    }

    internal static bool VerifyResourceHash(byte[] input, byte[] calculatedDigest, string id)
    {
        // Both byte arrays are passed as given, together with the id, and the comparison is done
        // by the context.
        return (bool)ResourceLoader2.GetContext().bxs(ResourceLoader2.GetResourceStream(), "/1iL2-n,NR", new object[] { input, calculatedDigest, id });
    }

    private static Stream OpenResourceStream(string name, Assembly assembly, bool flag)
    {
        return (Stream)ResourceLoader2.GetContext().bxs(ResourceLoader2.GetResourceStream(), "/1iKu-n,-G", new object[] { name, assembly, flag });
    }

    private static string GetResourceName(string name, Assembly assembly)
    {
        return (string)ResourceLoader2.GetContext().bxs(ResourceLoader2.GetResourceStream(), "/1iJ.-n,9K", new object[] { name, assembly });
    }

    private static string GetAssemblyKey(Assembly assembly)
    {
        return (string)ResourceLoader2.GetContext().bxs(ResourceLoader2.GetResourceStream(), "/1iL2-n-_u", new object[] { assembly });
    }

    private static Stream GetAssemblyResource(Assembly assembly, string name)
    {
        return (Stream)ResourceLoader2.GetContext().bxs(ResourceLoader2.GetResourceStream(), "/1iI_-n-;i", new object[] { assembly, name });
    }

    private static Stream OpenPath(string path)
    {
        return (Stream)ResourceLoader2.GetContext().bxs(ResourceLoader2.GetResourceStream(), "/1iL5-n-Jn", new object[] { path });
    }

    internal static KeySet<string> LoadStringTable(string first, string second)
    {
        return (KeySet<string>)ResourceLoader2.GetContext().bxs(ResourceLoader2.GetResourceStream(), "/1iIj-n,WV", new object[] { first, second });
    }

    private static XmlNodeList SelectNodes(string xml)
    {
        return (XmlNodeList)ResourceLoader2.GetContext().bxs(ResourceLoader2.GetResourceStream(), "/1iK_-n-2f", new object[] { xml });
    }

    internal static bool IsResourcePresent(string name)
    {
        return (bool)ResourceLoader2.GetContext().bxs(ResourceLoader2.GetResourceStream(), "/1iJa-n0'b", new object[] { name });
    }

    private static EmbeddedResources GetInstance()
    {
        // Returns the shared object stored by SetInstance, or null if none has been stored.
        return instance;
    }

    internal static void SetInstance(EmbeddedResources value)
    {
        instance = value;
    }
}
