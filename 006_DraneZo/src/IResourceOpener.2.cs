/*
 * Disposable opener over aml that turns an oph request into an lra.
 */
using System;

internal interface IResourceOpener : aml, IDisposable
{
	lra Open(oph request);
}
