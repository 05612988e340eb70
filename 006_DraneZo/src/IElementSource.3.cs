/*
 * Disposable resource loader that also looks up a file by path and returns a FoundFile.
 */
using System;

internal interface IElementSource : IResourceLoader, System.IDisposable
{
    FoundFile FindFile(string path);
}
