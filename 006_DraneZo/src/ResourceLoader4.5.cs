/*
 * Holds loader state and a set of entry points, each of which forwards its arguments to a shared
 * invoker rather than doing the work inline. Every method obtains the invoker and a resource
 * stream from ResourceLoader3 and passes them a fixed key string plus an argument array. Methods
 * that return nothing call Invoke, and those with a result call Evaluate and cast the returned
 * object to their declared type. A single process-wide instance is kept in a static field that
 * callers set and read explicitly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceLoader4
{
    private bool m_bIsInitialized;

    internal static bool skipVerification;

    internal static readonly Dictionary<string, DocumentOption> registry;

    internal string[] names;

    internal string location;

    internal DateTime loadedAt;

    internal DateTime expiresAt;

    internal LoaderContext context;

    private static ResourceLoader4 g_FiltersInstance;

    internal static ItemList<string> loadedKeys;

    internal static ItemList<string> loadedValues;

    private static ItemList<string> pendingKeys;

    internal static readonly Mapping[] entries;

    /// <summary>
    /// Immutable key/value pair; both fields are fixed once the constructor returns.
    /// </summary>
    internal struct Mapping
    {
        internal Mapping(string key, string value)
        {
            Key = key;
            Value = value;
        }

        internal readonly string Key;

        internal readonly string Value;
    }

    static ResourceLoader4()
    {
        // Runs once, before the first static member access or instance creation, with no
        // arguments, so any static setup done by the invoked routine precedes every other call
        // here.
        NativeInvoker invoker = ResourceLoader3.GetInvoker();
        Stream stream = ResourceLoader3.OpenResourceStream();
        invoker.Invoke(stream, "Z@@7MH@'n&", null);
    }

    internal void Initialize(string remoteConfigFilterString, Assembly assembly, bool valuesInAttributes)
    {
        // Instance overloads put this first in the array so the invoked routine can work on this
        // object's fields; the argument order must match what the key expects.
        object[] args = { this, remoteConfigFilterString, assembly, valuesInAttributes };
        NativeInvoker invoker = ResourceLoader3.GetInvoker();
        Stream stream = ResourceLoader3.OpenResourceStream();
        invoker.Invoke(stream, "DL[%^H@'mr", args);
    }

    internal void Initialize(string remoteConfigFilterString, Assembly assembly)
    {
        // Same as the three-argument overload but without the valuesInAttributes flag, and under a
        // different key.
        object[] args = { this, remoteConfigFilterString, assembly };
        NativeInvoker invoker = ResourceLoader3.GetInvoker();
        Stream stream = ResourceLoader3.OpenResourceStream();
        invoker.Invoke(stream, "]RP<WH@'ms", args);
    }

    internal static void Prepare()
    {
        NativeInvoker invoker = ResourceLoader3.GetInvoker();
        Stream stream = ResourceLoader3.OpenResourceStream();
        invoker.Invoke(stream, "^jg`[H@'mo", null);
    }

    private static Stream OpenStream(string name, Assembly assembly)
    {
        object[] args = { name, assembly };
        // Evaluate is used instead of Invoke because a value is needed; the cast throws
        // InvalidCastException if the result is not a Stream, while a null result passes through
        // as null.
        return (Stream)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "r-j$AH@'m/", args);
    }

    internal void Initialize(Stream stream)
    {
        object[] args = { this, stream };
        NativeInvoker invoker = ResourceLoader3.GetInvoker();
        Stream resourceStream = ResourceLoader3.OpenResourceStream();
        invoker.Invoke(resourceStream, "aaSVcH@'m1", args);
    }

    /// <summary>
    /// Static, so no instance is passed; each call asks the invoker afresh rather than reading the
    /// context field.
    /// </summary>
    internal static LoaderContext GetSettings()
    {
        return (LoaderContext)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "!IfEEH@'lO", null);
    }

    internal static LoaderContext GetOptions()
    {
        return (LoaderContext)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "P(%e,H@'lN", null);
    }

    internal bool Validate(Stream stream)
    {
        object[] args = { this, stream };
        // Unboxing to bool throws if Evaluate returns null or a non-bool object, so the invoked
        // routine must always yield a bool here.
        return (bool)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "-[pGkH@'lP", args);
    }

    internal static string Resolve(string value)
    {
        object[] args = { value };
        return (string)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "14FV!H@'o4", args);
    }

    internal static bool Compare(string first, string second)
    {
        object[] args = { first, second };
        return (bool)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "EdiCaH@'o3", args);
    }

    internal static bool Matches(string first, string second, EntryKind kind)
    {
        object[] args = { first, second, kind };
        return (bool)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "_1$c[H@'o0", args);
    }

    /// <summary>
    /// The byte arrays are handed over as they are; the call's outcome is whatever bool the invoked
    /// routine returns.
    /// </summary>
    internal static bool VerifySignature(byte[] data, byte[] signature, string key)
    {
        object[] args = { data, signature, key };
        return (bool)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), ">CLsJH@'nq", args);
    }

    private static Stream ReadStreamFromResourcesRelectionIndependent(
        string remoteConfigFilterString, Assembly assembly, bool clarifyLibrary)
    {
        object[] args = { remoteConfigFilterString, assembly, clarifyLibrary };
        return (Stream)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "UOIT=H@'nh", args);
    }

    private static string ReadStringFromResourcesRelectionIndependent(string remoteConfigFilterString, Assembly assembly)
    {
        object[] args = { remoteConfigFilterString, assembly };
        return (string)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "7Xf`5H@'nl", args);
    }

    private static string FindCustomResourceName(Assembly assembly)
    {
        object[] args = { assembly };
        return (string)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "dsc[mH@'nl", args);
    }

    private static Stream OpenManifestStream(Assembly assembly, string name)
    {
        object[] args = { assembly, name };
        return (Stream)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "LOOW!H@'nl", args);
    }

    private static Stream ReadStreamFromResources(string strResName)
    {
        object[] args = { strResName };
        return (Stream)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "\\:/gRH@'no", args);
    }

    /// <summary>
    /// The second argument is boxed as an EntryKind inside the object array, so the invoked routine
    /// receives it as an object.
    /// </summary>
    internal static ItemList<string> LoadList(string name, EntryKind kind)
    {
        object[] args = { name, kind };
        return (ItemList<string>)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "[!mCNH@'nn", args);
    }

    private static XmlNodeList GetNodesBy(string strFilter)
    {
        object[] args = { strFilter };
        return (XmlNodeList)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "k'h]+H@'n^", args);
    }

    /// <summary>
    /// Casting the object back to EntryKind requires the result to be a boxed EntryKind value.
    /// </summary>
    internal static EntryKind LoadEntry(string name)
    {
        object[] args = { name };
        return (EntryKind)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), ".XlbnH@'nP", args);
    }

    private static bool ExistFilterFile(string remoteConfigFilterFile)
    {
        object[] args = { remoteConfigFilterFile };
        return (bool)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "R!sF2H@'nR", args);
    }

    private static bool ExistFilterString(string remoteConfigFilterFile)
    {
        object[] args = { remoteConfigFilterFile };
        return (bool)ResourceLoader3.GetInvoker().Evaluate(ResourceLoader3.OpenResourceStream(), "k'h]+H@'nT", args);
    }

    /// <summary>
    /// Returns whatever SetInstance last stored, or null if it was never called.
    /// </summary>
    internal static ResourceLoader4 GetInstance()
    {
        return g_FiltersInstance;
    }

    /// <summary>
    /// Plain assignment with no locking or null check; a later call replaces the earlier instance
    /// for every reader.
    /// </summary>
    internal static void SetInstance(ResourceLoader4 instance)
    {
        g_FiltersInstance = instance;
    }
}
