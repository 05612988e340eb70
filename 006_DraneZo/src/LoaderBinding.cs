internal sealed partial class LoaderBinding : FunctionBase2
{
    /// <summary>
    /// The loader object is built from objectPrototype and stored before PrototypeDescriptor reads
    /// it back; the reported length is one.
    /// </summary>
    internal LoaderBinding(Context6 engine, ContextState state, FunctionPrototype functionPrototype, ObjectPrototype objectPrototype) : base(engine, state, LoaderBinding.FunctionName)
    {
        this.Prototype = functionPrototype;
        this.SetLoader(new ValueTransformDescriptor(engine, state, this, objectPrototype));
        this.LengthDescriptor = new ValueDescriptor((ScriptValue2)1, BindingFlags2.Configurable);
        this.PrototypeDescriptor = new ValueDescriptor((ScriptValue2)this.GetLoader(), BindingFlags2.AllForbidden);
    }

    /// <summary>
    /// Sets FunctionName once, before any constructor passes it to the base class.
    /// </summary>
    static LoaderBinding()
    {
        LoaderBinding.FunctionName = new InternedText(StringDecoder2.GetString(1579485255));
    }

    private ValueTransformDescriptor GetLoader()
    {
        return this.loader;
    }

    private void SetLoader(ValueTransformDescriptor value)
    {
        this.loader = value;
    }

    /// <summary>
    /// Looks the loader up through the file service rather than keeping a reference on this
    /// binding.
    /// </summary>
    private static ArrayObject ResolveLoader(ServiceFactory4 services)
    {
        return services.GetFileService().GetLoader();
    }

    /// <summary>
    /// The state parameter is unused; the value is wrapped together with the engine.
    /// </summary>
    private static WeakTargetWrapper CreateWrapper(Context6 engine, ContextState state, ScriptValue2 value)
    {
        return new WeakTargetWrapper(engine, value);
    }
}
