/// <summary>
/// Abstract loader producing a typed resource wrapper from a typed value, for reference types only.
/// </summary>
internal abstract class ResourceLoaderBase {
    public abstract mgx<T> LoadResource<T>(IValueBase<T> value) where T : class;
}
