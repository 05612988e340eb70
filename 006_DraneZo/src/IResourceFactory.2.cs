using DraneZo;

/// <summary>
/// One factory for path builders, font handle and encoding sources, and timers.
/// </summary>
internal interface IResourceFactory
{
    IPathBuilder5 CreatePathBuilder(wpk source);

    IHandleSource CreateHandleSource(FontLoader loader, WriteOptions options);

    IEncodingSource CreateEncodingSource(FontLoader loader);

    ITimer CreateTimer(DataStream stream, abfm settings);
}
