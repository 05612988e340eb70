/*
 * COM-visible disposable object exposing its BrushKind through a read-only Type property.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
[ComVisibleAttribute(true)]
[PriorityAttribute(PriorityLevel.High)]
internal interface ITypedObject : System.IDisposable
{
BrushKind Type { get; }
}
