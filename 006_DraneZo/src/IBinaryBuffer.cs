/*
 * Byte buffer indexed by int or long that copies all or part of itself to a stream and reads
 * ranges from one.
 */
using System.IO;

internal interface IBinaryBuffer : IBufferStream
{
  byte this[int index] { get; set; }

  byte this[long index] { get; set; }

  void WriteTo(Stream stream);

  void WriteRange(Stream stream, long offset, long count);

  int ReadRange(Stream stream, long offset, long count);
}
