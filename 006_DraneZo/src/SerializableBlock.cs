/*
 * Base class for a lazily read data block. A block either owns its source or is a slice of an riq
 * reader described by a checksum, a data length and a size. Load runs the subclass ReadFrom once
 * under a lock. The serialize paths either copy the raw slice as it is or rewrite it padded to a
 * multiple of four bytes with a fresh checksum. End-of-stream errors are swallowed, yielding empty
 * data, only when ErrorContext reports the cbji mode.
 */
using System.IO;
using System.Threading;

internal abstract class SerializableBlock
{
    private bool owned;
    private bool loaded;
    private object syncRoot = new object();
    private vck source;
    private riq reader;
    private uint checksum;
    private uint dataLength;
    private uint size;
    internal bool isDone;

    /// <summary>
    /// An owned block has no checksum, data length or size of its own, and Load passes its ReadFrom
    /// a null input.
    /// </summary>
    internal SerializableBlock(vck source, FontFile2 font)
    {
      this.owned = true;
      this.source = source;
      this.reader = new riq((FontFile2) null, font, source);
    }

    internal SerializableBlock(riq reader, uint checksum, uint dataLength, uint size)
    {
      this.owned = false;
      this.reader = reader;
      this.source = reader.elhq();
      this.checksum = checksum;
      this.dataLength = dataLength;
      this.size = size;
    }

    public vck GetSource() => this.source;

    internal riq GetReader() => this.reader;

    internal bool IsOwned() => this.owned;

    internal void SetOwned(bool owned) => this.owned = owned;

    internal bool IsLoaded() => this.loaded;

    internal void SetLoaded(bool loaded) => this.loaded = loaded;

    private uint GetChecksum() => this.checksum;

    public uint GetDataLength() => this.dataLength;

    protected uint GetSize() => this.size;

    /// <summary>
    /// isDone is checked before the lock and again inside it, so concurrent callers read at most
    /// once. It is set in a finally block, so a failed read is not retried and later calls return
    /// at once.
    /// </summary>
    internal void Load()
    {
      if (this.isDone)
        return;
      bool lockTaken = false;
      try
      {
        Monitor.Enter(this.syncRoot, ref lockTaken);
        if (!this.isDone)
        {
          try
          {
            if (!this.IsOwned())
            {
              BinaryInput fsrReader = new BinaryInput(this.GetReader().__naffcd3158c5f993a05b3f88d());
              try
              {
                this.ReadFrom(fsrReader);
              }
              finally
              {
                // The input is disposed even when ReadFrom throws.
                fsrReader.Dispose();
              }
            }
            else
              this.ReadFrom((BinaryInput) null);
          }
          catch (EndOfStreamException)
          {
            // Rethrown unless the error mode is cbji; when swallowed, the block keeps whatever
            // ReadFrom had done before the stream ended.
            if (ErrorContext.cbjf().cbjh() != ErrorContext.hyl.cbji)
              throw;
          }
          finally
          {
            this.isDone = true;
          }
        }
      }
      finally
      {
        if (lockTaken)
          Monitor.Exit(this.syncRoot);
      }
    }

    internal virtual void ReadFrom(BinaryInput input)
    {
    }

    internal virtual bool __n9d994caddc23ba3ba3330109() => true;

    internal virtual void ReadFields(BinaryInput input)
    {
    }

    internal virtual void WriteTo(
      out byte[] data,
      out uint decodedPadding,
      out uint decodedCheckSum)
    {
      // Copies the block's bytes into a fresh stream and lets FinishSerialize pad and checksum
      // them. On a tolerated end of stream, the outputs become an empty array, zero, and the
      // checksum of no bytes, which is 0.
      try
      {
        BinaryInput fsrReader = new BinaryInput(this.GetReader().__naffcd3158c5f993a05b3f88d());
        try
        {
          fsrReader.fanu(this.GetDataLength());
          MemoryStream output = new MemoryStream();
          try
          {
            BinaryStreamWriter fsrWriter = new BinaryStreamWriter((Stream) output);
            try
            {
              fsrWriter.WriteBytes(fsrReader.fanx((int) this.GetSize()));
              this.FinishSerialize(fsrWriter, output, out data, out decodedPadding, out decodedCheckSum);
            }
            finally
            {
              fsrWriter.Dispose();
            }
          }
          finally
          {
            output.Dispose();
          }
        }
        finally
        {
          fsrReader.Dispose();
        }
      }
      catch (EndOfStreamException)
      {
        if (ErrorContext.cbjf().cbjh() != ErrorContext.hyl.cbji)
          throw;
        data = new byte[0];
        decodedPadding = 0U;
        decodedCheckSum = SerializableBlock.ComputeChecksum(data);
      }
    }

    internal void Serialize(out byte[] data, out uint padding, out uint checkSum) => this.__n4d0340ac547d915add93190c(out data, out padding, out checkSum);

    /// <summary>
    /// Default serialization returns the raw bytes unchanged, reports GetSize() through the padding
    /// output, and reuses the stored checksum instead of recomputing it.
    /// </summary>
    internal virtual void __n4d0340ac547d915add93190c(
      out byte[] data,
      out uint decodedPadding,
      out uint decodedCheckSum)
    {
      try
      {
        BinaryInput fsrReader = new BinaryInput(this.GetReader().__naffcd3158c5f993a05b3f88d());
        try
        {
          fsrReader.fanu(this.GetDataLength());
          data = fsrReader.fanx((int) this.GetSize());
          decodedPadding = this.GetSize();
          decodedCheckSum = this.checksum;
        }
        finally
        {
          fsrReader.Dispose();
        }
      }
      catch (EndOfStreamException)
      {
        if (ErrorContext.cbjf().cbjh() != ErrorContext.hyl.cbji)
          throw;
        data = new byte[0];
        decodedPadding = 0U;
        decodedCheckSum = SerializableBlock.ComputeChecksum(data);
      }
    }

    internal void FinishSerialize(
      BinaryStreamWriter writer,
      MemoryStream stream,
      out byte[] data,
      out uint length,
      out uint checkSum)
    {
      // length records the unpadded size before any zeros are written. Example: at position 10 the
      // length is 10, two zero bytes follow, and data holds 12 bytes whose checksum includes the
      // padding.
      length = (uint) writer.GetPosition();
      while (writer.GetPosition() % 4L != 0L)
        writer.WriteUInt8((byte) 0);
      data = stream.ToArray();
      stream.Close();
      checkSum = SerializableBlock.ComputeChecksum(data);
    }

    internal virtual void CopyFrom(SerializableBlock other)
    {
    }

    /// <summary>
    /// Sums the bytes as big-endian 32-bit words by keeping one running total per byte lane and
    /// shifting the totals into place at the end. Bytes past the last full group of four are
    /// ignored, and the sums wrap in an unchecked context. Example: {1,2,3,4} gives 0x01020304.
    /// </summary>
    internal static uint ComputeChecksum(byte[] bytes)
    {
      int count = bytes.Length / 4;
      int sum3 = 0;
      int sum2 = 0;
      int sum1 = 0;
      int sum0 = 0;
      int offset = 0;
      for (int i = 0; i < count; ++i)
      {
        sum0 += (int) bytes[offset++] & (int) byte.MaxValue;
        sum1 += (int) bytes[offset++] & (int) byte.MaxValue;
        sum2 += (int) bytes[offset++] & (int) byte.MaxValue;
        sum3 += (int) bytes[offset++] & (int) byte.MaxValue;
      }
      return (uint) (sum3 + (sum2 << 8) + (sum1 << 16) + (sum0 << 24));
    }
}
