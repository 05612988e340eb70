/*
 * Disposable texture handle carrying a settable ITransformMatrix and a handle object.
 */
using System;

interface ITransformable : TextureHandle, IDisposable
{
	ITransformMatrix TransformMatrix { get; set; }

	object GetHandle();
}
