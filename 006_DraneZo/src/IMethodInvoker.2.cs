/// <summary>
/// Calls a reflected method on a target object with an argument array and returns the call's result
/// as an object.
/// </summary>
internal interface IMethodInvoker {
    object Invoke(object target, System.Reflection.MethodInfo method, object[] arguments);
}
