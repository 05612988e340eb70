/*
 * Loads DICOM files. LoadPackage checks the stream's detected format and builds a DicomRootPackage
 * only when it is DICOM. Any other format, or any exception during detection or construction,
 * gives null.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Options;
using System.IO;

internal sealed class DicomLoader : MetadataLoaderBase
{
    internal override FileFormat GetFileFormat()
    {
        return FileFormat.Dicom;
    }

    protected override RootMetadataPackage LoadPackage(Stream stream, LoadOptions loadOptions)
    {
        try
        {
            if (SelneNo.Image.GetFileFormat(stream) == SelneNo.FileFormat.Dicom)
            {
                return new GalnoRas.Metadata.Formats.Image.DicomRootPackage(stream);
            }
            return null;
        }
        catch
        {
            return null;
        }
    }
}
