/*
 * An attribute that carries one integer version, applies once per module and is not inherited.
 */
using System;

[AttributeUsageAttribute(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]  
internal sealed class ModuleVersionAttribute : Attribute
{
    public readonly int Version;

    public ModuleVersionAttribute(int version)
    {
        this.Version = version;
    }
}
