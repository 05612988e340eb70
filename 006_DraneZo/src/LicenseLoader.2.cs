/*
 * Almost every method hands its work to EmbeddedResourceLoader.GetInstance(). Calls with no result
 * go through acoj and calls that return a value go through acrm, each given the resource stream, a
 * fixed key string and an argument array, with the result cast to the method's declared return
 * type. Instance methods pass this as the first argument. Only the license accessors, the instance
 * accessors and ResourceEntry contain logic of their own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class LicenseLoader {
    private bool applied = false;

    internal static bool IsLoaded;
    internal static readonly System.Collections.Generic.Dictionary<string, DocumentLoadMode> Registry;

    internal string[] Paths;

    internal string BasePath;
    internal System.DateTime CreatedAt;
    internal System.DateTime ExpiresAt;
    internal DocumentOptions Options;

    private DraneZo.LicenseInfo license;
    private static LicenseLoader instance;
    internal static StringList<string> Names;
    internal static StringList<string> Aliases;

    internal static readonly ResourceEntry[] Entries;

    /// <summary>
    /// A static constructor runs once, before any static member is used or an instance is created,
    /// so this keyed call happens before every other method here.
    /// </summary>
    static LicenseLoader() {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "L8CZ>V51#i", null);
    }

    /// <summary>
    /// Arguments are passed as one object array, with the instance first for instance methods, so
    /// the keyed call receives them by their order and count rather than by parameter name.
    /// </summary>
    internal void RegisterAssemblyFlagged(string name, Assembly assembly, bool flag) {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "Dl'5'V51#u", new object[] { this, name, assembly, flag });
    }

    internal void RegisterAssembly(string name, Assembly assembly) {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "N2<;DV51#r", new object[] { this, name, assembly });
    }

    internal static void ApplyDefaultLicense() {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "h5-m@V51#u", null);
    }


    private static Stream OpenResource(string name, Assembly assembly) {
        // The returned object is cast to Stream. A null result passes through the cast, while an
        // object of any other type throws InvalidCastException.
        return (Stream)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "Vkp/_V51$R", new object[] { name, assembly });
    }

    internal void RegisterStream(Stream stream) {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "R\\cdRV51$`", new object[] { this, stream });
    }

    /// <summary>
    /// LoadConfiguration and LoadDefaults differ only in the key they pass. Both take no arguments
    /// and cast the result to DocumentOptions.
    /// </summary>
    internal static DocumentOptions LoadConfiguration() {
        return (DocumentOptions)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "eto.9V51\"B", null);
    }

    internal static DocumentOptions LoadDefaults() {
        return (DocumentOptions)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "7AZcRV51\"?", null);
    }

    internal bool ValidateLicense(Stream stream) {
        // Casting to bool unboxes the result, so a null or non-bool return throws instead of being
        // read as false.
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "n>2nSV51\"=", new object[] { this, stream });
    }

    internal static string ResolveText(string text) {
        return (string)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "-)IB2V51\"L", new object[] { text });
    }

    internal static bool MatchesName(string first, string second) {
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "je\\`HV51!n", new object[] { first, second });
    }

    internal static bool MatchesSpec(string first, string second, FontDescriptor descriptor) {
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "1o6tAV51!u", new object[] { first, second, descriptor });
    }

    /// <summary>
    /// Arrays are reference types, so the keyed call receives the caller's byte arrays themselves
    /// rather than copies.
    /// </summary>
    internal static bool MatchesBytes(byte[] first, byte[] second, String name) {
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "3i/UGV51\"#", new object[] { first, second, name });
    }

    private static Stream OpenResourceFlagged(string name, Assembly assembly, bool flag) {
        return (Stream)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "nti+UV51#$", new object[] { name, assembly, flag });
    }

    private static String ReadResourceName(string name, Assembly assembly) {
        return (String)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "&#H%qV51##", new object[] { name, assembly });
    }

    private static string GetAssemblyName(Assembly assembly) {
        return (String)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "Ju,6:V51\"u", new object[] { assembly });
    }

    private static Stream OpenAssemblyStream(Assembly assembly, String name) {
        return (Stream)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "cD@;1V51\"u", new object[] { assembly, name });
    }

    private static Stream OpenFile(string path) {
        return (Stream)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "SY`*UV51#!", new object[] { path });
    }

    internal static StringList<String> CollectStrings(string text, FontDescriptor descriptor) {
        // The result is cast to StringList<string>, the same list type as Names and Aliases.
        return (StringList<string>)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "iME<DV51\"s", new object[] { text, descriptor });
    }

    private static XmlNodeList SelectNodes(string text) {
        return (XmlNodeList)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "c)%20V51#1", new object[] { text });
    }

    internal static FontDescriptor LoadFont(string name) {
        return (FontDescriptor)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "Unsi\\V51#.", new object[] { name });
    }

    private static bool IsValidName(string name) {
        return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "W268`V51#<", new object[] { name });
    }

    /// <summary>
    /// Key and Value are readonly and set only by the constructor, and a default ResourceEntry has
    /// both set to null.
    /// </summary>
    internal struct ResourceEntry {
        internal readonly string Key;
        internal readonly string Value;

        internal ResourceEntry(string key, string value) {
            this.Key = key;
            this.Value = value;
        }
    }


    /// <summary>
    /// The license is stored per instance, and neither accessor performs any checks.
    /// </summary>
    internal DraneZo.LicenseInfo GetLicense() {
        return this.license;
    }

    internal void SetLicense(DraneZo.LicenseInfo value) {
        this.license = value;
    }

    /// <summary>
    /// Returns the shared static field as it is and never creates an instance.
    /// </summary>
    internal static LicenseLoader GetInstance() {
        return LicenseLoader.instance;
    }

    internal static void SetInstance(LicenseLoader value) {
        LicenseLoader.instance = value;
    }
}
