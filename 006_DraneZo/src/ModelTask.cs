/// <summary>
/// Value binding node whose input is a global function call.
/// </summary>
internal sealed class ModelTask : ValueBindingNode
{
    /// <summary>
    /// Initializes the node and sets its input.
    /// </summary>
    public ModelTask(IRenderContext3 context, VariableScope scope, string name) : base(context, scope, name)
    {
        // The scope is passed only when it is a ScriptValue; any other scope gives null here.
        SetInput(new GlobalFunctions(context, null, StringDecoder2.GetString(1580889783), scope as ScriptValue));
    }
}
