/// <summary>
/// Sets itself up as a function object named by FunctionName. Its prototype is the function
/// prototype, esxn holds 0, and esxm holds a LogicalFunctionSet built around this instance. The set
/// is created first so that GetFunctions has a value to store. GetFunctionSet reaches that set
/// through the factory's GetMediaService. CreateFlagRegistry builds an ObjectFlagRegistry from the
/// context alone.
/// </summary>
internal sealed class MediaService : FunctionBase2
{
    private static readonly InternedText FunctionName;
    private LogicalFunctionSet functions;

    internal MediaService(Context6 context, ContextState state, FunctionPrototype functionPrototype, ObjectPrototype objectPrototype) : base(context, state, MediaService.FunctionName)
    {
        this.fkmh = functionPrototype;
        this.SetFunctions(new LogicalFunctionSet(context, state, this, objectPrototype));
        this.esxn = new ValueDescriptor((ScriptValue2)0, BindingFlags2.Configurable);
        this.esxm = new ValueDescriptor((ScriptValue2)this.GetFunctions(), BindingFlags2.AllForbidden);
    }

    static MediaService()
    {
        MediaService.FunctionName = new InternedText(StringDecoder2.GetString(1579485269));
    }

    private LogicalFunctionSet GetFunctions()
    {
        return this.functions;
    }

    private void SetFunctions(LogicalFunctionSet value)
    {
        this.functions = value;
    }

    private static ArrayObject GetFunctionSet(ServiceFactory4 factory)
    {
        return factory.GetMediaService().GetFunctions();
    }

    private static ObjectFlagRegistry CreateFlagRegistry(Context6 context, ContextState state, object value)
    {
        return new ObjectFlagRegistry(context);
    }
}
