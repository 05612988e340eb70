/*
 * Contract that runs a reflected method on a target with an argument array and returns the result.
 */
using System.Reflection;

#pragma warning disable 1591

namespace DraneZo;

internal interface IMethodInvoker
{
    object Invoke(object target, MethodInfo method, object[] args);
}
