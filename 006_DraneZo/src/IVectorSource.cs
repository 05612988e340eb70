/*
 * Disposable component giving an image source and an array of double values.
 */
using System;

internal interface IVectorSource : ComponentBase, IDisposable
{
	IImageSource2 GetSource();

	double[] GetValues();
}
