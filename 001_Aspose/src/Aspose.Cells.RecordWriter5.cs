/*
 * Base for writers that emit records to the stream returned by auli(), opening each with
 * WriteRecordHeader and closing it with WriteEndOfRecord, which WriteTerminator calls. An untagged
 * writer writes a single tag header. An explicit writer writes an outer header built from 160 and
 * tagNumber followed by the inner tag, while an implicit writer writes only the outer header,
 * combining 128 with the tag through aulj. Every header ends with the byte 128, and the terminator
 * writes one pair of zero bytes per header written, so the two calls must stay matched.
 */
using System.Diagnostics;
using System.IO;

internal abstract class RecordWriter5 : ewi
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private bool isTagged;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private bool isExplicit;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private int tagNumber;

  protected RecordWriter5(Stream stream)
    : base(stream)
  {
  }

  protected RecordWriter5(Stream stream, int tagNo, bool isExplicit)
    : base(stream)
  {
    this.isTagged = true;
    this.isExplicit = isExplicit;
    this.tagNumber = tagNo;
  }

  protected override void WriteTerminator()
  {
    WriteEndOfRecord();
  }

  public override void WriteTo(WritableContent content) => content.WriteToStream(this.auli());

  public override void WriteTo(BinaryObject content) => content.WriteToStream(this.auli());

  public override Stream GetStream() => this.auli();

  private void WriteTag(int tag)
  {
    // The tag is cast to a single byte, so only its low eight bits reach the stream.
    this.auli().WriteByte((byte) tag);
    this.auli().WriteByte((byte) 128);
  }

  private void WriteTag(int flags, int tagNo)
  {
    // The flags and tag number are written by ArrayConverter.awmt, which may take more than one
    // byte, and then the same 128 byte follows.
    ArrayConverter.awmt(this.auli(), flags, tagNo);
    this.auli().WriteByte((byte) 128);
  }

  protected void WriteRecordHeader(int tag)
  {
    if (!this.isTagged)
    {
      this.WriteTag(tag);
    }
    else
    {
      if (this.isExplicit)
      {
        this.WriteTag(160, this.tagNumber);
        this.WriteTag(tag);
      }
      else
        this.WriteTag(ewi.aulj(128, tag), this.tagNumber);
    }
  }

  protected void CopyStreamTo(System.IO.Stream source) => StreamUtil.axgf(source, this.auli());

  protected void WriteEndOfRecord()
  {
    this.auli().WriteByte((byte) 0);
    this.auli().WriteByte((byte) 0);
    // An explicit writer opened two headers, so a second zero pair is needed to close the outer
    // one.
    if (!this.isTagged || !this.isExplicit)
      return;
    this.auli().WriteByte((byte) 0);
    this.auli().WriteByte((byte) 0);
  }
}
