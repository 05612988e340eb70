/*
 * Disposable buffer contract that exposes an image source header and its sample values as a double
 * array.
 */
using System.Runtime.ExceptionServices;

internal interface ISampleReader : IBuffer, System.IDisposable
{
	IImageSource GetHeader();

	double[] GetSamples();
}
