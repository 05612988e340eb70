/*
 * Method-only attribute, at most one per method and inherited, that holds one name string hidden
 * from debugger views.
 */
using System;
using System.Diagnostics;

[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
internal sealed class MethodLabelAttribute : Attribute
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public readonly string MethodName;

	public MethodLabelAttribute(string methodName)
	{
		MethodName = methodName;
	}
}
