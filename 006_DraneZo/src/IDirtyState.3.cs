/*
 * Disposable brush-options sink whose read-only flag can be read and set.
 */
using System;

internal interface IDirtyState : IBrushOptions, IToggleSink, IDisposable
{
	bool IsReadOnly();

	void SetReadOnly(bool readOnly);
}
