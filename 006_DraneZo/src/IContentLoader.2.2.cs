/*
 * Three LoadContent overloads take a ContentHandle plus a stream provider, a string or a Stream.
 * Each returns a LoadResult pairing a status kind with a handle.
 */
using System.IO;

internal interface IContentLoader
{
    //
    // Instance methods
    //
    LoadResult<ContentLoadStatus.Kind, ContentHandle> LoadContent(ContentHandle p0, IStreamProvider3 p1);

    LoadResult<ContentLoadStatus.Kind, ContentHandle> LoadContent(ContentHandle p0, string p1);

    LoadResult<ContentLoadStatus.Kind, ContentHandle> LoadContent(ContentHandle p0, Stream p1);
}
