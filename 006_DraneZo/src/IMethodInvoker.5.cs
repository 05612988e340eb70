/*
 * Calls a MethodInfo on a target object with an argument array and returns the result.
 */
using System.Reflection;

internal interface IMethodInvoker
{
	object Invoke(object p0, MethodInfo p1, object[] p2);
}
