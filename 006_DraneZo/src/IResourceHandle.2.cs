/*
 * Disposable handle whose Acquire method returns a dbo.
 */
using System;

internal interface IResourceHandle : IDisposable
{
  dbo Acquire();
}
