/*
 * Opens named resource streams and reports whether the loader is available.
 */
using System.IO;

internal interface IResourceLoader2
{
    Stream OpenStream(string name);
    bool IsAvailable();
}
