/// <summary>
/// Builds proxy objects from a target and a handler, and raises the state's not-allowed error
/// unless both are ArrayObject values. Evaluate refuses a call whose second argument is undefined
/// and otherwise proxies its first two arguments. DefineFunctions installs an own property backed
/// by CreateRevocable, which returns a fresh object holding the proxy together with a revoke
/// function. Calling that revoke function clears the proxy's target and handler.
/// </summary>
internal sealed class FunctionBinder : FunctionBase2 {

    private static readonly InternedText ConstructorName = new(StringDecoder2.GetString(1579533238));
    private static readonly InternedText ProxyKey = new(StringDecoder2.GetString(1579511204));
    private static readonly InternedText RevokeKey = new(StringDecoder2.GetString(1579487838));

    internal FunctionBinder(Context6 a, ContextState b) : base(a, b, ConstructorName) {
        // The reported length is 2, configurable only, which matches the target and handler that
        // the constructor takes.
        LengthProperty = new ValueDescriptor(2, BindingFlags2.Configurable);
    }

    protected override void DefineFunctions()
    {
        var properties = new ArgumentList(1, false);
        properties[(CachedString)StringDecoder2.GetString(1579511224)] = new ValueDescriptor(new CallbackFunction(AppHost, StringDecoder2.GetString(1579511224), CreateRevocable, 2, BindingFlags2.Configurable), true, true, true);

        SetOwnProperties(properties);
    }

    public override ArrayObject Evaluate(ScriptValue2[] a, ScriptValue2 b)
    {
        if (BigNumberHelper.IsUndefined(b)) {
            ThrowHelper2.ThrowNotAllowed(State, null);
        }
        return Invoke(a.ElementAt(0), a.ElementAt(1));
    }

    protected internal override ArrayObject GetDefaultPrototype() => State.GetConfig().GetObjectIntrinsic().GetPrototype();

    public ProxyNode Invoke(ScriptValue2 a, ScriptValue2 b) => this.CreateProxy(a, b);

    private ScriptValue2 CreateRevocable(ScriptValue2 a, ScriptValue2[] b)
    {
        var proxy = CreateProxy(b.ElementAt(0), b.ElementAt(1));

        ScriptValue2[] noArguments = System.Array.Empty<ScriptValue2>();
        ArrayObject result = State.GetConfig().GetObjectFactory().Create(noArguments);
        // The callback captures only this proxy, so revoking one result leaves proxies from other
        // calls untouched. A second call just sets the same fields to null again and still returns
        // undefined.
        result.SetStatus(RevokeKey, new ValueDescriptor(new CallbackFunction(AppHost, string.Empty, (ScriptValue2 thisObject, ScriptValue2[] arguments) =>
        {
            proxy.Target = null;
            proxy.Handler = null;
            return ScriptValue2.Undefined;
        }, 0, BindingFlags2.Configurable), BindingFlags2.ConfigurableEnumerableWritable));
        result.SetStatus(ProxyKey, new ValueDescriptor(proxy, BindingFlags2.ConfigurableEnumerableWritable));

        return result;
    }

    private ProxyNode CreateProxy(ScriptValue2 a, ScriptValue2 b)
    {
        if (a is not ArrayObject target) {
            ThrowHelper2.ThrowNotAllowed(State, StringDecoder2.GetString(1579510856));
            return null!;
        }

        if (b is not ArrayObject handler) {
            ThrowHelper2.ThrowNotAllowed(State, StringDecoder2.GetString(1579510902));
            return null!;
        }

        return new ProxyNode(GetAppHost(), target, handler);
    }
}
