/*
 * Forwards each operation to the engine from ScriptHost3.GetEngine(), passing
 * ScriptHost3.GetResourceStream(), a fixed routine identifier and the arguments packed into an
 * object array, so what each call does is decided by those routines rather than by this class.
 * acfq serves calls with no result, and acmn serves those whose result is cast to the declared
 * return type. Instance methods put this first in the array, while static ones pass only their
 * parameters, or null when they have none. The state kept here is plain fields plus one shared
 * instance behind GetInstance and SetInstance.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Xml;

internal sealed class LicenseManager2
{
    private bool isValid;
    internal static bool IsInitialized;
    internal static readonly Dictionary<string, CachedHandler> EntriesByName;
    internal string[] fileNames;
    internal string sourcePath;
    internal DateTime createdAt;
    internal DateTime expiresAt;
    internal EnvironmentKind licenseData;
    private DraneZo.LicenseInfo licenseInfo;
    private static LicenseManager2 instance;
    internal static NameList<string> PendingNames;
    internal static NameList<string> LoadedNames;
    internal static readonly StringPair[] NameEntries;

    /// <summary>
    /// Runs a setup routine with no arguments. The runtime executes it once, before any static
    /// member of the class is touched or an instance is created, so every other call here comes
    /// after it.
    /// </summary>
    static LicenseManager2()
    {
        ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), ".E'-@`Pfe4", null);
    }

    /// <summary>
    /// Immutable name and value pair whose fields are set only by the constructor.
    /// </summary>
    internal struct StringPair
    {
        internal readonly string Name;
        internal readonly string Value;

        internal StringPair(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    internal void DispatchAssemblyEvent(string name, Assembly assembly, bool flag)
    {
        // The array is positional, so the routine receives this, the name, the assembly and the
        // flag in exactly this order, and reordering it changes what each slot means.
        object[] args = new object[] { this, name, assembly, flag };
        ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), "]u7h*`Pfe1", args);
    }

    internal void DispatchAssemblyNameEvent(string name, Assembly assembly)
    {
        object[] args = new object[] { this, name, assembly };
        ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), "m_QfX`Pfg)", args);
    }

    internal static void RunStartupCheck()
    {
        ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), "r5?Li`Pfe1", null);
    }

    private static Stream OpenResourceStream(string name, Assembly assembly)
    {
        object[] args = new object[] { name, assembly };
        // With a direct cast, a result of another type throws InvalidCastException, while a null
        // result comes back as a null Stream.
        return (Stream)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "%Dfs!`Pff?", args);
    }

    internal void DispatchStreamEvent(Stream stream)
    {
        object[] args = new object[] { this, stream };
        ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), "^qmq*`Pff>", args);
    }

    internal static EnvironmentKind LoadLicenseData()
    {
        // Casting from object to EnvironmentKind is the only conversion done here, and
        // LoadFallbackLicenseData below follows the same pattern with a different routine
        // identifier.
        return (EnvironmentKind)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "r5$:f`PfeK", null);
    }

    internal static EnvironmentKind LoadFallbackLicenseData()
    {
        return (EnvironmentKind)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "CVdp*`PfeH", null);
    }

    internal bool ValidateLicenseStream(Stream stream)
    {
        object[] args = new object[] { this, stream };
        // Unboxing to bool means a null result throws instead of reading as false, and any
        // non-bool result throws InvalidCastException.
        return (bool)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "f\"o8@`PfeF", args);
    }

    internal static string ResolveValue(string value)
    {
        object[] args = new object[] { value };
        // A null result passes through the string cast unchanged, so callers can receive null.
        return (string)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "Mo*BK`Pfg;", args);
    }

    internal static bool MatchesKey(string key, string value)
    {
        object[] args = new object[] { key, value };
        return (bool)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "bJM06`Pfg8", args);
    }

    internal static bool MatchesKeyWithOptions(string key, string value, ParseOptions options)
    {
        object[] args = new object[] { key, value, options };
        // Works like MatchesKey, with a ParseOptions value appended as the third argument.
        return (bool)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "R_ltZ`Pfg?", args);
    }

    internal static bool VerifySignature(byte[] data, byte[] signature, string key)
    {
        object[] args = new object[] { data, signature, key };
        return (bool)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "TYeU``PfgR", args);
    }

    private static Stream OpenLicenseStream(string name, Assembly assembly, bool embeddedOnly)
    {
        object[] args = new object[] { name, assembly, embeddedOnly };
        // The embeddedOnly flag is passed through unchanged as the third element of the argument
        // array.
        return (Stream)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "fYYPC`PfgX", args);
    }

    private static string GetLicensePath(string name, Assembly assembly)
    {
        object[] args = new object[] { name, assembly };
        return (string)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "[DKhu`PfgW", args);
    }

    private static string GetDataFolder(Assembly assembly)
    {
        object[] args = new object[] { assembly };
        return (string)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), ".)Nm=`PfgW", args);
    }

    private static Stream GetManifestStream(Assembly assembly, string name)
    {
        object[] args = new object[] { assembly, name };
        return (Stream)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "oYSM_`PfgT", args);
    }

    private static Stream FindLicenseFile(string name)
    {
        object[] args = new object[] { name };
        return (Stream)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "_ns=.`PfgU", args);
    }

    internal static NameList<string> ParseNameList(string text, ParseOptions options)
    {
        object[] args = new object[] { text, options };
        return (NameList<string>)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "a25a2`Pfgb", args);
    }

    private static XmlNodeList LoadNodes(string text)
    {
        object[] args = new object[] { text };
        return (XmlNodeList)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "o\"r;]`Pfge", args);
    }

    internal static ParseOptions ParseConfig(string text)
    {
        object[] args = new object[] { text };
        return (ParseOptions)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "%Dp$\"`Pfge", args);
    }

    private static bool ContainsEntry(string name)
    {
        object[] args = new object[] { name };
        return (bool)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "&]2H&`Pfgs", args);
    }

    internal DraneZo.LicenseInfo GetLicenseInfo()
    {
        return licenseInfo;
    }

    /// <summary>
    /// Stores the value as given, null included, without any validation.
    /// </summary>
    internal void SetLicenseInfo(DraneZo.LicenseInfo info)
    {
        licenseInfo = info;
    }

    internal static LicenseManager2 GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Replaces the shared instance returned by GetInstance, and passing null clears it.
    /// </summary>
    internal static void SetInstance(LicenseManager2 value)
    {
        instance = value;
    }
}
