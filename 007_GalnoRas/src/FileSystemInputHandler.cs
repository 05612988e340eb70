/*
 * Serves files and directory listings from a storage folder given at construction. GetFile checks
 * the guid and resolves it under the storage root through GetStorageFilePath. It then copies the
 * whole file into a MemoryStream rewound to 0, so the caller gets an in-memory copy and no file
 * handle stays open. LoadFileTree resolves a relative path through ResolvePath and returns
 * directories first, then files. Both resolvers throw when the full form of the path falls outside
 * the storage root.
 */
using GalnoRas.Annotation.Domain;
using GalnoRas.Annotation.Domain.Options;
using GalnoRas.Annotation.Exception;
using GalnoRas.Annotation.Handler.Input;
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class FileSystemInputHandler : IInputDataHandler
{
	private readonly string storagePath;

	public FileSystemInputHandler(string path)
	{
		// Forward slashes become backslashes before any path is combined; a null path throws here.
		this.storagePath = path.Replace('/', '\\');
	}

	public Stream GetFile(string guid)
	{
		if (string.IsNullOrEmpty(guid))
		{
			throw new GuidNotSpecifiedException("Guid cannot be null or empty.");
		}
		string str = this.GetStorageFilePath(guid);
		if (!File.Exists(str))
		{
			throw new GalnoRas.Annotation.Exception.IOException(string.Format("File {0} is not exist.", str));
		}
		MemoryStream memoryStream = new MemoryStream();
		try
		{
			using (FileStream fileStream = new FileStream(str, FileMode.Open, FileAccess.Read))
			{
				// Copies in 32768-byte chunks; the final zero-length read writes nothing and ends
				// the loop.
				byte[] numArray = new byte[0x8000];
				int num;
				do
				{
					num = fileStream.Read(numArray, 0, (int)numArray.Length);
					memoryStream.Write(numArray, 0, num);
				}
				while (num > 0);
			}
		}
		catch (System.IO.IOException ex)
		{
			// Only the message is kept when the system IOException is rethrown as the library's
			// own IOException type.
			throw new GalnoRas.Annotation.Exception.IOException(ex.Message);
		}
		// Rewinding is required; without it a reader would start at the end and see no data.
		memoryStream.Position = 0;
		return memoryStream;
	}

	public FileDescription GetFileDescription(string guid)
	{
		// Builds the description from the guid alone, without touching the file system.
		return new FileDescription(guid);
	}

	public DateTime GetLastModificationDate(string guid)
	{
		// The guid still passes the storage-root check, so an escaping guid throws here too, but
		// the file's existence is not checked.
		return File.GetLastWriteTime(this.GetStorageFilePath(guid));
	}

	private string GetStorageFilePath(string guid)
	{
		// With storage path "C:\data" and guid "..\x.txt", the full path is "C:\x.txt", which does
		// not start with "C:\data\", so the call throws.
		string path = Path.Combine(this.storagePath, guid);
		string basePath = Path.GetFullPath(string.IsNullOrEmpty(this.storagePath) ? "." : this.storagePath);
		// The trailing separator keeps a sibling folder such as "C:\data2" from passing as inside
		// "C:\data". An empty storage path makes the current directory the root.
		if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
		{
			basePath = basePath + Path.DirectorySeparatorChar;
		}
		if (!Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
		{
			throw new GalnoRas.Annotation.Exception.IOException(string.Format("File {0} is outside of the storage path.", guid));
		}
		// The combined path is returned, not the normalized full path; the comparison above
		// ignores case.
		return path;
	}

	public List<FileDescription> LoadFileTree(FileTreeOptions options)
	{
		string str = this.ResolvePath(options.Path);
		// Directories are listed ahead of files; neither list is sorted here.
		List<FileDescription> fileDescriptions = FileSystemInputHandler.CreateDescriptions(Directory.GetDirectories(str), true);
		List<FileDescription> fileDescriptions1 = FileSystemInputHandler.CreateDescriptions(Directory.GetFiles(str), false);
		List<FileDescription> fileDescriptions2 = new List<FileDescription>(fileDescriptions);
		fileDescriptions2.AddRange(fileDescriptions1);
		return fileDescriptions2;
	}

	private static List<FileDescription> CreateDescriptions(string[] paths, bool isDirectory)
	{
		FileDescription fileDescription;
		List<FileDescription> fileDescriptions = new List<FileDescription>();
		string[] strArray = paths;
		for (int i = 0; i < (int)strArray.Length; i++)
		{
			string str = strArray[i];
			if (isDirectory)
			{
				DirectoryInfo directoryInfo = new DirectoryInfo(str);
				fileDescription = new FileDescription(directoryInfo.FullName, directoryInfo.Name, true)
				{
					LastModificationDate = directoryInfo.LastWriteTime
				};
			}
			else
			{
				FileInfo fileInfo = new FileInfo(str);
				fileDescription = new FileDescription(fileInfo.FullName, fileInfo.Name, false)
				{
					LastModificationDate = fileInfo.LastWriteTime,
					Size = fileInfo.Length
				};
			}
			fileDescriptions.Add(fileDescription);
		}
		return fileDescriptions;
	}

	private string ResolvePath(string path)
	{
		// A missing storage path is tolerated only for rooted paths, which Path.Combine returns
		// unchanged.
		if (string.IsNullOrEmpty(this.storagePath) && !Path.IsPathRooted(path))
		{
			throw new StoragePathNotSpecifiedException("Storage path is null.");
		}
		string str = Path.Combine(this.storagePath, path);
		string basePath = Path.GetFullPath(string.IsNullOrEmpty(this.storagePath) ? "." : this.storagePath);
		if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
		{
			basePath = basePath + Path.DirectorySeparatorChar;
		}
		// The separator appended here lets the root itself pass: with root "C:\data" and path "",
		// "C:\data" plus "\" equals the base, whereas comparing it without the separator would
		// fail.
		if (!(Path.GetFullPath(str) + Path.DirectorySeparatorChar).StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
		{
			throw new GalnoRas.Annotation.Exception.IOException(string.Format("Path {0} is outside of the storage path.", path));
		}
		return str;
	}
}
