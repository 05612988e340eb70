/*
 * Serves files from a packed stream of items. On first use every item is read into a
 * RelativeFolderArchive rooted at the normalized folder. After that, Open copies one entry into
 * memory and Split lists entry names. Dispose closes the stream passed in.
 */
using System;
using System.IO;
using System.Linq;

internal sealed class EmbeddedFileProvider : IStreamOpener, IDisposable, ISplitter
{
	private Stream stream;

	private ItemReader reader;

	private string rootFolder;

	private RelativeFolderArchive archive;

	public EmbeddedFileProvider(Stream stream, string rootFolder)
	{
		this.stream = stream;
		reader = new ItemReader(stream);
		this.rootFolder = rootFolder.Trim(new char[3] { ' ', '\\', PathStreamTree.Separator }).Replace('\\', PathStreamTree.Separator);
	}

	public ArchiveEntry Open(string path, bool option = false)
	{
		EnsureLoaded();
		// The path is normalized like the root folder: spaces, backslashes and separators are
		// trimmed from both ends, and inner backslashes become the separator. A path that isn't
		// found still gives an entry, with a null stream.
		Stream entryStream = archive.OpenStream(path.Trim(new char[3] { ' ', '\\', PathStreamTree.Separator }).Replace('\\', PathStreamTree.Separator), option);
		if (entryStream == null)
		{
			return new ArchiveEntry(null, path);
		}
		return new ArchiveEntry(StreamCopier3.CopyToMemory(entryStream, false), path);
	}

	public string[] Split(string folder, string pattern = null)
	{
		EnsureLoaded();
		return archive.ListEntries(folder, pattern).ToArray();
	}

	private void EnsureLoaded()
	{
		if (archive != null)
		{
			return;
		}
		archive = new RelativeFolderArchive(rootFolder);
		while (reader.MoveNext())
		{
			// Each item is read as a string, its content, then a second string, and this read
			// order has to match the stream layout.
			archive.AddEntry(reader.ReadString(), reader.ToMemoryStream(), reader.ReadString());
		}
	}

	public void Dispose()
	{
		stream.Dispose();
	}
}
