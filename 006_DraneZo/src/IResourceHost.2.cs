/*
 * Disposable xzd that hands out an hpx resource.
 */
using System;

internal interface IResourceHost : xzd, IDisposable
{
	hpx GetResource();
}
