/*
 * Invokes a reflected method on a target with an argument array and returns the result.
 */
using System.Reflection;

internal interface IMethodInvoker
{
    object Invoke(object target, MethodInfo method, object[] arguments);
}
