/// <summary>
/// Loads data from a stream, from a file path, or from a stream with options.
/// </summary>
internal interface IDataSource2
{
    void Load(global::System.IO.Stream stream);
    void LoadFile(string path);
    void LoadWithOptions(global::System.IO.Stream stream, global::oph options);
}
