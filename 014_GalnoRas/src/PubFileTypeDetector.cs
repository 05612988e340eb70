/*
 * Reports Pub when a Pub parser can be created from the stream rewound to its start; any
 * exception, including one from rewinding an unseekable stream, yields Unknown.
 */
using System.IO;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Load;

internal sealed class PubFileTypeDetector : FileTypeDetectorBase
{
    public PubFileTypeDetector()
    {
    }

    public FileType DetectFileType(Stream stream)
    {
        try
        {
            stream.Position = 0;
            Aspose.Pub.PubFactory.CreateParser(stream);
        }
        catch
        {
            return FileType.Unknown;
        }

        return PublisherFileType.Pub;
    }
}
