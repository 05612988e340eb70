/*
 * Disposable holder that hands out an ajl context.
 */
using System;

internal interface IResourceHolder : IDisposable
{
	ajl GetContext();
}
