/// <summary>
/// Creates resources by kind and name for a render context, and exposes index, cache and output.
/// </summary>
internal interface IResourceFactory
{
    ITypeResolver3 CreateResource(RenderContext2 context, ushort kind, string name);
    ResourceIndex GetIndex();
    IConfigStore GetCache();
    IOutputSink2 GetOutput();
}
