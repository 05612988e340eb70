/*
 * Writes a sequence of named entries into an archive on an underlying stream, exposed as a
 * write-only Stream. CreateEntry closes the previous entry and prepares a new one, but its header
 * is deferred. The first WriteByte or Write commits that header and builds the per-entry writer
 * pipeline. Closing an entry that never received data commits it as an empty entry. Close, Dispose
 * or Finish close the last entry and hand the collected entry list to ArchiveFinalizer. Most
 * refused calls set a faulted flag, after which finishing writes no trailer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Security.Cryptography;
using System.Text;

internal sealed class ArchiveEntryStream : Stream
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private CompressionMethod compressionMethod;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private CompressionLevel2 compressionLevel;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private WriteOptions writeOptions;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string archiveComment;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Stream baseStream;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ArchiveEntry currentEntry;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ArchiveFormat archiveFormat;

	/// <summary>
	/// Keyed by entry name and filled only when a header is committed; EnsureUniqueEntry uses it to
	/// refuse a name already written.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Hashtable entriesByName;

	/// <summary>
	/// Committed entries in write order; this is the list ArchiveFinalizer receives.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<ArchiveEntry> entries;

	/// <summary>
	/// Counts committed entries; CommitEntryHeader checks it against the 65534 limit.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int entryCount;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private EntryTimestamps entryTimestamps;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool leaveBaseStreamOpen;

	/// <summary>
	/// Set by Dispose and FinishArchive. Once true, writes and changes to comment or format throw,
	/// and Dispose returns at once.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool finished;

	/// <summary>
	/// Set just before most exceptions thrown here. A faulted stream skips closing the current
	/// entry and writing the trailer.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool faulted;

	/// <summary>
	/// Becomes true when any closed entry reports vrc() == 1; a result of 2 leaves it unchanged.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool anyEntryFlagged;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool finalizeResult;

	/// <summary>
	/// These three pipeline objects come from committing a header. They are handed back to the
	/// entry when it closes and are then cleared, so they only ever belong to currentEntry.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ForwardOnlyStream forwardStream;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Stream entryStream;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private EntryWriter entryWriter;

	/// <summary>
	/// True from CreateEntry until the first write or the entry's close, so that an entry with no
	/// data still gets a header, committed as empty.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool headerPending;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string name;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Encoding textEncoding = Encoding.GetEncoding(StringTable.xjd(-301938611));

	public ArchiveEntryStream(Stream stream)
		: this(stream, leaveOpen: false)
	{
	}

	public ArchiveEntryStream(Stream stream, bool leaveOpen)
	{
		// A stream that cannot be read is wrapped in ForwardOnlyStream. Dispose later takes the
		// stream to close from the wrapper's bjlm() and disposes the wrapper itself.
		baseStream = (stream.CanRead ? stream : new ForwardOnlyStream(stream));
		compressionMethod = CompressionMethod.bjfp;
		compressionLevel = CompressionLevel2.CompressionLevelBestCompression;
		entriesByName = new Hashtable();
		entries = new List<ArchiveEntry>();
		archiveFormat = ArchiveFormat.crx;
		leaveBaseStreamOpen = leaveOpen;
		writeOptions = (WriteOptions)0;
	}

	public override string ToString()
	{
		return string.Format(StringTable.xjd(-301939735), name, leaveBaseStreamOpen);
	}

	public CompressionMethod GetCompressionMethod()
	{
		return compressionMethod;
	}

	public void SetCompressionMethod(CompressionMethod value)
	{
		compressionMethod = value;
	}

	public CompressionLevel2 GetCompressionLevel()
	{
		return compressionLevel;
	}

	public void SetCompressionLevel(CompressionLevel2 value)
	{
		compressionLevel = value;
	}

	public string GetArchiveComment()
	{
		return archiveComment;
	}

	public void SetArchiveComment(string value)
	{
		// Comment and format feed the trailer, so they can no longer change once the archive is
		// finished.
		if (finished)
		{
			faulted = true;
			throw new InvalidOperationException(StringTable.xjd(-301939771));
		}
		archiveComment = value;
	}

	public ArchiveFormat GetArchiveFormat()
	{
		return archiveFormat;
	}

	public void SetArchiveFormat(ArchiveFormat value)
	{
		if (finished)
		{
			faulted = true;
			throw new InvalidOperationException(StringTable.xjd(-301939771));
		}
		archiveFormat = value;
	}

	public Encoding GetTextEncoding()
	{
		return textEncoding;
	}

	public void SetTextEncoding(Encoding value)
	{
		textEncoding = value;
	}

	public EntryTimestamps GetEntryTimestamps()
	{
		return entryTimestamps;
	}

	public void SetEntryTimestamps(EntryTimestamps value)
	{
		entryTimestamps = value;
	}

	public static Encoding GetDefaultEncoding()
	{
		return Encoding.GetEncoding(StringTable.xjd(-301938611));
	}

	/// <summary>
	/// Only committed entries are in entriesByName. CreateEntry commits the previous entry before
	/// calling this, so every earlier entry is covered.
	/// </summary>
	private void EnsureUniqueEntry(ArchiveEntry entry)
	{
		if (entriesByName.ContainsKey(entry.vqy()))
		{
			faulted = true;
			throw new ArgumentException(string.Format(StringTable.xjd(-301939941), entry.vqy()));
		}
	}

	internal Stream GetBaseStream()
	{
		return baseStream;
	}

	public override void WriteByte(byte value)
	{
		if (finished)
		{
			faulted = true;
			throw new InvalidOperationException(StringTable.xjd(-301939771));
		}
		// Data needs an entry opened by CreateEntry first.
		if (currentEntry == null)
		{
			faulted = true;
			throw new InvalidOperationException(StringTable.xjd(-301939870));
		}
		if (currentEntry.vrh())
		{
			faulted = true;
			throw new InvalidOperationException(StringTable.xjd(-301940561));
		}
		// The first byte written to an entry commits its header as non-empty, which also creates
		// entryWriter.
		if (headerPending)
		{
			CommitEntryHeader(false);
		}
		entryWriter.WriteByte(value);
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		if (finished)
		{
			faulted = true;
			throw new InvalidOperationException(StringTable.xjd(-301939771));
		}
		if (buffer == null)
		{
			faulted = true;
			throw new ArgumentNullException(StringTable.xjd(-301940497));
		}
		if (currentEntry == null)
		{
			faulted = true;
			throw new InvalidOperationException(StringTable.xjd(-301939870));
		}
		if (currentEntry.vrh())
		{
			faulted = true;
			throw new InvalidOperationException(StringTable.xjd(-301940561));
		}
		if (headerPending)
		{
			CommitEntryHeader(false);
		}
		entryWriter.Write(buffer, offset, count);
	}

	public ArchiveEntry CreateEntry(string entryName)
	{
		if (string.IsNullOrEmpty(entryName))
		{
			// Unlike the other checks, a null or empty name does not set faulted, so the stream
			// stays usable.
			throw new ArgumentNullException(StringTable.xjd(-301940508));
		}
		if (finished)
		{
			faulted = true;
			throw new InvalidOperationException(StringTable.xjd(-301939771));
		}
		// Commits the previous entry if it is still pending and closes it, so its data is complete
		// before a new one starts.
		CloseCurrentEntry();
		currentEntry = ArchiveEntry.vqt(entryName);
		currentEntry.vpk = new DocumentHandle(this);
		// On a base stream that cannot seek, the value 8 is OR-ed into the entry's vop flags.
		if (!baseStream.CanSeek)
		{
			currentEntry.vop |= 8;
		}
		// All three timestamps get the same local time. The stream-wide method, level, encoding
		// and timestamp settings are then copied onto the entry as values, so changing them later
		// only affects entries created afterwards.
		currentEntry.vqr(DateTime.Now, DateTime.Now, DateTime.Now);
		currentEntry.vqr(GetCompressionMethod());
		currentEntry.vqr(GetCompressionLevel());
		currentEntry.vqr(GetTextEncoding());
		currentEntry.vqr(GetEntryTimestamps());
		if (entryName.EndsWith(StringTable.xjd(-301357307)))
		{
			currentEntry.vqr();
		}
		// Bits 2 and 4 of writeOptions each switch one entry option. The constructor sets
		// writeOptions to 0, so both start off.
		currentEntry.vqr(((int)writeOptions & 2) != 0);
		currentEntry.vqt(((int)writeOptions & 4) != 0);
		EnsureUniqueEntry(currentEntry);
		headerPending = true;
		return currentEntry;
	}

	private void CommitEntryHeader(bool emptyEntry)
	{
		// Registration comes first, so an entry is counted and listed even when the limit check
		// below throws.
		entriesByName.Add(currentEntry.vqy(), currentEntry);
		entries.Add(currentEntry);
		entryCount++;
		// For the crx format at most 65534 entries are allowed. Committing the 65535th raises
		// entryCount to 65535, which throws and leaves the stream faulted.
		if (entryCount > 65534 && archiveFormat == ArchiveFormat.crx)
		{
			faulted = true;
			throw new InvalidOperationException(StringTable.xjd(-301940527));
		}
		// emptyEntry selects the arguments: 99 and 0 for an entry with no data, 0 and -1
		// otherwise.
		currentEntry.vqr(baseStream, emptyEntry ? 99 : 0);
		currentEntry.vrz();
		// Entries for which vrh() is true get no writer pipeline; WriteByte and Write refuse them.
		if (!currentEntry.vrh())
		{
			currentEntry.vqr(baseStream, emptyEntry ? 0 : (-1), out forwardStream, out entryStream, out entryWriter);
		}
		headerPending = false;
	}

	private void CloseCurrentEntry()
	{
		if (currentEntry != null)
		{
			// An entry that never received data is committed here as empty.
			if (headerPending)
			{
				CommitEntryHeader(true);
			}
			// The entry finishes with its own pipeline objects, which are then cleared so the next
			// entry starts without them.
			currentEntry.vqr(baseStream, forwardStream, entryStream, entryWriter);
			currentEntry.vrm(baseStream);
			if (currentEntry.vrc() != 2)
			{
				anyEntryFlagged |= currentEntry.vrc() == 1;
			}
			forwardStream = null;
			entryStream = null;
			entryWriter = null;
		}
	}

	public override void Close()
	{
		// Close passes true, so the trailer is written and the base stream is closed here.
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected override void Dispose(bool disposing)
	{
		// Repeat calls do nothing. This includes a Close after Finish, so in that case the base
		// stream is left open.
		if (finished)
		{
			return;
		}
		// Dispose(false) and a faulted stream only mark the stream finished, without a trailer and
		// without closing anything.
		if (disposing && !faulted)
		{
			CloseCurrentEntry();
			finalizeResult = ArchiveFinalizer.bqkw(baseStream, entries, 1u, archiveFormat, GetArchiveComment(), new DocumentHandle(this));
			Stream stream = null;
			ForwardOnlyStream forwardOnly = baseStream as ForwardOnlyStream;
			if (forwardOnly != null)
			{
				stream = forwardOnly.bjlm();
				forwardOnly.Dispose();
			}
			else
			{
				stream = baseStream;
			}
			// leaveOpen from the constructor keeps the caller's stream open; a ForwardOnlyStream
			// wrapper is disposed either way.
			if (!leaveBaseStreamOpen)
			{
				stream.Dispose();
			}
			baseStream = null;
		}
		finished = true;
	}

	/// <summary>
	/// Same trailer step as Dispose but disposes nothing, so the base stream stays open for the
	/// caller.
	/// </summary>
	private void FinishArchive()
	{
		if (!finished)
		{
			if (!faulted)
			{
				CloseCurrentEntry();
				finalizeResult = ArchiveFinalizer.bqkw(baseStream, entries, 1u, archiveFormat, GetArchiveComment(), new DocumentHandle(this));
			}
			finished = true;
		}
	}

	public void Finish()
	{
		FinishArchive();
	}

	public override bool CanRead => false;

	public override bool CanSeek => false;

	public override bool CanWrite => true;

	public override long Length
	{
		get
		{
			throw new NotSupportedException();
		}
	}

	public override long Position
	{
		get
		{
			return baseStream.Position;
		}
		set
		{
			throw new NotSupportedException();
		}
	}

	public override void Flush()
	{
	}

	public void Reserved()
	{
	}

	public override int ReadByte()
	{
		throw new NotSupportedException(StringTable.xjd(-301355148));
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		throw new NotSupportedException(StringTable.xjd(-301355148));
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		throw new NotSupportedException(StringTable.xjd(-301940725));
	}

	public override void SetLength(long value)
	{
		throw new NotSupportedException();
	}
}
