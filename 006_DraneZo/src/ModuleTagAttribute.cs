/*
 * Records an integer build number on a module; it may be applied at most once there and is not
 * inherited.
 */
using System;

[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
[ModuleSeal]
internal sealed class ModuleTagAttribute : Attribute
{
	public ModuleTagAttribute(int buildNumber)
	{
		this.BuildNumber = buildNumber;
	}

	public readonly int BuildNumber;
}
