/*
 * A module-level attribute, at most one per module, that carries a read-only integer priority.
 */
using System;

[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
[Marker]
internal sealed class PriorityAttribute : Attribute
{
    public readonly int Priority;

    public PriorityAttribute(int a)
    {
        Priority = a;
    }
}
