using System.IO;
using Aspose.Slides;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Document;
using GalnoRas.Metadata.Options;

/// <summary>
/// Loads the root metadata package of presentation documents.
/// </summary>
internal sealed class PresentationMetadataProvider : MetadataLoaderBase
{
    /// <summary>
    /// Gets how the metadata root package defines associated file format.
    /// </summary>
    /// <returns>Associated file format.</returns>
    internal override FileFormat GetFileFormat()
    {
        return FileFormat.Presentation;
    }

    /// <summary>
    /// Creates metadata root package for desire format based on stream content.
    /// </summary>
    /// <param name="stream">A source stream.</param>
    /// <param name="loadOptions">A load options</param>
    /// <returns>RootMetadataPackage instance.</returns>
    protected override RootMetadataPackage LoadPackage(Stream stream, LoadOptions loadOptions)
    {
        // The same stream is read for format detection and then passed to the package.
        IPresentationInfo info = PresentationFactory.Instance.GetPresentationInfo(stream);
        FormatInfo contentInfo = new FormatInfo(info.LoadFormat, info.IsEncrypted);
        if (contentInfo.ToPresentationFormat() != PresentationFormat.Unknown)
        {
            return new PresentationRootPackage(stream, contentInfo, loadOptions);
        }
        // An unrecognised presentation format yields null rather than an exception.
        return null;
    }
}
