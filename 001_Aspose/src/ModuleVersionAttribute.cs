/*
 * Attribute allowed once per module, not inherited, holding a read-only integer version.
 */
using System;

[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false), Marker]
internal sealed class ModuleVersionAttribute : Attribute
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public readonly int Version;

	public ModuleVersionAttribute(int c)
	{
		this.Version = c;
	}
}
