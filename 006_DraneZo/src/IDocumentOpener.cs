using System;

/// <summary>
/// Because it extends IDisposable, the opener itself must be disposed by its owner.
/// </summary>
internal interface IDocumentOpener : IResourceOpener, IDisposable
{
    abfy Open(string path);
}
