/*
 * Disposable style-cache contract that accepts CSS declarations, returns an output declaration,
 * clears either all state or the state of one pseudo-element, and closes.
 */
using System;

internal interface IContentWriter2 : IStyleCache, IDisposable
{
	void Write(CssStyleDeclaration declaration);

	ICssStyleDeclaration GetOutput();

	void Clear();

	void Clear(PseudoElement pseudoElement);

	void Close();
}
