/*
 * Reads Dublin Core metadata from a Docx or Dotx package. It extracts one named entry from the
 * package's content stream, loads that entry as XML and hands the root element to a reader that
 * builds the package with Read access. It returns null whenever a step cannot go on.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Document;
using GalnoRas.Metadata.Standards.DublinCore;
using System.IO;
using System.Xml;

internal sealed class DublinCoreReader
{
    private readonly DublinCoreReader2 _visitor;
    private readonly EntryExtractor _packageDecoder;

    public DublinCoreReader()
    {
        _visitor = new DublinCoreReader2();
        _packageDecoder = new EntryExtractor();
    }

    public DublinCorePackage ReadDublinCore(WordProcessingRootPackage package)
    {
        if (((RootMetadataPackage)package).SupportsWriting()) { return null; }

        WordProcessingFormat format = package.FileType.WordProcessingFormat;
        if (format != WordProcessingFormat.Docx && format != WordProcessingFormat.Dotx) { return null; }

        Stream stream = package.GetContentStream();
        // Rewinds the shared content stream, which earlier reads may have moved, before the entry
        // is extracted from it.
        stream.Seek(0L, SeekOrigin.Begin);
        Stream tempStream = _packageDecoder.ExtractEntry(stream, StringTable.GetTagName(-510361242), false);

        try
        {
            if (tempStream is null) return null;
            tempStream.Seek(0L, SeekOrigin.Begin);

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver set, Load fetches no external DTDs or entities.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(tempStream);

            return _visitor.ReadPackage(xmlDoc.DocumentElement, PropertyAccessLevels.Read);
        }
        finally
        {
            if (tempStream != null)
            {
                tempStream.Dispose();
            }
        }
    }
}
