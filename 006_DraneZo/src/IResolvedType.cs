/*
 * Disposable, script-exposed contract that exposes a read-only fill kind named Type.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Exposed)]
internal interface IResolvedType : IDisposable
{
	FillKind2 Type { get; }
}
