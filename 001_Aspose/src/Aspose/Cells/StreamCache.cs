/*
 * Tracks package parts by path, with keys compared case-insensitively, and writes their buffers
 * into an archive. Commit writes a part immediately. Queue registers a part and defers writing
 * until FlushPending. Both register the path with IDictionary.Add, so registering the same path
 * twice throws. After a part is written, its buffer is closed and detached, while the part stays
 * registered for lookup and enumeration.
 */
namespace Aspose.Cells;

using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed class StreamCache : IEnumerable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ArchiveWriter writer;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly IDictionary parts;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ArrayList pending = new ArrayList();

	public StreamCache(ArchiveWriter archiveWriter)
	{
		writer = archiveWriter;
		parts = CollectionHelper.CreateCaseInsensitiveTable();
	}

	public int EntryCount()
	{
		return parts.Count;
	}

	public void Commit(PackagePart2 part)
	{
		// Rewinds the buffer so that AddEntry reads it from the start.
		part.GetBuffer().Position = 0L;
		writer.AddEntry(TrimLeadingSlash(part.GetPath()), part.GetBuffer());
		part.GetBuffer().Close();
		part.SetBuffer(null);
		parts.Add(part.GetPath(), part);
	}

	public void Queue(PackagePart2 part)
	{
		part.GetBuffer().Position = 0L;
		pending.Add(part);
		// The part becomes visible through Contains and the indexer before its data is written.
		parts.Add(part.GetPath(), part);
	}

	public void FlushPending()
	{
		foreach (PackagePart2 item in pending)
		{
			// Rewinds again, so the entry is complete even if the buffer was read after it was
			// queued.
			item.GetBuffer().Position = 0L;
			writer.AddEntry(TrimLeadingSlash(item.GetPath()), item.GetBuffer());
			item.GetBuffer().Close();
			item.SetBuffer(null);
		}
		// Only the queue is cleared; flushed parts stay registered.
		pending.Clear();
	}

	public bool Contains(string path)
	{
		return parts.Contains(path);
	}

	[IndexerName("Item")]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public PackagePart2 this[string path] => (PackagePart2)parts[path];

	[MarkerAttribute2]
	IEnumerator IEnumerable.GetEnumerator()
	{
		return parts.Values.GetEnumerator();
	}

	private static string TrimLeadingSlash(string path)
	{
		// Archive entry names drop leading slashes while dictionary keys keep them; for example,
		// "/a/b.xml" is written as "a/b.xml".
		return path.TrimStart('/');
	}
}
