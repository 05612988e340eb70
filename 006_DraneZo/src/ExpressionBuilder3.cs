internal sealed partial class ExpressionBuilder3 : ProxyBase2
{
    /// <summary>
    /// constructorValue is kept for Configure, which installs it as the first property with the
    /// Configurable, Writable and EnumerableSet flags.
    /// </summary>
    internal ExpressionBuilder3(Context6 loader, ContextState manager, PromiseConstructor defValue, ObjectPrototype engine) : base(loader, manager)
    {
        Prototype = engine;
        constructorValue = defValue;
    }

    protected override void Configure()
    {
        // Three native callbacks follow, with declared arities 2, 1 and 1. The two one-argument
        // callbacks call whatever the receiver exposes under the key used for AttachCallbacks,
        // rather than calling that method directly.
        var requiredParams = new ArgumentList(5, false)
        {
            [(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor(constructorValue, BindingFlags2.Configurable | BindingFlags2.Writable | BindingFlags2.EnumerableSet),
            [(CachedString)StringDecoder2.GetString(1579488000)] = new ValueDescriptor(new CallbackFunction(GetContext(), StringDecoder2.GetString(1579488000), AttachCallbacks, 2, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable),
            [(CachedString)StringDecoder2.GetString(1580880881)] = new ValueDescriptor(new CallbackFunction(GetContext(), StringDecoder2.GetString(1580880881), ForwardSecondCallback, 1, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable),
            [(CachedString)StringDecoder2.GetString(1580880511)] = new ValueDescriptor(new CallbackFunction(GetContext(), StringDecoder2.GetString(1580880511), WrapBothCallbacks, 1, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable)
        };

        SetProperties(requiredParams);

        var optionalParams = new ExportTable(1)
        {
            [NameRegistry3.Builtin12] = new ValueDescriptor(new InternedText(StringDecoder2.GetString(1579485577)), BindingFlags2.Configurable)
        };

        SetExports(optionalParams);
    }

    /// <summary>
    /// Rejects any receiver that is not a PendingPromise. It then looks up the resolver for the
    /// receiver through the configured promise constructor, builds a new capability from it, and
    /// passes the first two arguments and that capability to PromiseContinuations.Await, whose
    /// result is returned.
    /// </summary>
    private ScriptValue2 AttachCallbacks(ScriptValue2 instance, ScriptValue2[] parameters)
    {
        var data = instance as PendingPromise;
        if (data == null)
        {
            ThrowHelper2.ThrowNotAllowed(target, StringDecoder2.GetString(1579511080));
        }

        IRequestResolver resolver = ArrayObject.GetResolver(data, target.GetConfig().GetPromiseConstructor());
        var capability = PromiseConstructor.CreateCapability(Context, (ScriptValue2)resolver);
        var result = PromiseContinuations.Await(Context, data, MfnArrayExtensions.ElementAt(parameters, 0), MfnArrayExtensions.ElementAt(parameters, 1), capability);
        return result;
    }

    /// <summary>
    /// Calls the receiver's method under the AttachCallbacks key with Undefined in the first slot
    /// and this call's first argument in the second, so only the second handler is supplied.
    /// </summary>
    private ScriptValue2 ForwardSecondCallback(ScriptValue2 instance, ScriptValue2[] parameters)
    {
        var result = Context.Invoke(instance, (ScriptValue2)StringDecoder2.GetString(1579488000), new ScriptValue2[] { ScriptValue2.Undefined, MfnArrayExtensions.ElementAt(parameters, 0) });
        return result;
    }

    /// <summary>
    /// The receiver is checked against ArrayObject here. The resolver is fetched before the
    /// argument is inspected because both wrapper factories need it.
    /// </summary>
    private ScriptValue2 WrapBothCallbacks(ScriptValue2 instance, ScriptValue2[] parameters)
    {
        var data = instance as ArrayObject;
        if (data == null)
        {
            ThrowHelper2.ThrowNotAllowed(target, StringDecoder2.GetString(1579511268));
        }

        IRequestResolver resolver = ArrayObject.GetResolver(data, target.GetConfig().GetPromiseConstructor());

        var parameter = MfnArrayExtensions.ElementAt(parameters, 0);

        ScriptValue2 firstCallback;
        ScriptValue2 secondCallback;

        // An argument that is not an IColorMixer is passed unchanged in both slots. An IColorMixer
        // is wrapped twice, so it runs on either outcome and the original value or reason is then
        // restored.
        if (parameter is not IColorMixer callback)
        {
            firstCallback = parameter;
            secondCallback = parameter;
        }
        else
        {
            firstCallback = CreateValueCallback(callback, resolver);
            secondCallback = CreateThrowCallback(callback, resolver);
        }

        var result = Context.Invoke(data, (ScriptValue2)StringDecoder2.GetString(1579488000), new ScriptValue2[] { firstCallback, secondCallback });

        return result;
    }

    /// <summary>
    /// The returned one-argument function runs the mixer with no arguments, resolves its result
    /// through the resolver, and then chains a zero-argument function that returns the captured
    /// value. For example, with value 5 the chain ends by producing 5 rather than the mixer's
    /// result.
    /// </summary>
    private CallbackFunction CreateValueCallback(IColorMixer callback, IRequestResolver resolver)
    {
        var function = new CallbackFunction(Context, string.Empty, ReturnAfterCallback, 1, BindingFlags2.Configurable);
        return function;

        ScriptValue2 ReturnAfterCallback(ScriptValue2 instance, ScriptValue2[] parameters)
        {
            var value = MfnArrayExtensions.ElementAt(parameters, 0);
            var callbackResult = callback.Mix(ScriptValue2.Undefined, MfnArrayExtensions.Empty);
            var promise = target.GetConfig().GetPromiseConstructor().ResolveWith((ScriptValue2)resolver, new ScriptValue2[] { callbackResult });
            var valueFunction = new CallbackFunction(Context, string.Empty, ReturnValue, 0, BindingFlags2.AllForbidden);

            var result = Context.Invoke(promise, (ScriptValue2)StringDecoder2.GetString(1579488000), new ScriptValue2[] { valueFunction });

            return result;

            ScriptValue2 ReturnValue(ScriptValue2 self, ScriptValue2[] arguments) => value;
        }
    }

    /// <summary>
    /// Same shape as CreateValueCallback, but the chained function throws a WrappedException2
    /// carrying the captured reason. The original failure is therefore raised again once the
    /// mixer's result has been resolved.
    /// </summary>
    private CallbackFunction CreateThrowCallback(IColorMixer callback, IRequestResolver resolver)
    {
        var function = new CallbackFunction(Context, string.Empty, ThrowAfterCallback, 1, BindingFlags2.Configurable);
        return function;

        ScriptValue2 ThrowAfterCallback(ScriptValue2 instance, ScriptValue2[] parameters)
        {
            var reason = MfnArrayExtensions.ElementAt(parameters, 0);
            var callbackResult = callback.Mix(ScriptValue2.Undefined, MfnArrayExtensions.Empty);
            var promise = target.GetConfig().GetPromiseConstructor().ResolveWith((ScriptValue2)resolver, new ScriptValue2[] { callbackResult });
            var failFunction = new CallbackFunction(Context, string.Empty, Fail, 0, BindingFlags2.AllForbidden);

            var result = Context.Invoke(promise, (ScriptValue2)StringDecoder2.GetString(1579488000), new ScriptValue2[] { failFunction });

            return result;

            ScriptValue2 Fail(ScriptValue2 self, ScriptValue2[] arguments) => throw new WrappedException2(reason);
        }
    }
}
