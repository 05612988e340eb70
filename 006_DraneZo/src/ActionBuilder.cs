/// <summary>
/// Binding node with an input and an output function.
/// </summary>
internal sealed class ActionBuilder : ValueBindingNode
{
    public ActionBuilder(IRenderContext3 context, VariableScope scope, string name)
        : base(context, scope, name)
    {
        // The two functions receive null when the scope is not a ScriptValue.
        ScriptValue value = scope as ScriptValue;
        SetInput(new GlobalFunctions(context, null, StringDecoder2.GetString(1580889783), value));
        SetOutput(new GlobalFunctions(context, null, StringDecoder2.GetString(1580888505), value));
    }
}
