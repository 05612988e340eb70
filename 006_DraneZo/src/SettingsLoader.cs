/*
 * Builds a DataBlock from a FontFile3 by decoding chunks from the owner of its first table, and
 * wraps failures in LoadException. ReadChunks relies on Load having set resource and block first.
 */
using System;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class SettingsLoader : LoadRequest
{
  private DataBlock block;
  private ResourceKey2 resource;

  public override ElementBase5 Load(FontFile3 c)
  {
    try
    {
      this.resource = c.GetTables()[0];
      this.block = new DataBlock(c);
      this.duration = 0L;
      this.ReadChunks();
    }
    catch (EndOfStreamException ex)
    {
      // In lenient mode a truncated stream is tolerated, and the block as it stood before the
      // failed decode is returned. Otherwise it becomes a LoadException.
      if (ErrorContext.GetCurrent().GetMode() != ErrorContext.ErrorMode.Lenient)
        throw new LoadException(StringTable5.Lookup(-844882628), (Exception) ex);
    }
    catch (FatalException)
    {
      throw;
    }
    catch (Exception ex)
    {
      throw new LoadException(StringTable5.Lookup(-844882628), ex);
    }
    return (ElementBase5) this.block;
  }

  private void ReadChunks()
  {
    using (ChunkReader reader = new ChunkReader(this.resource.GetOwner(), this.resource.GetOwner().GetLength()))
    {
      long start = reader.GetPosition();
      this.block = new ChunkDecoder(reader, this.block).Decode();
      this.duration = reader.GetPosition() - start;
    }
  }
}
