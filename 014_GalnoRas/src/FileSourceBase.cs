/*
 * Lets a FileInfo convert implicitly to a source by wrapping it in FileInfoSource.
 */
#pragma warning disable 1591

internal abstract class FileSourceBase : StorageProvider
{
	protected FileSourceBase()
	{
	}
	public static implicit operator FileSourceBase(System.IO.FileInfo fileInfo)
	{
		return new FileInfoSource(fileInfo);
	}
}
