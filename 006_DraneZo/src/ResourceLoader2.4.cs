/// <summary>
/// Most methods send their work through one shared dispatcher: each packs its arguments into an
/// object array, gets the invoker and a stream from ResourceHost2, and calls hkty when no result is
/// needed or hktl for a value that is then cast to the declared return type. Instance methods put
/// this first in the array so the dispatched routine works on the current object. The constructor
/// seeds ready, document and items through InitializeState, and a private static slot holds one
/// shared instance that only SetInstance replaces.
/// </summary>
internal sealed class ResourceLoader2
{
    /// <summary>
    /// An immutable key/value pair: both fields are readonly and set only in the constructor, so a
    /// copy cannot change after creation.
    /// </summary>
    internal struct StringPair
    {
        internal readonly string key;

        internal readonly string value;

        internal StringPair(string first, string second)
        {
            key = first;
            value = second;
        }
    }

    /// <summary>
    /// Set only through InitializeState during construction.
    /// </summary>
    private bool ready;

    internal static bool loaded;

    internal static readonly System.Collections.Generic.Dictionary<string, sdd> lookup;

    internal string[] values;

    internal string text;

    internal System.DateTime createdAt;

    internal System.DateTime modifiedAt;

    /// <summary>
    /// Seeded together with items by InitializeState when the object is built.
    /// </summary>
    internal ms document;

    internal System.Collections.Generic.List<sdd> items;

    /// <summary>
    /// Only SetInstance assigns this slot, so it stays null until that runs.
    /// </summary>
    private static ResourceLoader2 instance;

    internal static pfc<string> primary;

    internal static pfc<string> secondary;

    internal static readonly StringPair[] pairs;

    /// <summary>
    /// Runs once before the type is first used and dispatches a setup routine with a null argument
    /// array.
    /// </summary>
    static ResourceLoader2()
    {
        ResourceInvoker invoker = ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd();
        invoker.hkty(ResourceHost2.bugc(), "$8!e\\.Oupa", null);
    }

    /// <summary>
    /// Passes the three fields by reference, so whatever the dispatched routine leaves in them
    /// becomes the new object's state.
    /// </summary>
    public ResourceLoader2()
    {
        InitializeState(ref ready, ref document, ref items);
    }

    /// <summary>
    /// The array order (this, name, assembly, flag) is what the routine receives, so reordering the
    /// elements changes the call.
    /// </summary>
    internal void Invoke(string name, System.Reflection.Assembly assembly, bool flag)
    {
        object[] args = new object[4] { this, name, assembly, flag };
        ResourceInvoker invoker = ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd();
        invoker.hkty(ResourceHost2.bugc(), "=tM9W.Oupd", args);
    }

    /// <summary>
    /// Same as the overload above but without flag; its own dispatch key selects a different
    /// routine.
    /// </summary>
    internal void Invoke(string name, System.Reflection.Assembly assembly)
    {
        object[] args = new object[3] { this, name, assembly };
        ResourceInvoker invoker = ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd();
        invoker.hkty(ResourceHost2.bugc(), "r@KQP.Oupd", args);
    }

    /// <summary>
    /// Static, so no instance is passed; the routine gets a null argument array.
    /// </summary>
    internal static void ResetState()
    {
        ResourceInvoker invoker = ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd();
        invoker.hkty(ResourceHost2.bugc(), "$nX\"^.Oupd", null);
    }

    /// <summary>
    /// The cast to Stream lets a null result through but throws InvalidCastException for any object
    /// that is not a stream.
    /// </summary>
    private static System.IO.Stream OpenStream(string name, System.Reflection.Assembly assembly)
    {
        object[] args = new object[2] { name, assembly };
        System.IO.Stream result = (System.IO.Stream)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "D(I4i.Oung", args);

        return result;
    }

    /// <summary>
    /// Hands the stream to the routine together with this instance.
    /// </summary>
    internal void Invoke(System.IO.Stream stream)
    {
        object[] args = new object[2] { this, stream };
        ResourceInvoker invoker = ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd();
        invoker.hkty(ResourceHost2.bugc(), "5V+H<.Oun\\", args);
    }

    /// <summary>
    /// Takes no arguments; the result is cast to ms, so null passes through unchanged.
    /// </summary>
    internal static ms LoadDefaultDocument()
    {
        return (ms)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "Qn0d?.OuoK", null);
    }

    internal static ms LoadSecondaryDocument()
    {
        return (ms)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "F=\\sp.OupH", null);
    }

    internal static ms LoadDocumentFor(sdd source)
    {
        object[] args = new object[1] { source };
        return (ms)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "2CpC2.OupJ", args);
    }

    /// <summary>
    /// Unboxes the result to bool, so a null return throws NullReferenceException instead of
    /// reading as false.
    /// </summary>
    internal bool TryLoad(System.IO.Stream stream)
    {
        object[] args = new object[2] { this, stream };
        bool result = (bool)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "5:e?;.OupL", args);

        return result;
    }

    internal static string ResolvePath(string path)
    {
        object[] args = new object[1] { path };
        string result = (string)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "!\\>lS.OupP", args);

        return result;
    }

    /// <summary>
    /// The Compare overloads differ only in their arguments and dispatch keys; each unboxes its
    /// result to bool in the same way as TryLoad.
    /// </summary>
    internal static bool Compare(string left, string right)
    {
        object[] args = new object[2] { left, right };
        return (bool)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "1+Xt..OupO", args);
    }

    internal static bool Compare(string left, string right, aum settings)
    {
        object[] args = new object[3] { left, right, settings };
        return (bool)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "h^g<1.Oup.", args);
    }

    internal static bool Compare(byte[] left, byte[] right, string name)
    {
        object[] args = new object[3] { left, right, name };
        return (bool)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "IOm$%.Oup<", args);
    }

    /// <summary>
    /// A three-argument form of OpenStream that its own dispatch key tells apart from the
    /// two-argument one.
    /// </summary>
    private static System.IO.Stream OpenStream(string name, System.Reflection.Assembly assembly, bool flag)
    {
        object[] args = new object[3] { name, assembly, flag };
        return (System.IO.Stream)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "h^g<1.Oup5", args);
    }

    private static string FindResourceName(string name, System.Reflection.Assembly assembly)
    {
        object[] args = new object[2] { name, assembly };
        return (string)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "2CpC2.Ouq6", args);
    }

    private static string GetAssemblyKey(System.Reflection.Assembly assembly)
    {
        object[] args = new object[1] { assembly };
        return (string)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "mjp\"A.Ouq6", args);
    }

    private static System.IO.Stream OpenManifestStream(System.Reflection.Assembly assembly, string name)
    {
        object[] args = new object[2] { assembly, name };
        return (System.IO.Stream)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "$S3h\\.Ouq9", args);
    }

    private static System.IO.Stream GetStream(string name)
    {
        object[] args = new object[1] { name };
        return (System.IO.Stream)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "!%]ZQ.Ouq8", args);
    }

    /// <summary>
    /// Passes settings through untouched and casts the result to pfc&lt;string&gt;.
    /// </summary>
    internal static pfc<string> LoadList(string name, aum settings)
    {
        object[] args = new object[2] { name, settings };
        return (pfc<string>)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "[O`s].Ouq+", args);
    }

    private static System.Xml.XmlNodeList SelectNodes(string path)
    {
        object[] args = new object[1] { path };
        return (System.Xml.XmlNodeList)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "CFh\"g.Ouq<", args);
    }

    internal static aum LoadSettings(string name)
    {
        object[] args = new object[1] { name };
        return (aum)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "4=i$8.Ouq?", args);
    }

    private static bool IsMatch(string value)
    {
        object[] args = new object[1] { value };
        return (bool)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "Yq.FX.Oupg", args);
    }

    private static bool IsValid(string value)
    {
        object[] args = new object[1] { value };
        return (bool)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "`@NPl.Oupi", args);
    }

    private static ResourceLoader2 GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Overwrites the shared slot without any check, so null or a second instance replaces the
    /// previous one.
    /// </summary>
    internal static void SetInstance(ResourceLoader2 value)
    {
        instance = value;
    }

    /// <summary>
    /// Copies the ref values into an object array (boxing isReady), dispatches, and copies the
    /// elements back in finally, so the routine's changes reach the caller even when it throws. For
    /// example, if the routine sets element 0 to true, the caller's ready becomes true.
    /// </summary>
    private static void InitializeState(ref bool isReady, ref ms currentDocument, ref System.Collections.Generic.List<sdd> currentItems)
    {
        object[] array = new object[3] { isReady, currentDocument, currentItems };
        ResourceInvoker invoker = ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd();
        System.IO.Stream stream = ResourceHost2.bugc();
        try
        {
            invoker.hkty(stream, "FY,-r.Oupb", array);
        }
        finally
        {
            isReady = (bool)array[0];
            currentDocument = (ms)array[1];
            currentItems = (System.Collections.Generic.List<sdd>)array[2];
        }
    }
}
