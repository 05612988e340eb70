/*
 * Disposable node that gives out a ciq resource.
 */
using System;
internal interface IResourceHandle2 : IDocumentNode3, IDisposable
{
	ciq GetResource();
}
