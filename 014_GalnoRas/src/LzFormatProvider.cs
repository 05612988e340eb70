/*
 * Each CreateDocument call produces a new LzipDocument, and CanBuild lists Lz as the only
 * supported type.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

internal sealed class LzFormatProvider : DocumentProducer
{
  public LzFormatProvider()
  {
  }
  public static readonly IEnumerable<FileType> CanBuild = new FileType[] { CompressionFileType.Lz };
  public override IDocument CreateDocument()
  {
    return new LzipDocument();
  }
}
