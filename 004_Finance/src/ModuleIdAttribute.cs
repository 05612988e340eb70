/*
 * Attribute allowed once per module, carrying one integer kept as Version.
 */
using System;

[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
[Marker]
internal sealed class ModuleIdAttribute : Attribute
{
	public readonly int Version;

	public ModuleIdAttribute(int value)
	{
		Version = value;
	}
}
