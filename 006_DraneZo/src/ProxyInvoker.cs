/// <summary>
/// Forwards each operation to a NativeInvoker. Every method gets the invoker and a freshly opened
/// resource stream from ResourceLoader3, then passes a fixed key string and an object array holding
/// its arguments, with this first for instance methods. Any returned object is cast to the declared
/// result type. Construction runs Initialize, which fills the parser fields, and then Register.
/// GetInstance returns the static Instance field and does not create one.
/// </summary>
internal sealed class ProxyInvoker
{
    internal static ProxyInvoker Instance;
    private ParserState state;
    private string primaryText;
    private string secondaryText;
    private int startIndex;
    private int matchIndex;
    private readonly System.Collections.Generic.List<string> matches;
    public ProxyInvoker()
    {
        // Initialize fills the fields first, so Register hands the invoker an object whose fields
        // are already loaded.
        Initialize(ref state,ref startIndex,ref matchIndex,ref matches);
        Register();
    }
    static ProxyInvoker()
    {
        // The runtime runs this once, before the type is first used; if it throws, later uses of
        // the type fail with TypeInitializationException.
        NativeInvoker invoker=ResourceLoader3.GetInvoker();
        System.IO.Stream stream=ResourceLoader3.OpenResourceStream();
        invoker.Invoke(stream,"kBMB&H@'n\"",null);
    }
    public static ProxyInvoker GetInstance()
    {
        return Instance;
    }
    private static void Store(ProxyInvoker value)
    {
        // The value is passed as the only element of the argument array.
        object[] args=new object[1];
        args[0]=value;
        ResourceLoader3.GetInvoker().Invoke(ResourceLoader3.OpenResourceStream(),"-?sodH@'n%",args);
    }
    internal bool CheckPair(string first,string second)
    {
        object[] args=new object[3];
        args[0]=this;
        args[1]=first;
        args[2]=second;
        // The cast requires the invoker to return a boxed bool; a null or any other type throws at
        // this cast.
        return (bool)ResourceLoader3.GetInvoker().InvokeWithResult(ResourceLoader3.OpenResourceStream(),"@sEBLH@'n$",args);
    }
    internal static IToken CreateDefaultToken()
    {
        return (IToken)ResourceLoader3.GetInvoker().InvokeWithResult(ResourceLoader3.OpenResourceStream(),"cZjhcH@'mr",null);
    }
    internal static bool HasFeature()
    {
        return (bool)ResourceLoader3.GetInvoker().InvokeWithResult(ResourceLoader3.OpenResourceStream(),"`HZcYH@'mq",null);
    }
    internal static IToken CreateToken(DocumentOption option)
    {
        object[] args=new object[1];
        args[0]=option;
        return (IToken)ResourceLoader3.GetInvoker().InvokeWithResult(ResourceLoader3.OpenResourceStream(),"=Eo4AH@'mt",args);
    }
    internal static IToken CreateFallbackToken()
    {
        return (IToken)ResourceLoader3.GetInvoker().InvokeWithResult(ResourceLoader3.OpenResourceStream(),"8pG`3H@'mq",null);
    }
    internal static void Reset()
    {
        NativeInvoker invoker=ResourceLoader3.GetInvoker();
        System.IO.Stream stream=ResourceLoader3.OpenResourceStream();
        invoker.Invoke(stream,"\\TiLMH@'n\"",null);
    }
    internal decimal GetScaleFactor()
    {
        object[] args=new object[1];
        args[0]=this;
        // Unboxing to decimal requires the result to be exactly a boxed decimal; a boxed double or
        // int throws InvalidCastException.
        return (decimal)ResourceLoader3.GetInvoker().InvokeWithResult(ResourceLoader3.OpenResourceStream(),"s*/p>H@'ms",args);
    }
    internal decimal GetTolerance()
    {
        object[] args=new object[1];
        args[0]=this;
        return (decimal)ResourceLoader3.GetInvoker().InvokeWithResult(ResourceLoader3.OpenResourceStream(),"_K^HVH@'mf",args);
    }
    internal void Refresh()
    {
        object[] args=new object[1];
        args[0]=this;
        ResourceLoader3.GetInvoker().Invoke(ResourceLoader3.OpenResourceStream(),")L-XXH@'n+",args);
    }
    private static bool IsAccepted(IComparable value)
    {
        object[] args=new object[1];
        args[0]=value;
        return (bool)ResourceLoader3.GetInvoker().InvokeWithResult(ResourceLoader3.OpenResourceStream(),"N-K_uH@'me",args);
    }
    internal string GetDisplayText()
    {
        object[] args=new object[1];
        args[0]=this;
        return (string)ResourceLoader3.GetInvoker().InvokeWithResult(ResourceLoader3.OpenResourceStream(),"E-QbYH@'mg",args);
    }
    internal ISettings GetSettings()
    {
        object[] args=new object[1];
        args[0]=this;
        return (ISettings)ResourceLoader3.GetInvoker().InvokeWithResult(ResourceLoader3.OpenResourceStream(),"_0C?UH@'mj",args);
    }
    internal static void Flush()
    {
        NativeInvoker invoker=ResourceLoader3.GetInvoker();
        System.IO.Stream stream=ResourceLoader3.OpenResourceStream();
        invoker.Invoke(stream,"@sEBLH@'n%",null);
    }
    /// <summary>
    /// Imitates by-ref passing through an object array. The readonly matches field can be passed by
    /// ref only from a constructor, so this can be called only from there.
    /// </summary>
    private static void Initialize(ref ParserState state,ref int startIndex,ref int matchIndex,ref System.Collections.Generic.List<string> matches)
    {
        object[] args=new object[4];
        args[0]=state;
        args[1]=startIndex;
        args[2]=matchIndex;
        args[3]=matches;
        NativeInvoker invoker=ResourceLoader3.GetInvoker();
        System.IO.Stream stream=ResourceLoader3.OpenResourceStream();
        try
        {
            invoker.Invoke(stream,"Vg*T;H@'n?",args);
        }
        finally
        {
            // A wrong-typed element in any slot makes its cast throw inside finally, and that
            // exception replaces any exception the call raised.
            state=(ParserState)args[0];
            startIndex=(int)args[1];
            matchIndex=(int)args[2];
            matches=(System.Collections.Generic.List<string>)args[3];
        }
    }
    private void Register()
    {
        object[] args=new object[1];
        // This runs inside the constructor, so the invoker receives the instance before the
        // constructor returns.
        args[0]=this;
        ResourceLoader3.GetInvoker().Invoke(ResourceLoader3.OpenResourceStream(),"Z?UbFH@'n0",args);
    }
}
