/*
 * Disposable typed resource that also reports its name as a string.
 */
using System;

internal interface INamedResource : ITypedResource, IDisposable
{
	string GetName();
}
