/*
 * Loads a named resource from a stream or a path into a TargetHandle.
 */
using System.IO;

internal interface IResourceLoader2
{
    TargetHandle Load(Stream stream, string name, ResourceLoadOptions options);

    TargetHandle Load(string path, string name, ResourceLoadOptions options);
}
