/*
 * Presents a sequence of numbered segment files, all derived from one base file name, as a single
 * Stream. In read mode it reads the segments in order from a starting index, moves to the next
 * file when one runs out, and reads the final segment from the base name itself. In write mode
 * each segment is first written to a temporary file. When the size limit is reached, that file is
 * renamed to its segment path and a new temporary file begins. SeekSegment reopens an earlier
 * segment for rewriting, and the length, position and seek members forward to the file that is
 * currently open.
 */
using System;
using System.Diagnostics;
using System.IO;
#nullable disable

internal sealed class SegmentedFileStream : Stream
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private cdl m_StreamMode;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private bool m_bCorrupted;
  /// <summary>
  /// Base file name. Segment paths are built from its directory and its name without extension, and
  /// in read mode the final segment is this file itself.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private string m_FileName;
  /// <summary>
  /// Directory in which write-mode temporary files are created.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private string m_DstTempPath;
  /// <summary>
  /// Cached path of the current segment. It is cleared whenever the index changes and rebuilt on
  /// demand by GetCurrentPath.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private string m_inFileName;
  /// <summary>
  /// Temporary file currently being written. It becomes a segment file only when StartNewSegment
  /// renames it.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private string m_outFilePath;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private uint m_curFile;
  /// <summary>
  /// In read mode, one more than the index of the final segment, so the segment whose index + 1
  /// equals this value is read from m_FileName.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private uint m_LastStream;
  /// <summary>
  /// Byte limit per segment in write mode, compared against the position of the open file.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private int m_OriginalFileLimit;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private Stream m_File;
  /// <summary>
  /// Set from outside. While true, Write keeps each buffer in one segment instead of splitting it.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private bool m_overflowPending;

  private SegmentedFileStream()
  {
    this.m_bCorrupted = false;
  }

  /// <summary>
  /// Opens the first segment immediately, so a missing file surfaces as an exception from this
  /// call.
  /// </summary>
  public static SegmentedFileStream CreateForReading(string srcFileName, uint firstFile, uint lastFile)
  {
    SegmentedFileStream ziVar = new SegmentedFileStream();
    ziVar.m_StreamMode = cdl.Read;
    ziVar.SetSegmentIndex(firstFile);
    ziVar.m_LastStream = lastFile;
    ziVar.m_FileName = srcFileName;
    ziVar.OpenCurrentSegment();
    return ziVar;
  }

  public static SegmentedFileStream CreateForWriting(string dstFileName, int fileLimit)
  {
    SegmentedFileStream ziVar = new SegmentedFileStream();
    ziVar.m_StreamMode = cdl.Write;
    ziVar.SetSegmentIndex(0U);
    ziVar.m_FileName = dstFileName;
    ziVar.m_OriginalFileLimit = fileLimit;
    ziVar.m_DstTempPath = Path.GetDirectoryName(dstFileName);
    // A bare file name has an empty directory, so a fixed fallback path from the string table is
    // used for temporary files instead.
    if (ziVar.m_DstTempPath == string.Empty)
      ziVar.m_DstTempPath = StringTable.GetString2(-231416409);
    // With no file open and a step of 0, this only creates the first temporary file and writes the
    // leading 4-byte value for segment 0.
    ziVar.StartNewSegment(0U);
    return ziVar;
  }

  /// <summary>
  /// Opens an existing segment by zero-based index with exclusive read-write access. Indices of 99
  /// and above are rejected, and the number placed in the file name is index + 1.
  /// </summary>
  public static Stream OpenSegment(string src, uint num)
  {
    if (num >= 99U)
      throw new ArgumentOutOfRangeException(StringTable.GetString2(-231406696));
    return File.Open(string.Format(StringTable.GetString2(-231406701), (object) Path.Combine(Path.GetDirectoryName(src), Path.GetFileNameWithoutExtension(src)), (object) (num + 1U)), FileMode.Open, FileAccess.ReadWrite, FileShare.None);
  }

  public bool IsOverflowPending() => this.m_overflowPending;

  public void SetOverflowPending(bool value) => this.m_overflowPending = value;

  public uint GetSegmentIndex() => this.m_curFile;

  private void SetSegmentIndex(uint value)
  {
    this.m_curFile = value;
    this.m_inFileName = (string) null;
  }

  public string GetCurrentPath() => this.m_inFileName ?? (this.m_inFileName = this.GetSegmentPath(this.GetSegmentIndex()));

  public string GetTempPath() => this.m_outFilePath;

  /// <summary>
  /// Formats the base path with the one-based segment number; for example, index 0 gives number 1
  /// and index 98 gives 99. An index of 99 or more throws OverflowException.
  /// </summary>
  private string GetSegmentPath(uint index)
  {
    if (index >= 99U)
    {
      this.m_bCorrupted = true;
      throw new OverflowException(StringTable.GetString2(-231406979));
    }
    return string.Format(StringTable.GetString2(-231406701), (object) Path.Combine(Path.GetDirectoryName(this.m_FileName), Path.GetFileNameWithoutExtension(this.m_FileName)), (object) (index + 1U));
  }

  /// <summary>
  /// Tells which segment a record of maxRecordSize bytes would start in. Example: position 900,
  /// size 200 and limit 1000 give 1100 &gt; 1000, so the next index is returned; a size of 100
  /// gives exactly 1000 and stays in the current segment.
  /// </summary>
  public uint GetSegmentForLength(int maxRecordSize)
  {
    return this.m_File.Position + (long) maxRecordSize > (long) this.m_OriginalFileLimit ? this.GetSegmentIndex() + 1U : this.GetSegmentIndex();
  }

  private void OpenCurrentSegment()
  {
    if (this.m_File != null)
      this.m_File.Dispose();
    // The last segment of the set is stored under the base file name rather than a numbered path,
    // so the cached path is replaced directly.
    if (this.GetSegmentIndex() + 1U == this.m_LastStream)
      this.m_inFileName = this.m_FileName;
    this.m_File = (Stream) File.OpenRead(this.GetCurrentPath());
  }

  public override int Read(byte[] array, int offset, int count)
  {
    if (this.m_StreamMode != cdl.Read)
    {
      this.m_bCorrupted = true;
      throw new InvalidOperationException(StringTable.GetString2(-231407057));
    }
    int num1 = this.m_File.Read(array, offset, count);
    int num2 = num1;
    // A short read is accepted only at the end of a segment file. The loop then moves to the next
    // segment and reads the remainder into the following part of the buffer. Example: with count
    // 100 and 30 bytes left in this segment, 70 more bytes are read from the next segment into
    // offset + 30.
    while (num2 != count)
    {
      // Stopping short before the end of the file means the data does not line up with segment
      // boundaries, so it is reported as damaged.
      if (this.m_File.Position != this.m_File.Length)
      {
        this.m_bCorrupted = true;
        throw new DiagramException4(string.Format(StringTable.GetString2(-231407096), (object) this.GetCurrentPath()));
      }
      // At the final segment, a short total is returned as it is, like an ordinary end of stream.
      if (this.GetSegmentIndex() + 1U == this.m_LastStream)
        return num1;
      this.SetSegmentIndex(this.GetSegmentIndex() + 1U);
      this.OpenCurrentSegment();
      offset += num2;
      count -= num2;
      num2 = this.m_File.Read(array, offset, count);
      num1 += num2;
    }
    return num1;
  }

  /// <summary>
  /// Closes the current temporary file and moves it onto the current segment path, replacing any
  /// file already there. Only then does it advance the index by step and create the next temporary
  /// file. The move has to come first, because GetCurrentPath still refers to the segment just
  /// written.
  /// </summary>
  private void StartNewSegment(uint step)
  {
    if (this.m_File != null)
    {
      this.m_File.Dispose();
      if (File.Exists(this.GetCurrentPath()))
        File.Delete(this.GetCurrentPath());
      File.Move(this.m_outFilePath, this.GetCurrentPath());
    }
    if (step > 0U)
      this.SetSegmentIndex(this.GetSegmentIndex() + step);
    ZipHelper.CreateTempFile(this.m_DstTempPath, out this.m_File, out this.m_outFilePath);
    if (this.GetSegmentIndex() != 0U)
      return;
    // Only segment 0 starts with this fixed 4-byte value, written before any caller data.
    this.m_File.Write(BitConverter.GetBytes(134695760), 0, 4);
  }

  public override void Write(byte[] array, int offset, int count)
  {
    if (this.m_StreamMode != cdl.Write)
    {
      this.m_bCorrupted = true;
      throw new InvalidOperationException(StringTable.GetString2(-231406867));
    }
    // While an overflow is pending, the buffer is never split. If it does not fit, a new segment
    // starts first and the whole buffer goes there, even when the buffer alone exceeds the limit.
    if (this.IsOverflowPending())
    {
      if (this.m_File.Position + (long) count > (long) this.m_OriginalFileLimit)
        this.StartNewSegment(1U);
    }
    else
    {
      // Otherwise the current segment is filled to exactly the limit and the rest carries over.
      // Example: with limit 1000, position 900 and count 250, it writes 100 bytes, starts the next
      // segment, then writes the remaining 150 below.
      while (this.m_File.Position + (long) count > (long) this.m_OriginalFileLimit)
      {
        int length = this.m_OriginalFileLimit - (int) this.m_File.Position;
        this.m_File.Write(array, offset, length);
        this.StartNewSegment(1U);
        count -= length;
        offset += length;
      }
    }
    this.m_File.Write(array, offset, count);
  }

  /// <summary>
  /// Returns to an earlier segment for rewriting. The open temporary file is discarded, and
  /// finalized segments strictly between the target and the current index are deleted. The target
  /// segment's file is then moved back to a new temporary name and opened at position.
  /// </summary>
  public long SeekSegment(uint index, long position)
  {
    if (index >= 99U)
      throw new ArgumentOutOfRangeException(StringTable.GetString2(-231406897));
    if (this.m_StreamMode != cdl.Write)
    {
      this.m_bCorrupted = true;
      throw new DiagramException4(StringTable.GetString2(-231406910));
    }
    // For the segment already open, this is a plain seek within the open temporary file.
    if (index == this.GetSegmentIndex())
      return this.m_File.Seek(position, SeekOrigin.Begin);
    if (this.m_File != null)
    {
      this.m_File.Dispose();
      if (File.Exists(this.m_outFilePath))
        File.Delete(this.m_outFilePath);
    }
    for (uint index1 = this.GetSegmentIndex() - 1U; index1 > index; --index1)
    {
      string path = this.GetSegmentPath(index1);
      if (File.Exists(path))
        File.Delete(path);
    }
    this.SetSegmentIndex(index);
    int index2;
    // The rename is tried up to three times, each time with a fresh temporary name. An IOException
    // on the third attempt is rethrown.
    for (index2 = 0; index2 < 3; ++index2)
    {
      try
      {
        this.m_outFilePath = ZipHelper.GenerateTempFileName();
        File.Move(this.GetCurrentPath(), this.m_outFilePath);
      }
      catch (IOException)
      {
        if (index2 == 2)
          throw;
        continue;
      }
      break;
    }
    this.m_File = (Stream) new FileStream(this.m_outFilePath, FileMode.Open);
    return this.m_File.Seek(position, SeekOrigin.Begin);
  }

  public override bool CanRead => this.m_StreamMode == cdl.Read && this.m_File != null && this.m_File.CanRead;

  public override bool CanSeek => this.m_File != null && this.m_File.CanSeek;

  public override bool CanWrite => this.m_StreamMode == cdl.Write && this.m_File != null && this.m_File.CanWrite;

  public override void Flush() => this.m_File.Flush();

  public override long Length => this.m_File.Length;

  public override long Position
  {
    get => this.m_File.Position;
    set => this.m_File.Position = value;
  }

  public override long Seek(long offset, SeekOrigin origin)
  {
    return this.m_File.Seek(offset, origin);
  }

  public override void SetLength(long value)
  {
    if (this.m_StreamMode != cdl.Write)
    {
      this.m_bCorrupted = true;
      throw new InvalidOperationException();
    }
    this.m_File.SetLength(value);
  }

  /// <summary>
  /// Disposes only the open file. The current temporary file is not moved onto a segment path here.
  /// </summary>
  protected override void Dispose(bool disposing)
  {
    try
    {
      if (this.m_File != null)
        this.m_File.Dispose();
    }
    finally
    {
      base.Dispose(disposing);
    }
  }
}
