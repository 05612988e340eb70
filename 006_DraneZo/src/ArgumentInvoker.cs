internal sealed partial class ArgumentInvoker
{
    /// <summary>
    /// Callback shape that takes a target and an argument array and returns an object.
    /// </summary>
    private delegate object InvokeCallback(object target, object[] arguments);
}
