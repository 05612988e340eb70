/*
 * Presents a run of numbered segment files as one System.IO.Stream. In read mode, reads start at
 * segmentIndex and continue into the next file when one runs out. The last segment (index
 * segmentCount - 1) is basePath itself; the others are named from basePath's directory and base
 * name plus the number index + 1. In write mode, data goes into a temporary file that is moved
 * onto the segment path when the segment fills, and SeekSegment can reopen an earlier segment for
 * rewriting. Segment indexes are limited to 0-98.
 */
using System;

internal sealed class SplitFileStream : System.IO.Stream
{
    private AccessMode mode;

    /// <summary>
    /// Set to true just before the mode, overflow and short-read exceptions below are thrown.
    /// </summary>
    private bool failed;

    private string basePath;

    private string tempDirectory;

    private string currentPath;

    private string tempPath;

    /// <summary>
    /// Zero-based; SetSegmentIndex also clears currentPath so the file name is rebuilt for the new
    /// index.
    /// </summary>
    private uint segmentIndex;

    private uint segmentCount;

    private int segmentSize;

    /// <summary>
    /// Holds the open file for the current segment: the segment itself when reading, or its temp
    /// file when writing. Length, Position, Seek and Flush act on this one file, not on the whole
    /// set.
    /// </summary>
    private System.IO.Stream stream;

    /// <summary>
    /// When true, Write moves a whole buffer to the next segment instead of splitting it across two
    /// segments.
    /// </summary>
    private bool splitAllowed;

    private SplitFileStream()
    {
        this.failed = false;
    }

    public static SplitFileStream OpenRead(string path, uint segmentIndex, uint segmentCount)
    {
        SplitFileStream result = new SplitFileStream()
        {
            mode = AccessMode.Read
        };
        result.SetSegmentIndex(segmentIndex);
        result.segmentCount = segmentCount;
        result.basePath = path;
        result.OpenCurrentSegment();
        return result;
    }

    /// <summary>
    /// Opens a numbered segment read/write with no sharing, independent of any instance. Naming
    /// matches GetSegmentPath, so index 0 maps to number 1; this method never opens the unnumbered
    /// base path.
    /// </summary>
    public static System.IO.Stream OpenSegment(string path, uint index)
    {
        if (index >= 99)
        {
            throw new System.ArgumentOutOfRangeException(StringTable2.fmp(1901458011));
        }
        string segmentPath = string.Format(StringTable2.fmp(1901457988), System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), System.IO.Path.GetFileNameWithoutExtension(path)), index + 1);
        return System.IO.File.Open(segmentPath, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);
    }

    public bool IsSplitAllowed()
    {
        return this.splitAllowed;
    }

    public void SetSplitAllowed(bool value)
    {
        this.splitAllowed = value;
    }

    public uint GetSegmentIndex()
    {
        return this.segmentIndex;
    }

    private void SetSegmentIndex(uint index)
    {
        this.segmentIndex = index;
        this.currentPath = null;
    }

    public string GetCurrentPath()
    {
        if (this.currentPath == null)
        {
            this.currentPath = this.GetSegmentPath(this.GetSegmentIndex());
        }
        return this.currentPath;
    }

    public string GetTempPath()
    {
        return this.tempPath;
    }

    /// <summary>
    /// The highest accepted index is 98, which gives number 99; 99 and above set failed and throw
    /// OverflowException.
    /// </summary>
    private string GetSegmentPath(uint index)
    {
        if (index >= 99)
        {
            this.failed = true;
            throw new System.OverflowException(StringTable2.fmp(1901458038));
        }
        return string.Format(StringTable2.fmp(1901457988), System.IO.Path.Combine(System.IO.Path.GetDirectoryName(this.basePath), System.IO.Path.GetFileNameWithoutExtension(this.basePath)), index + 1);
    }

    /// <summary>
    /// Predicts where a write of count bytes would land. With segmentSize 100 and Position 90,
    /// count 10 stays in the current segment and count 11 returns the next index.
    /// </summary>
    public uint GetIndexFor(int count)
    {
        if (this.stream.Position + count > this.segmentSize)
        {
            return this.GetSegmentIndex() + 1;
        }
        return this.GetSegmentIndex();
    }

    private void OpenCurrentSegment()
    {
        if (this.stream != null)
        {
            this.stream.Dispose();
        }
        // Presetting currentPath overrides the numbered name, so the final segment is read from
        // basePath.
        if (this.GetSegmentIndex() + 1 == this.segmentCount)
        {
            this.currentPath = this.basePath;
        }
        this.stream = System.IO.File.OpenRead(this.GetCurrentPath());
    }

    /// <summary>
    /// A short read is accepted only at the end of a file. If the current file still has data,
    /// ReportProcessingException is thrown. At the last segment, the partial total is returned.
    /// Otherwise the next segment is opened and the remainder is read into the buffer after the
    /// bytes already filled.
    /// </summary>
    public override int Read(byte[] buffer, int offset, int count)
    {
        if (this.mode != AccessMode.Read)
        {
            this.failed = true;
            throw new System.InvalidOperationException(StringTable2.fmp(1901457928));
        }
        int total = this.stream.Read(buffer, offset, count);
        int read = total;
        while (read != count)
        {
            if (this.stream.Position != this.stream.Length)
            {
                this.failed = true;
                throw new ReportProcessingException(string.Format(StringTable2.fmp(1901457963), this.GetCurrentPath()));
            }
            else if (this.GetSegmentIndex() + 1 == this.segmentCount)
            {
                return total;
            }
            else
            {
                this.SetSegmentIndex(this.GetSegmentIndex() + 1);
                this.OpenCurrentSegment();
                // For example, with count 100 and only 30 bytes left in this segment, offset moves
                // by 30 and the next segment is asked for the remaining 70.
                offset += read;
                count -= read;
                read = this.stream.Read(buffer, offset, count);
                total += read;
            }
        }
        return total;
    }

    /// <summary>
    /// Closes the current temp file and moves it onto the segment path, deleting any existing file
    /// there first because File.Move does not overwrite. It then advances by step and opens a new
    /// temp file in tempDirectory. Only a temp file started at segment index 0 gets the fixed
    /// four-byte marker at its start.
    /// </summary>
    private void StartNextSegment(uint step)
    {
        if (this.stream != null)
        {
            this.stream.Dispose();
            if (System.IO.File.Exists(this.GetCurrentPath()))
            {
                System.IO.File.Delete(this.GetCurrentPath());
            }
            System.IO.File.Move(this.tempPath, this.GetCurrentPath());
        }
        if (step > 0)
        {
            this.SetSegmentIndex(this.GetSegmentIndex() + step);
        }
        TempFiles.agn(this.tempDirectory, out this.stream, out this.tempPath);
        if (this.GetSegmentIndex() == 0)
        {
            this.stream.Write(System.BitConverter.GetBytes(134695760), 0, 4);
        }
    }

    /// <summary>
    /// With splitting allowed, a buffer that does not fit is written whole into the next segment,
    /// even if it is larger than segmentSize. Otherwise the current segment is filled to exactly
    /// segmentSize and the rest carries over. With segmentSize 100, Position 90 and count 25, 10
    /// bytes finish this segment and 15 go to the next.
    /// </summary>
    public override void Write(byte[] buffer, int offset, int count)
    {
        if (this.mode != AccessMode.Write)
        {
            this.failed = true;
            throw new System.InvalidOperationException(StringTable2.fmp(1901457862));
        }
        if (this.IsSplitAllowed())
        {
            if (this.stream.Position + count > this.segmentSize)
            {
                this.StartNextSegment(1);
            }
        }
        else
        {
            while (this.stream.Position + count > this.segmentSize)
            {
                int chunk = this.segmentSize - (int)this.stream.Position;
                this.stream.Write(buffer, offset, chunk);
                this.StartNextSegment(1);
                count -= chunk;
                offset += chunk;
            }
        }
        this.stream.Write(buffer, offset, count);
    }

    /// <summary>
    /// If index is the current segment, this only repositions the temp stream. Otherwise it deletes
    /// the current temp file and the segment files between index and the current one. It then moves
    /// the target segment into a new temp file and opens that, so a later StartNextSegment moves it
    /// back into place. The index range check runs before the mode check.
    /// </summary>
    public long SeekSegment(uint index, long offset)
    {
        if (index >= 99)
        {
            throw new System.ArgumentOutOfRangeException(StringTable2.fmp(1901457896));
        }
        if (this.mode != AccessMode.Write)
        {
            this.failed = true;
            throw new ReportProcessingException(StringTable2.fmp(1901457813));
        }
        if (index == this.GetSegmentIndex())
        {
            return this.stream.Seek(offset, System.IO.SeekOrigin.Begin);
        }
        if (this.stream != null)
        {
            this.stream.Dispose();
            if (System.IO.File.Exists(this.tempPath))
            {
                System.IO.File.Delete(this.tempPath);
            }
        }
        // Counts down from the segment before the current one to index + 1; with current 5 and
        // index 2, segments 4 and 3 are deleted.
        for (uint i = this.GetSegmentIndex() - 1; i > index; i--)
        {
            string segmentPath = this.GetSegmentPath(i);
            if (System.IO.File.Exists(segmentPath))
            {
                System.IO.File.Delete(segmentPath);
            }
        }
        this.SetSegmentIndex(index);
        // The move is tried up to three times, each attempt with a fresh temp path from
        // TempFiles.agn; an IOException on the third attempt is rethrown.
        for (int attempt = 0; attempt < 3; attempt++)
        {
            try
            {
                this.tempPath = TempFiles.agn();
                System.IO.File.Move(this.GetCurrentPath(), this.tempPath);
            }
            catch (System.IO.IOException)
            {
                if (attempt == 2)
                {
                    throw;
                }
                continue;
            }
            break;
        }
        this.stream = new System.IO.FileStream(this.tempPath, System.IO.FileMode.Open);
        return this.stream.Seek(offset, System.IO.SeekOrigin.Begin);
    }

    public override bool CanRead
    {
        get
        {
            // Returns false when no segment is open or the mode is not Read, whatever the
            // underlying file allows; CanWrite applies the same rule for Write.
            if (!(this.mode == AccessMode.Read && this.stream != null))
            {
                return false;
            }
            return this.stream.CanRead;
        }
    }

    public override bool CanSeek
    {
        get
        {
            if (this.stream == null)
            {
                return false;
            }
            return this.stream.CanSeek;
        }
    }

    public override bool CanWrite
    {
        get
        {
            if (!(this.mode == AccessMode.Write && this.stream != null))
            {
                return false;
            }
            return this.stream.CanWrite;
        }
    }

    public override void Flush()
    {
        this.stream.Flush();
    }

    public override long Length
    {
        get
        {
            return this.stream.Length;
        }
    }

    public override long Position
    {
        get
        {
            return this.stream.Position;
        }
        set
        {
            this.stream.Position = value;
        }
    }

    public override long Seek(long offset, System.IO.SeekOrigin origin)
    {
        return this.stream.Seek(offset, origin);
    }

    public override void SetLength(long value)
    {
        if (this.mode != AccessMode.Write)
        {
            this.failed = true;
            throw new System.InvalidOperationException();
        }
        this.stream.SetLength(value);
    }

    /// <summary>
    /// Closes only the current segment's stream; base.Dispose runs in finally even if that close
    /// throws.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        try
        {
            if (this.stream != null)
            {
                this.stream.Dispose();
            }
        }
        finally
        {
            base.Dispose(disposing);
        }
    }
}
