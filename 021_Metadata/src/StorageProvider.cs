/*
 * Names a storage location and opens it as a BytePackage with FileMode, FileAccess and FileShare
 * options.
 */
using System.IO;

internal abstract class StorageProvider
{
	public abstract string GetName();

	public abstract string GetPath();

	public abstract BytePackage Open(FileMode mode, FileAccess access, FileShare share);
}
