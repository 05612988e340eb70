/// <summary>
/// Disposable data source that exposes a vqz reader.
/// </summary>
internal interface IResourceStream : IDataSource, System.IDisposable
{
	vqz GetReader();
}
