/*
 * Detects whether a stream holds one of five accepted diagram file types and, if so, builds a
 * diagram root package over it; a detection failure or a rejected type yields null instead of an
 * exception.
 */
using System.IO;
using Aspose.Diagram;
using GalnoRas.Metadata.Common;

/// <summary>
/// Loads the metadata package of diagram files.
/// </summary>
internal sealed class DiagramFormatHandler : MetadataLoaderBase
{
    internal override FileFormat GetFileFormat()
    {
        return FileFormat.Diagram;
    }

    protected override RootMetadataPackage LoadPackage(Stream stream, GalnoRas.Metadata.Options.LoadOptions options)
    {
        FileFormatInfo info;
        try
        {
            info = FileFormatUtil.DetectFileFormat(stream);
        }
        catch
        {
            return null;
        }

        if (info != null)
        {
            if (info.FileFormatType == FileFormatType.Vsd ||
                info.FileFormatType == FileFormatType.Vdx ||
                info.FileFormatType == FileFormatType.Vsdx ||
                info.FileFormatType == FileFormatType.Vst ||
                info.FileFormatType == FileFormatType.Vss)
            {
                LoadFormatHolder holder = new LoadFormatHolder(info.LoadFormat);
                DiagramFormatResolver resolver = new DiagramFormatResolver(holder);
                // A resolved format of zero counts as unresolved, so a package is created only for
                // a nonzero format, and it receives the same holder.
                if ((int)resolver.GetDiagramFormat() != 0)
                    return new GalnoRas.Metadata.Formats.Document.DiagramRootPackage(stream, holder);
            }
        }
        return null;
    }
}
