/*
 * Keeps named in-memory streams, each also registered as an entry of a ZipWriter on the base
 * stream, so Flush writes them out through that writer. OpenOutputFile creates an entry or empties
 * an existing one. Open returns a copy of an existing entry's content, or an entry holding a null
 * stream when the name is unknown.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class StreamStore : IResourceSource3, IConnectionFactory, IDisposable
{
	private Stream baseStream;

	private ZipWriter zipWriter;

	private Dictionary<string, Stream> entries = new Dictionary<string, Stream>();

	public StreamStore(Stream stream)
	{
		baseStream = stream;
		zipWriter = new ZipWriter(stream);
	}

	public StreamEntry Open(string fileName, bool isTemp = false)
	{
		Stream value;
		StreamEntry result;
		if (!entries.TryGetValue(fileName, out value))
		{
			result = new StreamEntry(null, fileName);
		}
		else
		{
			Stream stream = StreamUtil.CopyStream(value, true);
			result = new StreamEntry(stream, fileName);
		}
		return result;
	}

	public StreamEntry OpenOutputFile(string fileName)
	{
		Stream value;
		StreamEntry result;
		if (entries.TryGetValue(fileName, out value))
		{
			// A second opening reuses the stream that is already registered with the zip writer;
			// it is emptied so the earlier content is discarded.
			value.Position = 0L;
			value.SetLength(0L);
			result = new StreamEntry(value, fileName);
		}
		else
		{
			RewindableMemoryStream aed = new RewindableMemoryStream();
			zipWriter.AddEntry(fileName, aed);
			entries.Add(fileName, aed);
			result = new StreamEntry(aed, fileName);
		}
		return result;
	}

	public void Flush()
	{
		zipWriter.Finish();
	}

	public void Dispose()
	{
		// Only the base stream is disposed here; the entry streams and zipWriter are left alone.
		baseStream.Dispose();
	}
}
