/*
 * Disposable, resettable ICloneable resource offering four typed clone variants (shallow, deep,
 * with links, read-only) plus read-only and disposed checks.
 */
using System;
using System.Drawing;
using Bitmap = System.Drawing.Bitmap;

internal interface ICloneableResource : IResettable, ICloneable, IDisposable
{
	bool IsReadOnly();

	bool IsDisposed();

	ICloneableResource CloneShallow();

	ICloneableResource CloneDeep();

	ICloneableResource CloneWithLinks();

	ICloneableResource CloneReadOnly();
}
