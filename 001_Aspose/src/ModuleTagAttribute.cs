/*
 * Module-level attribute that carries one integer; a module can have at most one, and it is not
 * inherited.
 */
using System;
using System.Diagnostics;

[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
[DataFlag]
internal sealed class ModuleTagAttribute : Attribute
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public readonly int Value;

	public ModuleTagAttribute(int value)
	{
		Value = value;
	}
}
