/*
 * Creates a TextWriterBase from writer settings over a TextWriter.
 */
using System.IO;

#nullable disable
internal interface ISerializer2
{
  TextWriterBase CreateWriter(WriterSettings p0, TextWriter p1);
}
