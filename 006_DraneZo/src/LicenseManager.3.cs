/*
 * Holds license state: keys, a version, a start and end time, settings, a license record, and one
 * process-wide current instance. Nearly every operation is forwarded to AssemblyHost, including
 * loading by name, assembly or stream, validating, resolving and matching names or bytes, opening
 * resources and reading XML nodes. Each forwarding method passes a fixed string key plus its
 * arguments boxed in an object array, with the instance first for instance methods. It then casts
 * the returned object to the declared type. Only the license and current-instance accessors run
 * locally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class LicenseManager
{
    private bool isLoaded;

    /// <summary>
    /// Starts false; no code in this class assigns it.
    /// </summary>
    internal static bool Initialized = false;
    internal static readonly Dictionary<string, CacheEntry> Cache;
    internal string[] Keys;
    internal string Version;
    internal DateTime StartTime;
    internal DateTime EndTime;
    internal LicenseSettings Settings;
    private DraneZo.LicenseInfo license;
    private static LicenseManager current;

    /// <summary>
    /// Immutable name/value pair whose two fields are set only by its constructor.
    /// </summary>
    internal struct ResourceEntry
    {
        internal readonly string Name;

        internal readonly string Value;

        internal ResourceEntry(string a, string b)
        {
            this.Name = a;
            this.Value = b;
        }
    }

    internal static StringList<string> PendingNames;

    internal static StringList<string> ResolvedNames;

    internal static readonly ResourceEntry[] Entries;

    /// <summary>
    /// Runs once before the type is first used; if the forwarded call throws, later uses of
    /// LicenseManager fail with TypeInitializationException.
    /// </summary>
    static LicenseManager()
    {
        AssemblyHost.fzfh().acmn(AssemblyHost.fzff(), "lR!r++<_q!", null);
    }

    internal void Load(string a, Assembly b, bool c)
    {
        // The array order (this, name, assembly, flag) is exactly what AssemblyHost receives, so
        // reordering it changes what the target sees.
        AssemblyHost.fzfh().acmn(AssemblyHost.fzff(), ";C3_<+<_q$", new object[] { this, a, b, c });
    }

    internal void Load(string a, Assembly b)
    {
        AssemblyHost.fzfh().acmn(AssemblyHost.fzff(), "nKoS1+<_q$", new object[] { this, a, b });
    }

    internal static void Bootstrap()
    {
        AssemblyHost.fzfh().acmn(AssemblyHost.fzff(), "!%'$?+<_q$", null);
    }

    private static Stream OpenStream(string a, Assembly b)
    {
        // A result of another type throws InvalidCastException, while a null result comes back as
        // null.
        return (Stream)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "MC'Yt+<_q_", new object[] { a, b });
    }

    internal void Load(Stream a)
    {
        AssemblyHost.fzfh().acmn(AssemblyHost.fzff(), "a!N,\\+<_qe", new object[] { this, a });
    }

    internal static LicenseSettings LoadSettings()
    {
        return (LicenseSettings)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "4!l:%+<_rG", null);
    }

    internal static LicenseSettings LoadDefaults()
    {
        return (LicenseSettings)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "W$Wi=+<_rF", null);
    }

    internal bool Validate(Stream a)
    {
        // Unboxing to bool means a null result throws NullReferenceException instead of yielding
        // false.
        return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "h'OHr+<_rE", new object[] { this, a });
    }

    internal static string Resolve(string a)
    {
        return (string)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "#UUlG+<_rY", new object[] { a });
    }

    internal static bool Matches(string a, string b)
    {
        return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "a<i5]+<_rY", new object[] { a, b });
    }

    internal static bool MatchesWithKey(string a, string b, ResourceKey c)
    {
        // Same unboxing rule as Validate: the target must return a boxed bool, never null.
        return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), ")'L=S+<_pO", new object[] { a, b, c });
    }

    internal static bool MatchesBytes(byte[] a, byte[] b, string c)
    {
        return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "B-ATL+<_p\\", new object[] { a, b, c });
    }

    private static Stream OpenStream(string a, Assembly b, bool c)
    {
        return (Stream)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "h]X<o+<_pc", new object[] { a, b, c });
    }

    private static string GetResourceName(string a, Assembly b)
    {
        return (string)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "EZlbW+<_pg", new object[] { a, b });
    }

    private static string GetAssemblyKey(Assembly a)
    {
        return (string)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "mia#*+<_pg", new object[] { a });
    }

    private static Stream OpenResource(Assembly a, string b)
    {
        return (Stream)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "1Ee(m+<_pn", new object[] { a, b });
    }

    private static Stream OpenPath(string a)
    {
        return (Stream)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "^`b$P+<_pn", new object[] { a });
    }

    internal static StringList<string> GetNames(string a, ResourceKey b)
    {
        return (StringList<string>)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "bTS;\\+<_pm", new object[] { a, b });
    }

    private static XmlNodeList GetNodes(string a)
    {
        return (XmlNodeList)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "0Hhbj+<_p=", new object[] { a });
    }

    internal static ResourceKey LoadNode(string a)
    {
        return (ResourceKey)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "M'42n+<_p=", new object[] { a });
    }

    private static bool CheckName(string a)
    {
        return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "Pp%J%+<_p;", new object[] { a });
    }

    internal DraneZo.LicenseInfo GetLicense()
    {
        return this.license;
    }

    internal void SetLicense(DraneZo.LicenseInfo a)
    {
        this.license = a;
    }

    /// <summary>
    /// The static field is shared by every caller, and these accessors do no locking.
    /// </summary>
    internal static LicenseManager GetCurrent()
    {
        return current;
    }

    internal static void SetCurrent(LicenseManager a)
    {
        current = a;
    }
}
