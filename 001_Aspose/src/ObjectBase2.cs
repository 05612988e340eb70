/// <summary>
/// Wraps a kind and a length read from a ChunkSource and hands all further parsing back to that
/// source. Kind 128 counts as compact, and HasLength also checks the length. Slice calls
/// ReadExpectedTag when expected is true and CreateIndefiniteParser when it is false. WithSpan
/// makes a sibling that shares the same source. Open reads the tagged segments for this kind and
/// length and rethrows an IOException as DataStateException with the same message.
/// </summary>
internal class ObjectBase2 : OutputChunk, IStreamBase
{
  internal readonly int kind;
  internal readonly int length;
  internal readonly ChunkSource source;
  internal ObjectBase2(int kind, int length, ChunkSource source)
  {
    this.kind = kind;
    this.length = length;
    this.source = source;
  }

  public virtual bool IsValid() => true;

  public int Kind() => this.kind;

  public int Length() => this.length;

  public bool IsCompact() => this.kind == 128 /*0x80*/;

  public bool HasLength(int value) => this.kind == 128 /*0x80*/ && this.length == value;

  public bool Matches(int kind, int length) => this.kind == kind && this.length == length;

  public bool HasKind(int kind) => this.kind == kind;

  public virtual IStreamBase Slice(bool expected, int tag) => !expected ? this.source.CreateIndefiniteParser(tag) : this.source.ReadExpectedTag(tag);

  public virtual IStreamBase Start() => this.source.ReadObject();

  public virtual OutputChunk Remainder() => this.source.ReadContextSpecific();

  public virtual OutputChunk WithSpan(int kind, int length) => (OutputChunk) new ObjectBase2(kind, length, this.source);

  public virtual BinaryObject Open()
  {
    try
    {
      return this.source.ReadTaggedSegments(this.Kind(), this.Length());
    }
    catch (System.IO.IOException ex)
    {
      throw new DataStateException(ex.Message);
    }
  }
}
