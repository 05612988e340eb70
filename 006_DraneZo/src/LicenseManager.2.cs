/*
 * Hands its licensing work to an invoker. Each method except the four accessors and ResourcePair's
 * constructor packs its parameters into an object array, with instance methods putting this first.
 * It passes that array, the stream from EmbeddedResources.GetResourceStream and its own string key
 * to the invoker. Run is used where nothing is returned, and Evaluate where a value is, with that
 * value cast to the declared return type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class LicenseManager {
    private bool applied;

    internal static bool isEvaluated;

    internal static readonly Dictionary<string, CacheEntry> cacheEntries;

    internal string[] paths;

    internal string directory;

    internal DateTime startTime;

    internal DateTime expiryTime;

    internal LicenseStatus document;

    private DraneZo.LicenseInfo licenseInfo;

    private static LicenseManager current;

    internal static ResourceList2<string> pendingResources;

    internal static ResourceList2<string> loadedResources;

    internal static readonly ResourcePair[] namePairs;

    /// <summary>
    /// Runs once, before the first instance is created or any static member is used, and passes no
    /// arguments.
    /// </summary>
    static LicenseManager() {
        EmbeddedResources.GetInvoker().Run(EmbeddedResources.GetResourceStream(), "d7mD38OuL#", null);
    }

    /// <summary>
    /// The overload with the flag and the one without it use different keys, so they are separate
    /// entries rather than one entry with a default.
    /// </summary>
    internal void ApplyLicense(string licenseName, Assembly assembly, bool flag) {
        object[] arguments = new object[] { this, licenseName, assembly, flag };
        EmbeddedResources.GetInvoker().Run(EmbeddedResources.GetResourceStream(), "%S]_o8OuL(", arguments);
    }

    internal void ApplyLicense(string licenseName, Assembly assembly) {
        object[] arguments = new object[] { this, licenseName, assembly };
        EmbeddedResources.GetInvoker().Run(EmbeddedResources.GetResourceStream(), "[nTXn8OuKp", arguments);
    }

    /// <summary>
    /// Static and argument-free, so only null is passed as the argument array.
    /// </summary>
    internal static void LoadDefaults() {
        EmbeddedResources.GetInvoker().Run(EmbeddedResources.GetResourceStream(), "]M20s8OuL'", null);
    }

    /// <summary>
    /// This overload and the one taking a flag each have their own key, and both return whatever
    /// stream Evaluate produces.
    /// </summary>
    private static Stream FindLicenseStream(string licenseName, Assembly assembly) {
        object[] arguments = new object[] { licenseName, assembly };
        return (Stream)EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "dnNV58OuK:", arguments);
    }

    /// <summary>
    /// The stream object itself goes into slot 1 after this.
    /// </summary>
    internal void ApplyLicenseStream(Stream stream) {
        object[] arguments = new object[] { this, stream };
        EmbeddedResources.GetInvoker().Run(EmbeddedResources.GetResourceStream(), "SkW!U8OuK0", arguments);
    }

    /// <summary>
    /// The result is cast to LicenseStatus, so a returned object of another type throws
    /// InvalidCastException here.
    /// </summary>
    internal static LicenseStatus LoadDefaultDocument() {
        return (LicenseStatus)EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "&5>qq8OuMO", null);
    }

    internal static LicenseStatus LoadFallbackDocument() {
        return (LicenseStatus)EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "LJ:Q>8OuML", null);
    }

    /// <summary>
    /// Evaluate's result is unboxed to bool, so a null or non-bool result throws rather than
    /// reading as false.
    /// </summary>
    internal bool ValidateStream(Stream stream) {
        object[] arguments = new object[] { this, stream };
        return (bool)EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "H;.118OuMR", arguments);
    }

    /// <summary>
    /// The path is passed on unchanged, null included, because this wrapper makes no checks of its
    /// own.
    /// </summary>
    internal static string ResolvePath(string path) {
        object[] arguments = new object[] { path };
        return (string)EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "-V[B38OuL6", arguments);
    }

    /// <summary>
    /// The overload that also takes LicenseData is a separate entry with its own key, not this one
    /// plus extra data.
    /// </summary>
    internal static bool CompareNames(string first, string second) {
        object[] arguments = new object[] { first, second };
        return (bool)EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "B2)/s8OuL+", arguments);
    }

    internal static bool CompareNames(string first, string second, LicenseData data) {
        object[] arguments = new object[] { first, second, data };
        return (bool)EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "2GHtB8OuLB", arguments);
    }

    /// <summary>
    /// The data, signature and key go in that order into slots 0 to 2 of the argument array.
    /// </summary>
    internal static bool VerifySignature(byte[] data, byte[] signature, string key) {
        object[] arguments = new object[] { data, signature, key };
        return (bool)EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "bY:l.8OuL=", arguments);
    }

    private static Stream FindLicenseStream(string licenseName, Assembly assembly, bool flag) {
        object[] arguments = new object[] { licenseName, assembly, flag };
        return (Stream)EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "FA5P+8OuLK", arguments);
    }

    private static string FindResourceName(string licenseName, Assembly assembly) {
        object[] arguments = new object[] { licenseName, assembly };
        return (string)EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "fhG7;8OuLJ", arguments);
    }

    private static string GetAssemblyLocation(Assembly assembly) {
        object[] arguments = new object[] { assembly };
        return (string)EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "6qpHP8OuLO", arguments);
    }

    private static Stream GetManifestStream(Assembly assembly, string resourceName) {
        object[] arguments = new object[] { assembly, resourceName };
        return (Stream)EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "(eme$8OuLO", arguments);
    }

    private static Stream OpenLicenseFile(string path) {
        object[] arguments = new object[] { path };
        return (Stream)EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "DbX#&8OuLP", arguments);
    }

    /// <summary>
    /// The result is cast to ResourceList2&lt;string&gt;, the same type as pendingResources and
    /// loadedResources.
    /// </summary>
    internal static ResourceList2<string> LoadStringResources(string name, LicenseData data) {
        object[] arguments = new object[] { name, data };
        return (ResourceList2<string>)EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "CJ@T\"8OuLM", arguments);
    }

    private static XmlNodeList SelectLicenseNodes(string xml) {
        object[] arguments = new object[] { xml };
        return (XmlNodeList)EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "geCR>8OuL`", arguments);
    }

    /// <summary>
    /// Takes the raw XML text as a string and returns LicenseData, the type the CompareNames and
    /// LoadStringResources overloads accept.
    /// </summary>
    internal static LicenseData ParseLicense(string xml) {
        object[] arguments = new object[] { xml };
        return (LicenseData)EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "!_lHc8OuL^", arguments);
    }

    private static bool IsKnownName(string name) {
        object[] arguments = new object[] { name };
        return (bool)EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "*_oL+8OuKI", arguments);
    }

    /// <summary>
    /// Plain accessors for a per-instance field, with no invoker call.
    /// </summary>
    internal DraneZo.LicenseInfo GetLicenseInfo() {
        return licenseInfo;
    }

    internal void SetLicenseInfo(DraneZo.LicenseInfo info) {
        licenseInfo = info;
    }

    /// <summary>
    /// current is one static slot shared by every caller: SetCurrent overwrites it and GetCurrent
    /// returns whatever was last stored.
    /// </summary>
    internal static LicenseManager GetCurrent() {
        return current;
    }

    internal static void SetCurrent(LicenseManager manager) {
        current = manager;
    }

    /// <summary>
    /// Immutable key and value pair, the element type of namePairs.
    /// </summary>
    internal struct ResourcePair {
        internal readonly string Key;

        internal readonly string Value;

        internal ResourcePair(string key, string value) {
            Key = key;
            Value = value;
        }
    }
}
