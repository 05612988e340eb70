/*
 * Marker attribute carrying no data, allowed once per method and inherited by overriding methods.
 */
using System;
#pragma warning disable CS1591, CS0419, CS1574, CS1580, CS0618
namespace Aspose.Cells;
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
internal sealed class MethodMarkerAttribute : Attribute
{
    public MethodMarkerAttribute()
    {
    }
}
