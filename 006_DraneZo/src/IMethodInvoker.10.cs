/*
 * Calls a reflected method on a target with arguments and returns its result.
 */
using System.Reflection;

internal interface IMethodInvoker
{
object InvokeMethod(object target, MethodInfo method, object[] args);
}
