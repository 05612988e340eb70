internal sealed partial class IlInterpreter
{
    /// <summary>
    /// Takes a call target and its argument array and returns the call's result.
    /// </summary>
    private delegate object CompiledCall(object target, object[] arguments);

    private struct ExecutionState
    {
        public bool IsEnabled;
    }

    private delegate void HookHandle(IlInterpreter interpreter, StackItem item);
}
