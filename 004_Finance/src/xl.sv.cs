/*
 * A module-level attribute, allowed at most once per module, that carries one integer version.
 */
using System;

[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
[MarkerAttribute2]
internal sealed class ModuleSettingsAttribute : Attribute
{
    public readonly int version;

    public ModuleSettingsAttribute(int version)
    {
        this.version = version;
    }
}
