/*
 * Disposable, cloneable resource reporting open and locked state, whose clone, acquire, release
 * and reset each return an IClonableResource.
 */
using System;

internal interface IClonableResource : ILogHandlerSource, ICloneable, IDisposable
{
	bool IsOpen();

	bool IsLocked();

	IClonableResource CloneResource();

	IClonableResource Acquire();

	IClonableResource Release();

	IClonableResource Reset();
}
