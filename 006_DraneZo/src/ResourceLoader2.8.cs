/// <summary>
/// Abstract loader whose LoadResources yields an IBufferHandle as an AsyncTask.
/// </summary>
internal abstract class ResourceLoader2
{
    internal abstract AsyncTask<IBufferHandle> LoadResources();
}
