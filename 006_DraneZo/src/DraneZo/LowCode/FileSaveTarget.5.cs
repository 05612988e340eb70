namespace DraneZo.LowCode;

/// <summary> The file save target. </summary>
public class FileSaveTarget : ISaveTarget
{
	/// <summary>
	/// Fixed at construction and not validated here; a null path is kept as given.
	/// </summary>
	private readonly string path;

    /// <summary> Initializes a new instance of the <see cref="T:DraneZo.LowCode.FileSaveTarget" /> class. </summary>
    /// <param name="path"> The path to the file. </param>
    public FileSaveTarget(string path)
	{
		this.path = path;
	}

	/// <inheritdoc cref="P:DraneZo.LowCode.ISaveTarget.SaveTarget" />
	public DataType SaveTarget => DataType.File;

    /// <summary> Gets the path to the saved file. </summary>
    public string Path => path;
}
