/// <summary>
/// Loads for a bno request from a stream factory, a path string or an open Stream. Every overload
/// returns the same result type.
/// </summary>
[ComInterfaceType(ComponentPriority.InterfaceIsIDispatch)]
internal interface IResourceLoader2
{
    ofj<edg.edh, bno> Load(bno request, IStreamFactory2 streamFactory);
    ofj<edg.edh, bno> Load(bno request, string path);
    ofj<edg.edh, bno> Load(bno request, System.IO.Stream stream);
}
