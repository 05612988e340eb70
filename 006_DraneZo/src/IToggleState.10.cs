/*
 * Disposable tree builder and toggle sink with active and locked flags that can be read and set.
 */
using System;

internal interface IToggleState : ITreeBuilder, IToggleSink, IDisposable
{
	bool IsActive();

	void SetActive(bool active);

	bool IsLocked();

	void SetLocked(bool locked);
}
