/// <summary>
/// Binds an invoker to the thread that creates it and exposes its three fields through hash-keyed
/// member access. Construction takes the shared cod.avbr invoker, or creates it if absent, captures
/// the current thread's eti context and registers a new nwe for this object under the given id,
/// keeping the returned binding. Create then swaps in a jcj wrapping the caller's target.
/// Unregister releases the binding through the same thread context that was captured at
/// construction. GetMember, SetMember and InvokeMember switch on the hash and pass any unknown hash
/// to the base class.
/// </summary>
internal sealed class ObjectProxy : FileHelperBase
{
    // --- Field Declarations ---

    public eti threadContext;

    public BindingHandle binding;

    public InvokerBase invoker;

    // --- Method Implementations ---

    public ObjectProxy
    (
        int id) : base()
    {
        InitializeState(this, id);
    }

    protected static void InitializeState(
        ObjectProxy proxy,
        int id)
    {
        // cod.avbr is created lazily and then reused, so every proxy built through this path
        // starts with the same invoker instance.
        proxy.invoker = ((cod.avbr != null) ? cod.avbr : (cod.avbr = new cod()));
        proxy.threadContext = eti.bsyl(System.Threading.Thread.CurrentThread);
        ObjectProxy owner = proxy;
        // The stored thread context, not the calling thread, selects the registry here, and
        // Unregister looks it up the same way.
        proxy.binding = cwb.axcl(proxy.threadContext).__n05911d71a485d1362332b262(new nwe(owner), id);
    }

    public static ObjectProxy Create(
        InvokerBase target,
        int id)
    {
        ObjectProxy obj = new ObjectProxy(id);
        // The invoker is replaced after construction, so the shared default exists only briefly on
        // proxies made by Create.
        obj.invoker = new jcj(obj, target);
        return obj;
    }

    public void Unregister()
    {
        cwb.axcl(this.threadContext).__na3f3080ef09d32c9d726749d(this.binding);
    }

    public override object SetMember(
        string name,
        int hash,
        object value,
        bool flag)
    {
        switch (hash)
        {
            // Setting a known member casts the value to that field's type, so a value of the wrong
            // type throws InvalidCastException; the value is returned unchanged.
            case 5695307:
                this.invoker = (InvokerBase)value;
                return value;
            case 1445635792:
                this.binding = (BindingHandle)value;
                return value;
            case 247036618:
                this.threadContext = (eti)value;
                return value;
            default:
                return base.SetMember(name, hash, value, flag);
        }
    }

    public override object GetMember(
        string name,
        int hash,
        bool flagA,
        bool flagB,
        bool flagC)
    {
        switch (hash)
        {
            // This hash yields a MemberInfo2 describing the member, not a value. InvokeMember maps
            // the same hash to Unregister.
            case 1281093634:
                return new MemberInfo2(this, StringTable2.GetString2(2121984328), 1281093634);
            case 1445635792:
                return this.binding;
            case 5695307:
                return this.invoker;
            case 247036618:
                return this.threadContext;
            default:
                return base.GetMember(name, hash, flagA, flagB, flagC);
        }
    }

    public override object InvokeMember(
        string name,
        int hash,
        object[] args)
    {
        switch (hash)
        {
            case 1281093634:
                Unregister();
                return null;
            default:
                return base.InvokeMember(name, hash, args);
        }
    }

    /// <summary>
    /// Adds three member names and then lets the base class add its own.
    /// </summary>
    public override void __nc14d0ffebd5fdb4197d5ed61(ArgumentList<string> names)
    {
        names.bzfk(StringTable2.GetString2(2122231734));
        names.bzfk(StringTable2.GetString2(2120982935));
        names.bzfk(StringTable2.GetString2(2120982922));
        base.__nc14d0ffebd5fdb4197d5ed61(names);
    }
}
