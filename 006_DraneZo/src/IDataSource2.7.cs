/// <summary>
/// Data source that returns a stream and a reader, reports whether it is open and readable, and can
/// be closed.
/// </summary>
internal interface IDataSource2 {
	DataStream GetStream();
	DataReader GetReader();
	bool IsOpen();
	bool IsReadable();
	void Close();
}
