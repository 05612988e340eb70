/*
 * Holds several small types that work independently of each other. PluginHost reads a list of
 * entries from a file path, an eqc value or a ues source and sorts each entry into Pages, the
 * Pages.aors sub-collection or Index by a type string read from the entry. It also exposes its
 * members to callers by integer id through SetValue, GetValue and InvokeMember. AsciiTextSink
 * gathers one ASCII character per emitted symbol and publishes the text when Finish runs.
 * ResourceLoader5 sends each of its calls, with the arguments packed into an object array, to the
 * invoker that ResourceLoader3 provides, along with a stream and a fixed key string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

internal sealed partial class PluginHost : mvz
{
    internal fbz Handles;
    internal bfo Pages;
    public mjr Index;

    /// <summary>
    /// All setup happens in the static Initialize, with this new instance as its target, so
    /// construction and any later call to Initialize share one path.
    /// </summary>
    public PluginHost(string a, eqc b, ues c) : base((kgh)0)
    {
        Initialize(this, a, b, c);
    }

    /// <summary>
    /// The order matters: Pages must exist before csvc, because moe is built from Pages. LoadPages
    /// reads from d when b and c are both null, so the guard keeps a construction with three nulls
    /// from reaching it, and the collections then stay empty.
    /// </summary>
    protected static void Initialize(PluginHost a, string b, eqc c, ues d)
    {
        mvz.dgsw(a);
        a.Pages = new bfo();
        a.csvc = new moe(a.Pages);
        a.Handles = new fbz();
        a.Index = new mjr();
        if (b != null || (c != null || d != null))
        {
            a.LoadPages(b, c, d);
        }
    }

    public string GetTitle()
    {
        return Pages.__n5f309c6e63276506964fe2ed();
    }

    public string GetFallbackTitle()
    {
        // Uses the same accessor as GetTitle, but on the aors sub-collection, which LoadPages
        // fills with the second kind of entry.
        return Pages.aors.__n5f309c6e63276506964fe2ed();
    }

    public mjr GetIndex()
    {
        return Index;
    }

    /// <summary>
    /// Reads from only one source, chosen in the order a, then b, then c, and ignores the rest.
    /// Each entry goes into one of three targets according to its type string, and an entry whose
    /// string matches none of the three is dropped. The targets are not cleared here, so a second
    /// call works on whatever is already in them.
    /// </summary>
    public void LoadPages(string a, eqc b, ues c)
    {
        string e;
        object entry;
        aadb<object> objects = null;
        if (a != null)
        {
            // A file path takes precedence over the other two sources. The stream is flushed and
            // closed only after gcuw has read the whole list from it.
            var stream = bwj.asff(a, default(Tolerance<bool>));
            aadb<object> arrayList = xyc.gcuw(stream);
            objects = arrayList;
            stream.Flush();
            stream.Close();
        }
        else if (b != null)
        {
            // An eqc value is wrapped in a tqc with default tolerances, so it goes through the
            // same gcuw parser as the file stream.
            objects = xyc.gcuw(new tqc(b, default(Tolerance<int>), default(Tolerance<int>)));
        }
        else
        {
            objects = c.__n9c0c9fffb1a49e8eca6e4a49(false);
        }
        // Walks the linked list by hand. The next pointer is read before the current entry is
        // handled, so handling an entry does not change which node comes next.
        var node = objects.gpsb;
        while (node != null)
        {
            entry = node.ecjo;
            node = node.ecjp;
            object o = entry;
            eqc ic;
            // The type string and the converted value ic both come from the same entry o. The
            // string is read through Interop.apvt under a fixed key and id, then turned into a
            // string by apwo.
            e = Interop.apwo(Interop.apvt(o, StringTable.cpps(-1036701825), 1648581351, true));
            ic = xyc.gcux(o);
            // The == operator on strings compares values, not references, and the first matching
            // branch wins.
            if (e == StringTable.cpps(-1037655865))
            {
                Pages.__n28e826e3d5ab6470da841ee3(ic);
            }
            else if (e == StringTable.cpps(-1037655816))
            {
                Pages.aors.__n28e826e3d5ab6470da841ee3(ic);
            }
            else if (e == StringTable.cpps(-1037655919))
            {
                Index.__n28e826e3d5ab6470da841ee3(ic);
            }
        }
    }

    /// <summary>
    /// Opens the source for a and reads its list with the dgsv flag, then feeds the list to a gzl
    /// writer that wraps tw. Flush runs before the result is taken from tw.
    /// </summary>
    public eqc BuildDocument(eur a)
    {
        var tw = new zou();
        var gb = new gzl(tw);
        ues xv = OpenSource(a);
        gb.__neeb94d2607e1f0e4fb87f5e3(xv.__n9c0c9fffb1a49e8eca6e4a49(dgsv));
        Flush();
        eqc e = tw.__nfd3721b909760d5ec5ecea21();
        return e;
    }

    /// <summary>
    /// Has an empty body. It is called from BuildDocument and through InvokeMember id 1214453688.
    /// </summary>
    public void Flush()
    {
    }

    /// <summary>
    /// b is the member id, and these three ids match the data-member ids in GetValue. The cast
    /// throws InvalidCastException if c has the wrong type. Any other id is passed to the base
    /// class, and the assigned value is returned.
    /// </summary>
    public override object SetValue(string a, int b, object c, bool d)
    {
        switch (b)
        {
        case 366143010:
            Index = (mjr)c;
            return c;
        case 454225691:
            Pages = (bfo)c;
            return c;
        case 918510527:
            Handles = (fbz)c;
            return c;
        }
        return base.SetValue(a, b, c, d);
    }

    /// <summary>
    /// For a data-member id, returns the current value. For a method id, returns a DynamicMember
    /// bound to this object and that same id, and the seven method ids here match the seven cases
    /// in InvokeMember. For example, id 803639430 gives a DynamicMember that InvokeMember later
    /// sends to GetTitle. Id 1248287298 calls GetIndex directly.
    /// </summary>
    public override object GetValue(string a, int b, bool c, bool d, bool e)
    {
        switch (b)
        {
        case 340545364:
            return new DynamicMember(this, StringTable.cpps(-1037655477), 340545364);
        case 366143010:
            return Index;
        case 454225691:
            return Pages;
        case 803639430:
            return new DynamicMember(this, StringTable.cpps(-1037655455), 803639430);
        case 918510527:
            return Handles;
        case 988727819:
            return new DynamicMember(this, StringTable.cpps(-1037655110), 988727819);
        case 1214453688:
            return new DynamicMember(this, StringTable.cpps(-1036514855), 1214453688);
        case 1236534218:
            return new DynamicMember(this, StringTable.cpps(-1036961521), 1236534218);
        case 1238895540:
            return new DynamicMember(this, StringTable.cpps(-1037652638), 1238895540);
        case 1248287298:
            return GetIndex();
        case 1842537900:
            return new DynamicMember(this, StringTable.cpps(-1037655133), 1842537900);
        }
        return base.GetValue(a, b, c, d, e);
    }

    /// <summary>
    /// Arguments are read from c by position, and void methods return null. For LoadPages, missing
    /// arguments become null, so c = {path} calls LoadPages(path, null, null). BuildDocument and
    /// OpenSource read c[0] with no length check, so an empty array throws
    /// IndexOutOfRangeException.
    /// </summary>
    public override object InvokeMember(string a, int b, object[] c)
    {
        switch (b)
        {
        case 340545364:
            return GetFallbackTitle();
        case 803639430:
            return GetTitle();
        case 988727819:
            return GetIndex();
        case 1214453688:
            Flush();
            return null;
        case 1236534218:
            LoadPages(Interop.apwo(c.Length != 0 ? c[0] : null), (eqc)(c.Length > 1 ? c[1] : null), (ues)(c.Length > 2 ? c[2] : null));
            return null;
        case 1238895540:
            return BuildDocument((eur)c[0]);
        case 1842537900:
            return OpenSource((eur)c[0]);
        }
        return base.InvokeMember(a, b, c);
    }

    /// <summary>
    /// Adds four names from the string table and then the base class names.
    /// </summary>
    public override void CollectNames(Collection<string> a)
    {
        a.bszl(StringTable.cpps(-1036685933));
        a.bszl(StringTable.cpps(-1036683275));
        a.bszl(StringTable.cpps(-1037655434));
        a.bszl(StringTable.cpps(-1037663997));
        base.CollectNames(a);
    }
}

/// <summary>
/// Turns symbols into ASCII text. TryGetBytes always succeeds with an empty byte array, each
/// AppendSymbol adds one character, and Finish stores the finished text.
/// </summary>
internal sealed class AsciiTextSink : boz
{
    private string text;
    private System.Text.StringBuilder builder;

    public AsciiTextSink(xux a, boz b) : base(a, b)
    {
        gnnn(true);
        gnmr = new byte[0][];
        // Three ASCII byte sequences from the string table go into gnmq, while gnmr starts out
        // empty.
        gnmq = new byte[][]{System.Text.Encoding.ASCII.GetBytes(
        StringTable.cpps(-1036659805)), System.Text.Encoding.ASCII.GetBytes(StringTable.cpps(-1036706472)), System.Text.Encoding.ASCII.GetBytes(StringTable.cpps(-1036706490))};
        builder = new System.Text.StringBuilder();
    }

    /// <summary>
    /// Returns null until Finish or SetText has set a value.
    /// </summary>
    public string GetText()
    {
        return text;
    }

    public void SetText(string a)
    {
        text = a;
    }

    /// <summary>
    /// Clears both the finished text and the partly built text before the base class resets, so a
    /// new run starts empty.
    /// </summary>
    public override void __n53880fceee58c8454577981d()
    {
        text = null;
        builder = new System.Text.StringBuilder();
        base.__n53880fceee58c8454577981d();
    }

    protected override bool TryGetBytes(int a, out byte[] b, out int c)
    {
        // Hands back the input value unchanged and no bytes, and reports success for every input.
        c = a;
        b = new byte[0];
        return true;
    }

    protected override void AppendSymbol(int a)
    {
        // Looks up the byte for symbol a in gnmt and decodes it as ASCII. For example, 0x41 gives
        // "A", and any byte above 0x7F comes out as "?" under the standard ASCII decoder.
        builder.Append(System.Text.Encoding.ASCII.GetString(new byte[]{gnmt[a]}));
        base.AppendSymbol(a);
    }

    protected override void Finish()
    {
        // Turns the buffer into text before the base class finishes, so GetText returns the
        // complete result once Finish returns.
        text = builder.ToString();
        base.Finish();
    }
}

internal sealed class CompositeLabel : INamedValue
{
    private INamedValue first;
    private INamedValue second;

    public CompositeLabel(INamedValue a, INamedValue b)
    {
        first = a;
        second = b;
    }

    /// <summary>
    /// Joins five parts: a fixed prefix, the first description, a separator, the second description
    /// and a suffix. A null part is shown as one shared placeholder, so a pair where both parts are
    /// null still produces a string.
    /// </summary>
    public string Describe()
    {
        string[] b = new string[5];
        b[0] = StringTable.cpps(-1036785969);
        b[1] = first == null ? StringTable.cpps(-1036785934) : first.Describe();
        b[2] = StringTable.cpps(-1036786034);
        b[3] = second == null ? StringTable.cpps(-1036785934) : second.Describe();
        b[4] = StringTable.cpps(-1036786022);
        return string.Concat(b);
    }
}

/// <summary>
/// Holds twelve 32-bit words and a zhs block array. The constructor sets every word to zero and
/// leaves Blocks null.
/// </summary>
internal sealed class HashState
{
    public uint Word0;
    public uint Word1;
    public uint Word2;
    public uint Word3, Word4, Word5, Word6;
    public uint Word7;
    public uint Word8;
    public uint Word9;
    public uint Word10;
    public uint Word11;
    public zhs[] Blocks;

    public HashState()
    {
        Word0 = 0;
        Word1 = 0;
        Word2 = 0;
        Word3 = Word4 = Word5 = Word6 = 0;
        Word7 = 0;
        Word8 = 0;
        Word9 = 0;
        Word10 = 0;
        Word11 = 0;
    }
}

internal sealed class ItemHolder : lsm
{
    private zxm<dfp> items;

    internal zxm<dfp> GetItems()
    {
        return items;
    }

    internal void SetItems(zxm<dfp> a)
    {
        items = a;
    }
}

internal sealed class Dimensions
{
    private int width;
    private int height;
    private int depth;

    /// <summary>
    /// The starting values are width 8, height 0 and depth 0. The setters accept any int without
    /// checking it.
    /// </summary>
    internal Dimensions()
    {
        SetWidth(8);
        SetHeight(0);
        SetDepth(0);
    }

    public int GetWidth()
    {
        return width;
    }

    public void SetWidth(int a)
    {
        width = a;
    }

    public int GetHeight()
    {
        return height;
    }

    public void SetHeight(int a)
    {
        height = a;
    }

    public int GetDepth()
    {
        return depth;
    }

    public void SetDepth(int a)
    {
        depth = a;
    }
}

/// <summary>
/// Each method packs its arguments into an object array, with this as the first element for
/// instance methods. It then calls hfiv when there is no result, or hfpt when there is one, passing
/// the ResourceLoader3 stream and a key string that selects the target. A result of the wrong type
/// makes the cast throw InvalidCastException.
/// </summary>
internal sealed class ResourceLoader5
{
    private bool loaded;
    internal static bool Enabled;
    internal static readonly System.Collections.Generic.Dictionary<string, izn> Registry;
    internal string[] Names;
    internal string Label;
    internal System.DateTime StartDate, EndDate;
    internal rzv Manifest;
    internal System.Collections.Generic.List<izn> Entries;
    private static ResourceLoader5 instance;
    internal static nwz<string> PrimaryStrings;
    internal static nwz<string> SecondaryStrings;
    internal static readonly ResourceLoader5.NamePair[] Mappings;

    public ResourceLoader5()
    {
        // loaded, Manifest and Entries all receive their starting values from the invoked code
        // through the ref parameters.
        InitializeFields(ref loaded, ref Manifest, ref Entries);
    }

    static ResourceLoader5()
    {
        // Makes one call with no arguments, and it runs before any static member of this class is
        // first used.
        ResourceLoader3.GetInvoker().hfiv(ResourceLoader3.OpenResourceStream(), "FF&=_H@'o%", null);
    }

    internal void LoadAssembly(string a, Assembly b, bool c)
    {
        object[] args = new object[4];
        args[0] = this;
        args[1] = a;
        args[2] = b;
        args[3] = c;
        ResourceLoader3.GetInvoker().hfiv(ResourceLoader3.OpenResourceStream(), ",^OidH@'o(", args);
    }

    internal void LoadAssemblyNamed(string a, Assembly b)
    {
        object[] args = new object[3];
        args[0] = this;
        args[1] = a;
        args[2] = b;
        ResourceLoader3.GetInvoker().hfiv(ResourceLoader3.OpenResourceStream(), "a*N,]H@'o(", args);
    }

    internal static void Bootstrap()
    {
        ResourceLoader3.GetInvoker().hfiv(ResourceLoader3.OpenResourceStream(), "G'\\OaH@'o(", null);
    }

    private static System.IO.Stream OpenNamedStream(string a, Assembly b)
    {
        object[] args = new object[2];
        args[0] = a;
        args[1] = b;
        return (System.IO.Stream)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "=*f7BH@'n6", args);
    }

    internal void LoadFromStream(System.IO.Stream a)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = a;
        ResourceLoader3.GetInvoker().hfiv(ResourceLoader3.OpenResourceStream(), ".XHJjH@'n+", args);
    }

    internal static rzv ReadManifest()
    {
        return (rzv)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), ".X?DiH@'mA", null);
    }

    internal static rzv ReadRootManifest()
    {
        return (rzv)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "L3\\/pH@'mD", null);
    }

    internal static rzv CreateManifest(izn a)
    {
        object[] args = new object[1];
        args[0] = a;
        return (rzv)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "aE`/]H@'m6", args);
    }

    internal bool ValidateStream(System.IO.Stream a)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = a;
        return (bool)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "d<U+fH@'m8", args);
    }

    internal static string ResolveName(string a)
    {
        object[] args = new object[1];
        args[0] = a;
        return (string)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "[!@%IH@'m,", args);
    }

    internal static bool Matches(string a, string b)
    {
        object[] args = new object[2];
        args[0] = a;
        args[1] = b;
        return (bool)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "`-H`YH@'m+", args);
    }

    internal static bool MatchesWithOptions(string a, string b, jbv c)
    {
        object[] args = new object[3];
        args[0] = a;
        args[1] = b;
        args[2] = c;
        return (bool)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "nTfM1H@'ln", args);
    }

    internal static bool VerifySignature(byte[] a, byte[] b, string c)
    {
        object[] args = new object[3];
        args[0] = a;
        args[1] = b;
        args[2] = c;
        return (bool)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "OEl5%H@'l]", args);
    }

    private static System.IO.Stream OpenStream(string a, Assembly b, bool c)
    {
        object[] args = new object[3];
        args[0] = a;
        args[1] = b;
        args[2] = c;
        return (System.IO.Stream)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "nTfM1H@'lY", args);
    }

    private static string GetResourceName(string a, Assembly b)
    {
        object[] args = new object[2];
        args[0] = a;
        args[1] = b;
        return (string)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "aE`/]H@'lL", args);
    }

    private static string GetAssemblyName(Assembly a)
    {
        object[] args = new object[1];
        args[0] = a;
        return (string)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "+aJH`H@'lO", args);
    }

    private static System.IO.Stream OpenAssemblyStream(Assembly a, string b)
    {
        object[] args = new object[2];
        args[0] = a;
        args[1] = b;
        return (System.IO.Stream)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "]m5!RH@'lO", args);
    }

    private static System.IO.Stream OpenFileStream(string a)
    {
        object[] args = new object[1];
        args[0] = a;
        return (System.IO.Stream)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "Z?^hGH@'lN", args);
    }

    internal static nwz<string> ReadStrings(string a, jbv b)
    {
        object[] args = new object[2];
        args[0] = a;
        args[1] = b;
        return (nwz<string>)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "89oT2H@'lP", args);
    }

    private static System.Xml.XmlNodeList SelectNodes(string a)
    {
        object[] args = new object[1];
        args[0] = a;
        return (System.Xml.XmlNodeList)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "SU#U2H@'o3", args);
    }

    internal static jbv ParseOptions(string a)
    {
        object[] args = new object[1];
        args[0] = a;
        return (jbv)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "c?XecH@'o6", args);
    }

    private static bool IsValidName(string a)
    {
        object[] args = new object[1];
        args[0] = a;
        return (bool)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "6[='-H@'o,", args);
    }

    private static bool IsKnownName(string a)
    {
        object[] args = new object[1];
        args[0] = a;
        return (bool)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "pN_.7H@'o.", args);
    }

    /// <summary>
    /// instance is only read and written through these two accessors and is not set anywhere else
    /// here.
    /// </summary>
    private static ResourceLoader5 GetInstance()
    {
        return instance;
    }

    internal static void SetInstance(ResourceLoader5 a)
    {
        instance = a;
    }

    /// <summary>
    /// The ref values are boxed into args. They are copied back in the finally block, so values
    /// written into the array by the invoked code reach the caller's fields even when the call
    /// throws. Unboxing args[0] throws if the invoked code stores null or a value that is not a
    /// bool.
    /// </summary>
    private static void InitializeFields(ref bool a, ref rzv b, ref System.Collections.Generic.List<izn> c)
    {
        object[] args = new object[3];
        args[0] = a;
        args[1] = b;
        args[2] = c;
        NativeInvoker invoker = ResourceLoader3.GetInvoker();
        System.IO.Stream stream = ResourceLoader3.OpenResourceStream();
        try
        {
            invoker.hfiv(stream, "5C.^*H@'o&", args);
        }
        finally
        {
            a = (bool)args[0];
            b = (rzv)args[1];
            c = (System.Collections.Generic.List<izn>)args[2];
        }
    }

    internal struct NamePair
    {
        /// <summary>
        /// Both fields are readonly, so a NamePair cannot change after it is built.
        /// </summary>
        internal readonly string Name, Value;

        internal NamePair(string a, string b)
        {
            Name = a;
            Value = b;
        }
    }
}

[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.All)]
internal sealed class FormEncoder : hev
{
    /// <summary>
    /// Joins the pairs as key=value separated by "&amp;", escaping every key and value. For
    /// example, (a,"1") and (b,null) give "a=1&amp;b=" before EscapeValue's extra replacement. The
    /// builder comes from StringBuilderPool2 and goes back to the pool after ToString. The text is
    /// then encoded with kvu.cxaw.
    /// </summary>
    private static byte[] Encode(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, string>> a)
    {
        hxa.ccpu(a, StringTable.cpps(-1036805352));
        System.Text.StringBuilder nq = StringBuilderPool2.afym();
        foreach (System.Collections.Generic.KeyValuePair<string, string> d in a)
        {
            // Adds a separator before every pair except the first, so an empty sequence gives an
            // empty byte array.
            if (nq.Length > 0)
            {
                nq.Append('&');
            }
            nq.Append(EscapeValue(d.Key));
            nq.Append('=');
            nq.Append(EscapeValue(d.Value));
        }
        {
            string pq = nq.ToString();
            StringBuilderPool2.afyn(nq);
            return kvu.cxaw.GetBytes(pq);
        }
    }

    private static string EscapeValue(string a)
    {
        // A null value becomes an empty string, so it appears as nothing after "=" instead of
        // throwing.
        if (a == null)
        {
            a = string.Empty;
        }
        // Uri.EscapeDataString percent-encodes each character outside the unreserved set, and then
        // one string from the table is replaced with another in the escaped result.
        return System.Uri.EscapeDataString(a).Replace(StringTable.cpps(-1036818406), StringTable.cpps(-1036672404));
    }
}

internal class NoOpDisposable : System.IDisposable
{
    /// <summary>
    /// One shared instance is enough, because disposing it changes no state.
    /// </summary>
    public static readonly System.IDisposable Instance = new NoOpDisposable();

    public void Dispose()
    {
        // DisposeManaged(true) is the hook a subclass can override to release what it owns.
        // SuppressFinalize comes after it, so no finalizer runs once Dispose has been called.
        DisposeManaged(true);
        System.GC.SuppressFinalize(this);
    }

    protected virtual void DisposeManaged(bool a)
    {
    }
}
