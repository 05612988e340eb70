/*
 * Creates shape builders, handle sources, encoding providers and timestamped converted results
 * from requests, keys and options.
 */
using System;

internal interface IResourceFactory2
{
    IShapeBuilder Create(FontRequest request);
    IHandleSource CreateWithOptions(NodeKey key, WriteOptions options);
    IEncodingProvider Load(NodeKey key);
    ITimestamped Convert(ConvertSource source, ConvertOptions options);
}
