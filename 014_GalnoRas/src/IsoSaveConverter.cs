/*
 * Writes a RAR archive out as an ISO image by copying each entry, whether file or directory, into
 * a new ISO archive and then saving that archive to the output stream.
 */
using Aspose.Zip.Iso;
using Aspose.Zip.Rar;
using GalnoRas.Conversion.FileTypes;
using System.IO;
using System.Collections.Generic;
using System.Threading;

internal sealed class IsoSaveConverter:CompressionConverterBase<RarArchiveWrapper>{
  public IsoSaveConverter(ConversionRequest factory):base(factory){}

  public static readonly IEnumerable<KeyValuePair<FileType,FileType>>CanSaveTo=CreateSourceTargetPairs(RarConverter.CanLoad,new FileType[]{CompressionFileType.Iso});

  protected override void WriteOutput(RarArchiveWrapper source,Stream stream,CancellationToken cancellationToken=default(CancellationToken))
  {
    RarArchiveWrapper archive= source;
    using(IsoArchive iso=DocumentLoader2.CreateIsoArchive())
    {
      // Each file is extracted whole into memory before it is added.
      foreach(RarArchiveEntry entry in archive.GetDocument().Entries)
      {
        if(!entry.IsDirectory)
        {
          var ms= new MemoryStream();
          entry.Extract(ms);
          iso.CreateEntry(entry.Name,ms);
        }
        else
        {
          // A directory becomes an entry whose name ends in a slash and which has no content.
          iso.CreateEntry(entry.Name+"/",Stream.Null);
        }
      }

      iso.Save(stream);
    }
  }
}
