/*
 * Carries the buffers, cursors, byte totals and settings for one compression or decompression
 * stream, and routes each call to a DeflateState or a ZlibInflater, never both at once. A caller
 * fills InputBuffer, NextIn and AvailableBytesIn, plus OutputBuffer, NextOut and
 * AvailableBytesOut. It then starts one direction and calls DeflateInput or SetInput repeatedly.
 * It finishes with EndDeflate or EndInflate, which release the engine and clear its field. The
 * engines receive this object when started, and FlushPendingOutput and ReadDecompressed advance
 * its cursors and totals.
 */
using System;

internal sealed class ErrorSink
{
  public byte[] InputBuffer;
  public int NextIn;
  public int AvailableBytesIn;
  public long TotalBytesIn;
  public byte[] OutputBuffer;
  public int NextOut;
  public int AvailableBytesOut;
  public long TotalBytesOut;
  public string Message;
  internal DeflateState deflater;
  internal ZlibInflater inflater;
  /// <summary>
  /// Running Adler-32 value, updated by ReadDecompressed as input is consumed while the deflater
  /// wants a header.
  /// </summary>
  internal long Checksum;
  public PaddingMode Strategy;
  public CompressionLevel Level = CompressionLevel.Default;
  /// <summary>
  /// Used by the start overloads that take no windowBits. Overloads that take one store it here
  /// first.
  /// </summary>
  public int WindowBits = 15;

  public ErrorSink()
  {
  }

  /// <summary>
  /// Picks the engine from the mode and turns a nonzero start result into an exception. Any other
  /// mode value also throws.
  /// </summary>
  public ErrorSink(CompressionMode3 mode)
  {
    if (mode == CompressionMode3.Compress)
    {
      if (this.InitializeDeflater() != 0)
        throw new CompressionException2(StringDecoder2.GetString(1580213012));
    }
    else if (mode == CompressionMode3.Decompress)
    {
      if (this.InitializeInflater() != 0)
        throw new CompressionException2(StringDecoder2.GetString(1580213043));
    }
    else
    {
      throw new CompressionException2(StringDecoder2.GetString(1580213230));
    }
  }

  public long GetChecksum()
  {
    return this.Checksum;
  }

  public int InitializeInflater()
  {
    return this.InitializeInflater(this.WindowBits);
  }

  public int InitializeInflater(bool expectHeader)
  {
    return this.InitializeInflater(this.WindowBits, expectHeader);
  }

  public int InitializeInflater(int windowBits)
  {
    this.WindowBits = windowBits;
    return this.InitializeInflater(windowBits, true);
  }

  /// <summary>
  /// Refuses to start while a deflater exists, because the buffers and counters would be shared
  /// with it.
  /// </summary>
  public int InitializeInflater(int windowBits, bool expectHeader)
  {
    this.WindowBits = windowBits;
    if (this.deflater != null)
      throw new CompressionException2(StringDecoder2.GetString(1580213134));
    this.inflater = new ZlibInflater(expectHeader);
    return this.inflater.InitializeStream(this, windowBits);
  }

  public int SetInput(StreamInfo flush)
  {
    if (this.inflater == null)
      throw new CompressionException2(StringDecoder2.GetString(1580212828));
    // The return code comes from Inflate unchanged.
    return this.inflater.Inflate(flush);
  }

  public int EndInflate()
  {
    if (this.inflater == null)
      throw new CompressionException2(StringDecoder2.GetString(1580212828));
    int result = this.inflater.Release();
    this.inflater = null;
    return result;
  }

  public int GetRemainingBytes()
  {
    if (this.inflater == null)
      throw new CompressionException2(StringDecoder2.GetString(1580212828));
    return this.inflater.SyncFlush();
  }

  public int InitializeDeflater()
  {
    return this.InitializeDeflaterCore(true);
  }

  public int InitializeDeflater(CompressionLevel level)
  {
    this.Level = level;
    return this.InitializeDeflaterCore(true);
  }

  public int InitializeDeflater(CompressionLevel level, bool wantHeader)
  {
    this.Level = level;
    return this.InitializeDeflaterCore(wantHeader);
  }

  public int InitializeDeflater(CompressionLevel level, int windowBits)
  {
    this.Level = level;
    this.WindowBits = windowBits;
    return this.InitializeDeflaterCore(true);
  }

  public int InitializeDeflater(CompressionLevel level, int windowBits, bool wantHeader)
  {
    this.Level = level;
    this.WindowBits = windowBits;
    return this.InitializeDeflaterCore(wantHeader);
  }

  /// <summary>
  /// Every deflater overload ends here after storing Level and WindowBits, so those fields keep the
  /// last values used. Strategy is read as it stands.
  /// </summary>
  private int InitializeDeflaterCore(bool wantHeader)
  {
    if (this.inflater != null)
      throw new CompressionException2(StringDecoder2.GetString(1580212836));
    this.deflater = new DeflateState();
    this.deflater.SetWantsHeader(wantHeader);
    return this.deflater.Initialize(this, this.Level, this.WindowBits, this.Strategy);
  }

  public int DeflateInput(StreamInfo flush)
  {
    if (this.deflater == null)
      throw new CompressionException2(StringDecoder2.GetString(1580212794));
    return this.deflater.Deflate(flush);
  }

  public int EndDeflate()
  {
    if (this.deflater == null)
      throw new CompressionException2(StringDecoder2.GetString(1580212794));
    int result = this.deflater.End();
    this.deflater = null;
    return result;
  }

  public void FlushDeflate()
  {
    if (this.deflater == null)
      throw new CompressionException2(StringDecoder2.GetString(1580212794));
    this.deflater.Reset();
  }

  public int DeflateWithParams(CompressionLevel level, PaddingMode strategy)
  {
    if (this.deflater == null)
      throw new CompressionException2(StringDecoder2.GetString(1580212794));
    return this.deflater.SetParameters(level, strategy);
  }

  /// <summary>
  /// Goes to whichever engine is active, the inflater first, and throws when neither has been
  /// started.
  /// </summary>
  public int SetDictionary(byte[] dictionary)
  {
    if (this.inflater != null)
      return this.inflater.SetDictionary(dictionary);
    if (this.deflater != null)
      return this.deflater.SetDictionary(dictionary);
    throw new CompressionException2(StringDecoder2.GetString(1580212930));
  }

  /// <summary>
  /// Moves as many pending compressed bytes as fit into OutputBuffer, after checking that both
  /// ranges stay inside their arrays. Example: 10 pending bytes and 4 bytes of output room copy 4,
  /// which leaves 6 pending and moves NextPending forward by 4. Once pending reaches zero,
  /// NextPending goes back to 0 so the next batch starts at the front.
  /// </summary>
  internal void FlushPendingOutput()
  {
    int count = this.deflater.PendingCount;
    if (count > this.AvailableBytesOut)
      count = this.AvailableBytesOut;
    if (count == 0)
      return;
    if (this.deflater.Pending.Length <= this.deflater.NextPending || this.OutputBuffer.Length <= this.NextOut || this.deflater.Pending.Length < this.deflater.NextPending + count || this.OutputBuffer.Length < this.NextOut + count)
      throw new CompressionException2(string.Format(StringDecoder2.GetString(1580212991), (object) this.deflater.Pending.Length, (object) this.deflater.PendingCount));
    Array.Copy(this.deflater.Pending, this.deflater.NextPending, this.OutputBuffer, this.NextOut, count);
    this.NextOut += count;
    this.deflater.NextPending += count;
    this.TotalBytesOut += count;
    this.AvailableBytesOut -= count;
    this.deflater.PendingCount -= count;
    if (this.deflater.PendingCount == 0)
      this.deflater.NextPending = 0;
  }

  /// <summary>
  /// Copies up to size bytes from InputBuffer at NextIn into buffer, takes them off the input
  /// counters and returns the count. It returns 0 when no input is left or size is 0. Example: 100
  /// available bytes and size 30 copy 30, which leaves 70.
  /// </summary>
  internal int ReadDecompressed(byte[] buffer, int start, int size)
  {
    int count = this.AvailableBytesIn;
    if (count > size)
      count = size;
    if (count == 0)
      return 0;
    this.AvailableBytesIn -= count;
    // The checksum covers input only when a header is wanted. It is updated before NextIn moves,
    // so it sees the same bytes that get copied.
    if (this.deflater.WantsHeader())
      this.Checksum = Adler32.Update(this.Checksum, this.InputBuffer, this.NextIn, count);
    Array.Copy(this.InputBuffer, this.NextIn, buffer, start, count);
    this.NextIn += count;
    this.TotalBytesIn += count;
    return count;
  }
}
