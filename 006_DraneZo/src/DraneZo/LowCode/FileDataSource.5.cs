namespace DraneZo.LowCode;

/// <summary> The file data source. </summary>
public sealed class FileDataSource : IDataSource
{
	/// <summary>
	/// Fixed at construction and not validated here; a null path is kept as given.
	/// </summary>
	private readonly string path;

    /// <summary> Initializes a new instance of the <see cref="T:DraneZo.LowCode.FileDataSource" /> class. </summary>
    /// <param name="path"> The path to the file. </param>
    public FileDataSource(string path)
	{
		this.path = path;
	}

	/// <inheritdoc cref="P:DraneZo.LowCode.IDataSource.DataType" />
	public DataType DataType => DataType.File;

    /// <summary> Gets the path to the data file. </summary>
    public string Path => path;
}
