/*
 * Marker attribute with no data, applied once per class and inherited by subclasses.
 */
using System;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
internal sealed class ReflectionSkipAttribute : Attribute
{
    internal ReflectionSkipAttribute()
    {
    }
}
