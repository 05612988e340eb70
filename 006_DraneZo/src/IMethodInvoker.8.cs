/*
 * Calls a reflected MethodInfo on a target with an argument array and returns its result.
 */
using System.Reflection;

internal interface IMethodInvoker
{
    object Invoke(object target, MethodInfo method, object[] arguments);
}
