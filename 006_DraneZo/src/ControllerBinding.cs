internal sealed partial class ControllerBinding : FunctionBase2
{
    /// <summary>
    /// The controller must be created and stored before the prototype descriptor is built, because
    /// the descriptor reads GetController(); if these steps were swapped, the descriptor would hold
    /// whatever the field held before, not the new controller.
    /// </summary>
    internal ControllerBinding(Context6 engine, ContextState state, ElementRenderer2 functionPrototype) : base(engine, state, ControllerBinding.FunctionName)
    {
        this.Prototype = functionPrototype;
        this.SetController(new ConstantMembers(engine, state, this, functionPrototype.GetContext()));
        // The reported length is fixed at two and is only configurable, independent of how many
        // arguments a call actually passes.
        this.LengthDescriptor = new ValueDescriptor((ScriptValue2)CachedNumber.Two, BindingFlags2.Configurable);
        this.PrototypeDescriptor = new ValueDescriptor((ScriptValue2)this.GetController(), BindingFlags2.AllForbidden);
    }

    /// <summary>
    /// Runs once before the first instance is built, so FunctionName is already set when the
    /// instance constructor hands it to the base class.
    /// </summary>
    static ControllerBinding()
    {
        ControllerBinding.FunctionName = new InternedText(StringDecoder2.GetString(1579498728));
    }

    internal ConstantMembers GetController()
    {
        return this.controller;
    }

    private void SetController(ConstantMembers value)
    {
        this.controller = value;
    }

    /// <summary>
    /// Forwards the arguments to Evaluate with this binding itself as the second argument; the
    /// incoming thisObject is ignored here.
    /// </summary>
    public override ScriptValue2 ReportError(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.Evaluate(arguments, this);
    }

    private static ArrayObject ResolveController(ServiceFactory4 services)
    {
        return services.GetPipelineFactory().GetController();
    }

    /// <summary>
    /// Only the engine reaches the new instance; state and value are accepted but unused.
    /// </summary>
    private static ControllerInstance CreateInstance(Context6 engine, ContextState state, object value)
    {
        return new ControllerInstance(engine);
    }
}
