using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

/// <summary>
/// Nearly every member packs its arguments into an object array and hands them, with a key string,
/// to the helper and stream from AssemblyHost. Results are cast, so an unexpected result type
/// throws InvalidCastException.
/// </summary>
internal sealed class ResourceLoader2
{
    private bool loaded;
    internal static bool IsVerbose;
    internal static readonly Dictionary<string, Page2> Registry;
    internal string[] Names;
    internal string Label;
    internal DateTime CreatedAt;
    internal DateTime ModifiedAt;
    internal PageInfo3 Info;
    internal List<Page2> Items;
    private static ResourceLoader2 current;
    internal static TextList<string> Texts;
    internal static TextList<string> FallbackTexts;
    internal static readonly ResourceLoader2.TextEntry[] Entries;

    public ResourceLoader2()
    {
        // Items is filled through the helper during construction, before any other instance member
        // can run.
        LoadItems(ref Items);
    }

    /// <summary>
    /// Runs once, before any static or instance member is used. If the helper throws here, the
    /// runtime wraps it in TypeInitializationException and the type stays unusable for the rest of
    /// the app domain.
    /// </summary>
    static ResourceLoader2()
    {
        InvocationHelper helper = AssemblyHost.fzfh();
        Stream stream = AssemblyHost.fzff();
        helper.acmn(stream, "*?Z[V+<_pr", null);
    }

    internal void Report(string name, Assembly assembly, bool verbose)
    {
        // Instance members pass this first in the array so the helper acts on this loader.
        object[] args = new object[] { this, name, assembly, verbose };
        InvocationHelper helper = AssemblyHost.fzfh();
        Stream stream = AssemblyHost.fzff();
        helper.acmn(stream, "XWSr<+<_pq", args);
    }

    internal void ReportAssembly(string name, Assembly assembly)
    {
        object[] args = new object[] { this, name, assembly };
        InvocationHelper helper = AssemblyHost.fzfh();
        Stream stream = AssemblyHost.fzff();
        helper.acmn(stream, "bTJ5[+<_pq", args);
    }

    internal static void WriteLog()
    {
        InvocationHelper helper = AssemblyHost.fzfh();
        Stream stream = AssemblyHost.fzff();
        helper.acmn(stream, "'-JVL+<_pq", null);
    }

    private static Stream OpenStream(string name, Assembly assembly)
    {
        object[] args = new object[] { name, assembly };
        return (Stream)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "c6+G]+<_rD", args);
    }

    internal void ReportStream(Stream source)
    {
        object[] args = new object[] { this, source };
        InvocationHelper helper = AssemblyHost.fzfh();
        Stream stream = AssemblyHost.fzff();
        helper.acmn(stream, "4!5jt+<_rA", args);
    }

    internal static PageInfo3 LoadInfo()
    {
        return (PageInfo3)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), ">p(IA+<_s&", null);
    }

    internal static PageInfo3 LoadDefaultInfo()
    {
        return (PageInfo3)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "fd.sm+<_pT", null);
    }

    internal static PageInfo3 LoadInfoFor(Page2 page)
    {
        object[] args = new object[] { page };
        return (PageInfo3)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "YU(VD+<_pY", args);
    }

    internal bool TryLoad(Stream source)
    {
        object[] args = new object[] { this, source };
        // The result is unboxed to bool, so a null result throws NullReferenceException.
        return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "e0QFh+<_p0", args);
    }

    internal static string Resolve(string name)
    {
        object[] args = new object[] { name };
        return (string)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "MBsSs+<_p?", args);
    }

    internal static bool IsSameText(string first, string second)
    {
        object[] args = new object[] { first, second };
        return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "8gPf3+<_pF", args);
    }

    internal static bool IsSameTextWith(string first, string second, Profile profile)
    {
        object[] args = new object[] { first, second, profile };
        return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "a<`/\\+<_pK", args);
    }

    internal static bool IsSameBytes(byte[] first, byte[] second, string name)
    {
        object[] args = new object[] { first, second, name };
        return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "3[H+#+<_qB", args);
    }

    private static Stream OpenStreamFrom(string name, Assembly assembly, bool verbose)
    {
        object[] args = new object[] { name, assembly, verbose };
        return (Stream)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "=sYLC+<_qT", args);
    }

    private static string GetResourceName(string name, Assembly assembly)
    {
        object[] args = new object[] { name, assembly };
        return (string)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "r?Wd<+<_qY", args);
    }

    private static string GetAssemblyName(Assembly assembly)
    {
        object[] args = new object[] { assembly };
        return (string)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "C*b2S+<_qX", args);
    }

    private static Stream OpenManifestStream(Assembly assembly, string name)
    {
        object[] args = new object[] { assembly, name };
        return (Stream)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "^*P*R+<_qX", args);
    }

    private static Stream OpenNamedStream(string name)
    {
        object[] args = new object[] { name };
        return (Stream)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "6R=',+<_qW", args);
    }

    internal static TextList<string> LoadTexts(string name, Profile profile)
    {
        object[] args = new object[] { name, profile };
        return (TextList<string>)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "$RI,I+<_pr", args);
    }

    private static XmlNodeList SelectNodes(string name)
    {
        object[] args = new object[] { name };
        return (XmlNodeList)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "lm3u++<_q&", args);
    }

    internal static Profile LoadProfile(string name)
    {
        object[] args = new object[] { name };
        return (Profile)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "A0iQM+<_q*", args);
    }

    private static bool IsKnown(string name)
    {
        object[] args = new object[] { name };
        return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "+seQ`+<_q.", args);
    }

    private static bool IsValid(string name)
    {
        object[] args = new object[] { name };
        return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "S0]L0+<_q5", args);
    }

    private static ResourceLoader2 GetCurrent()
    {
        // A plain static with no locking. SetCurrent replaces it for every caller at once.
        return current;
    }

    internal static void SetCurrent(ResourceLoader2 loader)
    {
        current = loader;
    }

    private static void LoadItems(ref List<Page2> items)
    {
        // A ref parameter cannot go into the array itself. The list travels in args[0], and the
        // helper may replace it there.
        object[] args = new object[1];
        args[0] = items;
        InvocationHelper helper = AssemblyHost.fzfh();
        Stream stream = AssemblyHost.fzff();
        try
        {
            helper.acmn(stream, "Q67M%+<_qV", args);
        }
        finally
        {
            // Runs even when the helper throws, so a list the helper stored before failing still
            // reaches the caller.
            items = (List<Page2>)args[0];
        }
    }

    /// <summary>
    /// Immutable key and value pair. The default instance has both fields null.
    /// </summary>
    internal struct TextEntry
    {
        internal readonly string Key;
        internal readonly string Value;

        internal TextEntry(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}
