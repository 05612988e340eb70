/*
 * Empty marker attribute for classes, structs and interfaces, allowed once per type and inherited.
 */
using System;

[AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = true)]
internal sealed class InternalMarkerAttribute : Attribute
{
}
