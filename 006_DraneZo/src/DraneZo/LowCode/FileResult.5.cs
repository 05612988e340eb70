using System.IO;

namespace DraneZo.LowCode;

/// <summary> Represents the result as file. </summary>
public sealed class FileResult : IOperationResult
{
	private string path;

    /// <summary> Initializes a new instance of the <see cref="T:DraneZo.LowCode.FileResult" /> class. </summary>
    /// <param name="path">The path to the file.</param>
    internal FileResult(string path)
	{
		// Internal, so only library code creates file results.
		this.path = path;
	}

    /// <summary> Gets a operation result type is file. </summary>
	public bool IsFile => true;

    /// <summary> Gets a operation result type is stream. </summary>
	public bool IsStream => false;

    /// <summary> Gets a operation result type is string. </summary>
	public bool IsString => false;

    /// <summary> Gets the result of operation as <see cref="T:System.Object" />. </summary>
    /// <remarks>If <see cref="P:DraneZo.LowCode.FileResult.IsFile" /> is <see langword="true" />, returns the path to the result file. The path will look like this: C:/Result/ConverterResult.pdf</remarks>
    public object Data => path;

    /// <summary> Operation result as a path to the file. </summary>
    /// <returns>Returns the value as a path to the file if available, otherwise <see langword="null" />.</returns>
    public string ToFile()
	{
		// IsFile is always true for this type, so this always returns the path.
		if(IsFile) 
		{
			return Data as string;
		}
		return null;
	}

    /// <summary> Operation result as the stream. </summary>
    /// <returns>Returns the resulting stream if available, otherwise <see langword="null" />.</returns>
    public Stream ToStream()
	{
		// Data is always the path string here, so this always returns null.
		return Data as Stream;
	}
}
