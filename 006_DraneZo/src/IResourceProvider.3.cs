using System;

/// <summary>
/// Disposable resource owner; callers dispose it when finished.
/// </summary>
internal interface IResourceProvider : IResourceOwner, IDisposable
{
    ResourceHandle GetResource();
}
