/*
 * Content source that is also a PDF element and an item provider, adding integer Mode and Index
 * values that can be read and written.
 */
using System;

interface IIndexedSource : IContentSource, IPdfElement, IDisposable, IItemProvider
{
	int GetMode();

	void SetMode(int p0);

	int GetIndex();

	void SetIndex(int p0);
}
