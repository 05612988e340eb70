/*
 * Single getter through which callers obtain a TextReader.
 */
using System.IO;

#nullable disable
internal interface ITextSource
{
  TextReader GetReader();
}
