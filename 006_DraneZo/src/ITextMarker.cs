/*
 * Disposable render target and chain enumerator that has text and a settable visibility flag.
 */
using System;

internal interface ITextMarker : IRenderTarget, IChainEnumerator, IStateful, IDisposable
{
	string GetText();

	bool IsVisible();

	void SetVisible(bool visible);
}
