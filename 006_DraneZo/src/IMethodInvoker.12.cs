/*
 * Invokes a reflected MethodInfo on a target with an argument array and returns an object.
 */
using System.Reflection;

internal interface IMethodInvoker
{
	object Invoke(object target, MethodInfo method, object[] arguments);
}
