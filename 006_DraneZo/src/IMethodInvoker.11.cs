/// <summary>
/// Calls a reflected MethodInfo on a target with an argument array and returns the result as an
/// object.
/// </summary>
internal interface IMethodInvoker
{
    object Invoke(object target, System.Reflection.MethodInfo method, object[] arguments);
}
