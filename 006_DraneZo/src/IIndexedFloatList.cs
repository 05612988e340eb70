/*
 * Buffer stream indexable as floats by int or long position, read and write.
 */
#nullable disable
internal interface IIndexedFloatList : IBufferStream
{
  float this[int index] { get; set; }

  float this[long index] { get; set; }
}
