/// <summary>
/// Writable target that saves itself to a Stream and accepts stream options.
/// </summary>
internal interface IStreamTarget : IWritable
{
    void Save(System.IO.Stream stream);
    void Configure(IStreamOptions options);
}
