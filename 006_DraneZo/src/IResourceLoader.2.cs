/*
 * Disposable finder that returns a FoundFile for a path, with an optional recursive search.
 */
using System;

internal interface IResourceLoader : IDisposable
{
    FoundFile Find(string path, Boolean recursive);
}
