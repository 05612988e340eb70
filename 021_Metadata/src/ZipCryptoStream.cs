/*
 * One-directional stream that decrypts bytes read from an underlying stream, or encrypts bytes
 * before writing them to it, through a ZipCryptoEngine. The direction fixed at construction
 * decides which of Read and Write works; the other throws NotSupportedException. Seeking, length
 * and position are unsupported. Flush does nothing, so the base stream must be flushed on its own.
 */
using System;

sealed class ZipCryptoStream : System.IO.Stream
{
   private ZipCryptoEngine cryptoEngine;

   private System.IO.Stream baseStream;

   private StreamDirection direction;

   public ZipCryptoStream(System.IO.Stream stream, ZipCryptoEngine engine, StreamDirection mode)
   {
      this.cryptoEngine = engine;
      this.baseStream = stream;
      this.direction = mode;
   }

   public override int Read(byte[] buffer, int offset, int count)
   {
      if (direction == StreamDirection.Write)
      {
         throw new System.NotSupportedException(StringTable.GetTagName(-510159056));
      }

      if (buffer == null)
      {
         throw new ArgumentNullException(StringTable.GetTagName(-510159134));
      }

      // Reads into a scratch array and decrypts only the bytes actually read; e.g. count 100 with
      // 40 bytes available copies 40 bytes to buffer[offset..] and returns 40, and 0 means the
      // base stream is exhausted.
      byte[] encrypted = new byte[count];
      int bytesRead = baseStream.Read(encrypted, 0, count);
      byte[] decrypted = cryptoEngine.Decrypt(encrypted, bytesRead);
      for (int i = 0; i < bytesRead; i++)
      {
         buffer[offset + i] = decrypted[i];
      }

      return bytesRead;
   }

   public override void Write(byte[] buffer, int offset, int count)
   {
      if (this.direction == StreamDirection.Read)
      {
         throw new System.NotSupportedException(StringTable.GetTagName(-510159121));
      }

      if (buffer == null)
      {
         throw new ArgumentNullException(StringTable.GetTagName(-510159144));
      }

      // A zero count returns before the engine or base stream is touched.
      if (count == 0)
      {
         return;
      }

      byte[] plain = null;
      int i;
      // Encrypt takes an array and count without an offset, so the slice is copied into a
      // zero-based array only when offset is non-zero; otherwise the caller's buffer is passed
      // directly.
      if (offset != 0)
      {
         plain = new byte[count];
         for (i = 0; i < count; i++)
         {
            plain[i] = buffer[offset + i];
         }
      }
      else
      {
         plain = buffer;
      }

      byte[] encrypted = cryptoEngine.Encrypt(plain, count);
      // Writes the full length of the array the engine returns, not count.
      baseStream.Write(encrypted, 0, encrypted.Length);
   }

   public override bool CanRead => this.direction == StreamDirection.Read;

   public override bool CanSeek => false;

   public override bool CanWrite => this.direction == StreamDirection.Write;

   public override void Flush()
   {
   }

   public override long Length => throw new NotSupportedException();

   public override long Position
   {
      get
      {
         throw new NotSupportedException();
      }

      set
      {
         throw new NotSupportedException();
      }
   }

   public override long Seek(long offset, System.IO.SeekOrigin origin)
   {
      throw new NotSupportedException();
   }

   public override void SetLength(long value)
   {
      throw new NotSupportedException();
   }
}
