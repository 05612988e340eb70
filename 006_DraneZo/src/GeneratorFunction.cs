/*
 * Defines a callable whose invocation produces a generator object instead of running a body
 * directly. The constructor creates an ElementBinding that refers back to this function, and uses
 * that binding as the owner and as the content of a fully locked cell. A second, configurable cell
 * holds the value one.
 */
#pragma warning disable 1591
internal sealed partial class GeneratorFunction : BaseNode
{
    /// <summary>
    /// The class-name string value is created once and shared by every instance.
    /// </summary>
    static GeneratorFunction() { className = new StringValue2(StringTable.Get(620526542)); }
    internal GeneratorFunction(Context var_connection, ExecutionAgent var_agent, ArrayFunctions var_arrayFunctions, TargetNode var_target) : base(var_connection, var_agent, className) { SetHostContext(new ElementBinding(var_connection, this, var_arrayFunctions, var_target)); owner = GetHostContext(); endBuffer = new CellValue((Value)GetHostContext(), BindingMode.AllForbidden); startBuffer = new CellValue((Value)ValueFactory.One, BindingMode.Configurable); }
    internal ElementBinding GetHostContext() { return hostContext; }
    private void SetHostContext(ElementBinding var_value) { hostContext = var_value; }
    /// <summary>
    /// Call only forwards to CreateGenerator; note that the two methods take args and thisObj in
    /// opposite order.
    /// </summary>
    public override Value Call(Value thisObj, Value[] args) { return CreateGenerator(args, thisObj); }
    /// <summary>
    /// The body is evaluated by the intrinsic function evaluator in Generator mode, which returns
    /// the object handed back to the caller.
    /// </summary>
    public override ObjectInstance CreateGenerator(Value[] args, Value thisObj) { return Engine.GetIntrinsics().GetFunctionEvaluator().EvaluateBody(this, thisObj, FunctionKind.Generator, args); }
}
