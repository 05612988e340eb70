/*
 * Holds a raw byte payload for a TIFF tag entry, and reports its size, defined state and changed
 * state from that payload. Until a payload is set, each of these properties defers to the base
 * class. SetPayload accepts one payload per entry and refuses IFD tags. WriteContent writes the
 * value offset and then updates the tag's count to the payload length.
 */
using System;
using GalnoRas.Metadata.Exceptions;

internal sealed class TiffTagPayload : IGroupItem
  {
    public override ItemState Category
    {
      get
      {
        return ItemState.Custom;
      }
    }
    public override uint DataSize
    {
      get
      {
        if (this.Payload == null)
          return base.DataSize;
        return (uint) this.Payload.Length;
      }
    }
    public override bool IsDefined
    {
      get
      {
        if (this.Payload == null)
          return base.IsDefined;
        return true;
      }
    }
    public override bool IsChanged
    {
      get
      {
        if (this.Payload == null)
          return base.IsChanged;
        return true;
      }
    }
    public byte[] Payload { get; private set; }
    /// <summary>
    /// Write-once: a second call throws instead of replacing the payload. Null input and tags for
    /// which IsTiffIFD is true are rejected first.
    /// </summary>
    public void SetPayload(byte[] textData)
    {
      ArgumentGuard.ThrowIfNull((object) textData, nameof (textData));
      if (this.GetTag().IsTiffIFD())
        throw new GalnoRasMetadataException("byte[]", (Exception) new NotSupportedException("EntryId=" + this.GetTag().GetTagId().ToString()));
      if (this.Payload != null)
        throw new GalnoRasMetadataException("Already contain a value. It is not possible to overwrite, please, create new entry.");
      this.Payload = textData;
    }
    public override void WriteContent(BinaryStreamCodec writer)
    {
      TiffValueHelper.WriteValueOffset(this.GetTag(), (ByteOrderConverter) writer, this.ValueOffset);
      // The count is the payload's byte length, so a 10-byte payload sets a count of 10.
      if (this.Payload != null)
        this.GetTag().SetCount((uint) this.Payload.Length);
    }
    public override string ToString()
    {
      // Produces owner name, tag id, value offset and data size separated by colons, followed by
      // "<binary>" only for IFD tags.
      return string.Format("{0}:{1}:{2}:{3}:{4}", (object) this.GetOwner().GetName(), (object) this.GetTag().GetTagId(), (object) this.ValueOffset, (object) this.DataSize, this.GetTag().IsTiffIFD() ? (object) "<binary>" : (object) string.Empty);
    }
  }
