/*
 * Disposable scene node that can open a reader over its content, returned as a cks.
 */
using System;

interface ICursorSource : ISceneNode, IDisposable
{
	cks OpenReader();
}
