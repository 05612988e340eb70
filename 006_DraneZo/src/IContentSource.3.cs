/*
 * Disposable content node that supplies a viewport size and a dash array of doubles.
 */
using System;

internal interface IContentSource : IContentNode, IDisposable
{
	ViewportSize GetViewport();

	double[] GetDashArray();
}
