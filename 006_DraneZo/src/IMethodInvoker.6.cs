/*
 * Calls a reflected method on a target object with an argument array.
 */
using System.Reflection;

internal interface IMethodInvoker
{
	object Invoke(object target, MethodInfo method, object[] arguments);
}
