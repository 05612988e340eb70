/// <summary>
/// Binding node whose constructor sets its input to a string function library over the same context
/// and scope.
/// </summary>
internal sealed class ControlWrapper : ValueBindingNode
{
    public ControlWrapper(IRenderContext3 context, VariableScope scope, string name) : base(context, scope, name)
    {
        SetInput(new StringFunctionLibrary(context, StringDecoder2.GetString(1580889783), scope as ScriptValue));
    }
}
