/*
 * Loads a ZIP archive's entry table, keyed case-insensitively by name, from a stream or file. Open
 * wraps the caller's stream and calls ReadCentralDirectory, which looks for the
 * end-of-central-directory record near the stream's end, follows it or the Zip64 locator to the
 * central directory and reads its entries. When the stream cannot seek, no record is found or the
 * first-entry check fails, ReadLocalHeaders scans entries from the start instead.
 * ReadEndOfCentralDirectory then reads the trailing records and the comment, and Dispose closes
 * the stream only when the archive opened it itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class ZipArchive : global::System.Collections.IEnumerable, IDisposable
{
	public ZipArchive()
	{
		this.fileName = null;
		this.isDirty = true;
		this.enabled = true;
		this.format = CompressionMethod.Default;
		this.ResetEntries();
	}

	public bool GetEnabled()
	{
		return this.enabled;
	}

	public void SetEnabled(bool c)
	{
		this.enabled = c;
	}

	public CompressionMethod GetFormat()
	{
		return this.format;
	}

	public void SetFormat(CompressionMethod c)
	{
		this.format = c;
	}

	public string GetComment()
	{
		return this.comment;
	}

	public void SetComment(string c)
	{
		this.comment = c;
		this.isDirty = true;
	}

	public ArchiveFormat GetLoadOption()
	{
		return this.loadOption;
	}

	public void SetLoadOption(ArchiveFormat c)
	{
		this.loadOption = c;
	}

	public Encoding GetEncoding()
	{
		return this.encoding;
	}

	public void SetEncoding(Encoding c)
	{
		this.encoding = c;
	}

	public EntryTimestamps GetPolicy()
	{
		return this.policy;
	}

	public void SetPolicy(EntryTimestamps c)
	{
		this.policy = c;
	}

	public static Encoding GetDefaultEncoding()
	{
		return ZipArchive.defaultEncoding;
	}

	public int GetTally()
	{
		return this.tally;
	}

	internal void MarkDirty()
	{
		this.isDirty = true;
	}

	private void ResetEntries()
	{
		// Swaps in a case-insensitive table and copies old entries across, so keys differing only
		// in case collapse into one.
		Hashtable hashtable = this.entries;
		this.entries = CollectionHelper.CreateCaseInsensitiveTable();
		if (hashtable != null && hashtable.Count > 0)
		{
			foreach (string text in hashtable.Keys)
			{
				this.entries[text] = hashtable[text];
			}
		}
	}

	public global::System.Collections.IEnumerator GetEnumerator()
	{
		return this.entries.Values.GetEnumerator();
	}

	[IndexerName("Item")]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public ArchiveEntry this[string filename]
	{
		get
		{
			// Tries the normalized name, then the same name with forward slashes turned into
			// backslashes; null if neither is present.
			string text = ZipHeaderReader.NormalizeEntryName(filename);
			if (this.entries.ContainsKey(text))
			{
				return (ArchiveEntry)this.entries[text];
			}
			text = text.Replace('/', '\\');
			if (this.entries.ContainsKey(text))
			{
				return (ArchiveEntry)this.entries[text];
			}
			return null;
		}
	}

	public ArchiveEntry GetEntry(string c)
	{
		return this[c];
	}

	public Stream OpenEntryStream(ArchiveEntry c)
	{
		return c.vrr();
	}

	public int EntryExists(string c, bool e)
	{
		if (this.GetEntry(c) == null)
		{
			return -1;
		}
		return 1;
	}

	public int GetEntryCount()
	{
		return this.entries.Count;
	}

	public void Dispose()
	{
		this.ReleaseResources(true);
		GC.SuppressFinalize(this);
	}

	public void Close()
	{
		this.Dispose();
	}

	protected void ReleaseResources(bool c)
	{
		// Runs once; the archive stream is disposed only when this object opened it, the write
		// stream only when both a temporary and a target file name are set.
		if (!this.isDisposed)
		{
			if (c)
			{
				if (this.ownsStream && this.archiveStream != null)
				{
					this.archiveStream.Dispose();
					this.archiveStream = null;
				}
				if (this.tempFileName != null && this.fileName != null)
				{
					Stream stream = this.writeStream;
					if (stream != null)
					{
						stream.Dispose();
						this.writeStream = null;
					}
				}
			}
			this.isDisposed = true;
		}
	}

	internal Stream OpenStream()
	{
		// Opens the file lazily, preferring readName over fileName, read-only while sharing write
		// access; returns null with neither a stream nor a name.
		if (this.archiveStream == null && (this.readName != null || this.fileName != null))
		{
			this.archiveStream = global::System.IO.File.Open((this.readName == null) ? this.fileName : this.readName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			this.ownsStream = true;
		}
		return this.archiveStream;
	}

	public static ZipArchive Open(Stream c)
	{
		if (c == null)
		{
			throw new ArgumentNullException("inputStream");
		}
		ZipArchive zipArchive = new ZipArchive();
		try
		{
			zipArchive.encoding = ZipArchive.GetDefaultEncoding();
			zipArchive.policy = EntryTimestamps.Strict;
			// A seekable stream not at position 0 is wrapped in OffsetStream; ownsStream is false,
			// so disposing the archive leaves the caller's stream open.
			zipArchive.archiveStream = ((!c.CanSeek || c.Position == 0L) ? c : new OffsetStream(c));
			zipArchive.ownsStream = false;
			zipArchive.ReadCentralDirectory();
			return zipArchive;
		}
		catch (Exception)
		{
			throw;
		}
		return zipArchive;
	}

	private void ReadCentralDirectory()
	{
		Stream stream = this.OpenStream();
		try
		{
			this.readName = this.fileName;
			if (!stream.CanSeek)
			{
				ZipArchive.ReadLocalHeaders(this);
				return;
			}
			else
			{
				byte[] array = new byte[16];
				// Four leading bytes forming the end-of-central-directory signature mean an
				// archive with no entries: the method returns with the table empty.
				stream.Read(array, 0, 4);
				if (BitConverter.ToUInt32(array, 0) == 101010256U)
				{
					return;
				}
				int num = 0;
				bool flag = false;
				// First tries 22 bytes from the end, where the record sits when there is no
				// comment.
				long num2 = stream.Length - 22L;
				stream.Seek(num2, SeekOrigin.Begin);
				stream.Read(array, 0, 4);
				if (BitConverter.ToUInt32(array, 0) == 101010256U)
				{
					flag = true;
				}
				else
				{
					// Otherwise searches backwards from 64 bytes before the end, stepping back 64,
					// 192, 384 bytes and so on (32 × n × (n + 1) after the n-th miss), until a
					// hit, offset 0, or a start no later than 16384 bytes from the end (but at
					// least 10).
					num2 = stream.Length - 64L;
					long num3 = Math.Max(stream.Length - 16384L, 10L);
					do
					{
						if (num2 < 0L)
						{
							num2 = 0L;
						}
						stream.Seek(num2, SeekOrigin.Begin);
						if (ZipHeaderReader.SeekToSignature(stream, 101010256) != -1L)
						{
							flag = true;
						}
						else
						{
							if (num2 == 0L)
							{
								break;
							}
							num++;
							num2 -= (long)(32 * (num + 1) * num);
						}
					}
					while (!flag && num2 > num3);
				}
				if (flag)
				{
					// Position minus 4 is where the signature starts, which the later record reads
					// return to.
					this.endOfCentralDirectoryPosition = stream.Position - 4L;
					stream.Read(array, 0, array.Length);
					// The ushort at offset 2 of the 16 bytes after the signature becomes diskCount
					// plus one, with 65535 rejected; the uint at offset 12 is the central
					// directory offset, and 4294967295 there sends reading through the Zip64
					// records.
					this.diskCount = (uint)BitConverter.ToUInt16(array, 2);
					if (this.diskCount == 65535U)
					{
						throw new BaseException("Zip64 End Of Central Directory Record not found.");
					}
					this.diskCount += 1U;
					uint num4 = BitConverter.ToUInt32(array, 12);
					if (num4 == 4294967295U)
					{
						ZipArchive.SeekZip64CentralDirectory(this);
					}
					else
					{
						this.centralDirectoryOffset = num4;
						stream.Seek((long)((ulong)num4), SeekOrigin.Begin);
					}
					this.ReadCentralDirectoryEntries();
					// A failed first-entry check discards the directory: ReadLocalHeaders rebuilds
					// the table from offset 0.
					if (!ZipArchive.CheckFirstEntry(this))
					{
						stream.Seek(0L, SeekOrigin.Begin);
						ZipArchive.ReadLocalHeaders(this);
					}
				}
				else
				{
					stream.Seek(0L, SeekOrigin.Begin);
					ZipArchive.ReadLocalHeaders(this);
				}
			}
		}
		catch (Exception ex)
		{
			// On any failure a stream the archive opened itself is closed before the error is
			// rethrown, with the original as inner exception.
			if (this.ownsStream && this.archiveStream != null)
			{
				this.archiveStream.Dispose();
				this.archiveStream = null;
			}
			throw new BaseException("Cannot find central directory", ex);
		}
		// Both early returns above skip this, so after the non-seekable path or an empty archive
		// isDirty stays true.
		this.isDirty = false;
	}

	private static bool CheckFirstEntry(ZipArchive c)
	{
		ArchiveEntry archiveEntry = null;
		foreach (ArchiveEntry archiveEntry2 in c.entries.Values)
		{
			// Takes the first entry in the table's enumeration order whose vpn is 0 and returns
			// its vro(); with no such entry the check fails.
			if (archiveEntry2.vpn == 0L)
			{
				archiveEntry = archiveEntry2;
				break;
			}
		}
		return archiveEntry != null && archiveEntry.vro();
	}

	private static void SeekZip64CentralDirectory(ZipArchive c)
	{
		Stream stream = c.OpenStream();
		byte[] array = new byte[16];
		// Called after 16 bytes were read past the end-of-central-directory signature, so the
		// position is 20 bytes into that record; stepping back 40 lands 20 bytes before it at the
		// Zip64 locator, whose 8-byte value at offset 8 is the Zip64 record's position.
		stream.Seek(-40L, SeekOrigin.Current);
		stream.Read(array, 0, 16);
		long num = BitConverter.ToInt64(array, 8);
		c.centralDirectoryOffset = uint.MaxValue;
		c.zip64CentralDirectoryOffset = num;
		stream.Seek(num, SeekOrigin.Begin);
		uint num2 = (uint)ZipHeaderReader.ReadRequiredSignature(stream);
		if (num2 != 101075792U)
		{
			throw new ProtocolException(string.Format("Invalid Zip64 End of Central Directory Record signature ({0:x8}) at position {1}", num2, stream.Position));
		}
		stream.Read(array, 0, 8);
		long num3 = BitConverter.ToInt64(array, 0);
		// The record size must be at least 44, its fixed fields, fit in an int and not run past
		// the stream's end.
		if (num3 < 44L || num3 > (long)int.MaxValue || num3 > stream.Length - stream.Position)
		{
			throw new BaseException("Invalid Zip64 Central directory");
		}
		array = new byte[num3];
		stream.Read(array, 0, array.Length);
		// Offset 36 of the record body after the size field holds the central directory's 64-bit
		// start, where the stream is left for entry reading.
		num = BitConverter.ToInt64(array, 36);
		stream.Seek(num, SeekOrigin.Begin);
	}

	private void ReadCentralDirectoryEntries()
	{
		bool flag = false;
		Hashtable hashtable = new Hashtable();
		ArchiveEntry archiveEntry;
		// Names seen so far go to each read; Hashtable.Add throws on a repeated name, which
		// ReadCentralDirectory reports as a central directory failure.
		while ((archiveEntry = ArchiveEntry.vqr(this, hashtable)) != null)
		{
			archiveEntry.vrm();
			this.entries[archiveEntry.vqy()] = archiveEntry;
			// Any entry with vps set switches the whole archive to the Compatible load option.
			if (archiveEntry.vps)
			{
				flag = true;
			}
			hashtable.Add(archiveEntry.vqy(), null);
		}
		if (flag)
		{
			this.SetLoadOption(ArchiveFormat.Compatible);
		}
		// Returns to the end-of-central-directory record, when one was found, before reading it.
		if (this.endOfCentralDirectoryPosition > 0L)
		{
			this.OpenStream().Seek(this.endOfCentralDirectoryPosition, SeekOrigin.Begin);
		}
		ZipArchive.ReadEndOfCentralDirectory(this);
	}

	private static void ReadLocalHeaders(ZipArchive c)
	{
		c.entries = CollectionHelper.CreateCaseInsensitiveTable();
		try
		{
			DocumentHandle documentHandle = new DocumentHandle(c);
			// Only the first read is flagged as first; any exception ends the scan, keeping the
			// entries collected so far.
			bool flag = true;
			ArchiveEntry archiveEntry;
			while ((archiveEntry = ArchiveEntry.vqr(documentHandle, flag)) != null)
			{
				c.entries.Add(archiveEntry.vqy(), archiveEntry);
				flag = false;
			}
		}
		catch (Exception)
		{
		}
		// Then reads central directory records from the current position, copying vrb() into the
		// matching entry's vot and calling vqr() on it when vrh() is set; BaseException or I/O
		// errors end this silently.
		try
		{
			Hashtable hashtable = new Hashtable();
			ArchiveEntry archiveEntry2;
			while ((archiveEntry2 = ArchiveEntry.vqr(c, hashtable)) != null)
			{
				ArchiveEntry archiveEntry3 = (ArchiveEntry)c.entries[archiveEntry2.vqy()];
				if (archiveEntry3 != null)
				{
					archiveEntry3.vot = archiveEntry2.vrb();
					if (archiveEntry2.vrh())
					{
						archiveEntry3.vqr();
					}
				}
				hashtable.Add(archiveEntry2.vqy(), null);
			}
			if (c.endOfCentralDirectoryPosition > 0L)
			{
				c.OpenStream().Seek(c.endOfCentralDirectoryPosition, SeekOrigin.Begin);
			}
			ZipArchive.ReadEndOfCentralDirectory(c);
		}
		catch (BaseException)
		{
		}
		catch (IOException)
		{
		}
	}

	private static void ReadEndOfCentralDirectory(ZipArchive c)
	{
		Stream stream = c.OpenStream();
		// 52 bytes cover the Zip64 record's 8-byte size field plus its 44 fixed bytes; size minus
		// 44 is the extensible data read past below.
		byte[] array = new byte[52];
		stream.Read(array, 0, 4);
		int num = BitConverter.ToInt32(array, 0);
		int num2 = 8;
		if (num == 101075792)
		{
			stream.Read(array, 0, array.Length);
			long num3 = BitConverter.ToInt64(array, 0);
			if (num3 < 44L)
			{
				throw new BaseException("Invalid Zip64 Central directory");
			}
			c.versionMadeBy = BitConverter.ToUInt16(array, num2);
			num2 += 2;
			c.versionNeeded = BitConverter.ToUInt16(array, num2);
			num2 += 2;
			c.diskCount = BitConverter.ToUInt32(array, num2);
			num2 += 2;
			long num4 = num3 - 44L;
			if (num4 > (long)int.MaxValue || (stream.CanSeek && num4 > stream.Length - stream.Position))
			{
				throw new BaseException("Invalid Zip64 Central directory");
			}
			if (num4 > (long)array.Length)
			{
				array = new byte[num4];
			}
			stream.Read(array, 0, (int)num4);
			num = ZipHeaderReader.TryReadSignature(stream);
			if (num != 117853008)
			{
				throw new BaseException("Invalid Zip64 EOC Locator record");
			}
			// The locator's remaining 16 bytes are followed by the next signature, so the int at
			// offset 16 of these 20 bytes should be the end-of-central-directory signature.
			stream.Read(array, 0, 20);
			num = BitConverter.ToInt32(array, 16);
		}
		if (num != 101010256)
		{
			// Anything else is left unread: the stream steps back over the 4 bytes.
			stream.Seek(-4L, SeekOrigin.Current);
			return;
		}
		stream.Read(array, 0, 18);
		if (c.diskCount == 0U)
		{
			c.diskCount = (uint)BitConverter.ToUInt16(array, 2);
		}
		// Offset 16 of the 18 bytes is the comment length; the comment is decoded with the
		// archive's encoding and stored through SetComment, which marks the archive dirty.
		short num5 = BitConverter.ToInt16(array, 16);
		if (num5 > 0)
		{
			if ((int)num5 > array.Length)
			{
				array = new byte[(int)num5];
			}
			c.OpenStream().Read(array, 0, (int)num5);
			string text = c.GetEncoding().GetString(array, 0, (int)num5);
			c.SetComment(text);
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool enabled;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private CompressionMethod format;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Stream archiveStream;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Stream writeStream;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ushort versionMadeBy;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ushort versionNeeded;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private uint diskCount;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int tally;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private uint headerOffset;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool isDisposed;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Hashtable entries;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string fileName;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string readName;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string comment;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string tempFileName;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool isDirty;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool isModified;

	/// <summary>
	/// Decides whether ReleaseResources and the error path dispose archiveStream; Open clears it
	/// for a caller's stream and OpenStream sets it.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool ownsStream = true;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private uint centralDirectoryOffset;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private long zip64CentralDirectoryOffset;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool inUse;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private object syncLock = new object();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private EntryTimestamps policy;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ArchiveFormat loadOption;

	/// <summary>
	/// -1 means no record was found; the seek-backs run only for a positive value.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private long endOfCentralDirectoryPosition = -1L;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Encoding encoding = Encoding.GetEncoding(437);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static Encoding defaultEncoding = Encoding.GetEncoding(437);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static readonly int BufferSize = 32768;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int bufferSize = BufferSize;
}
